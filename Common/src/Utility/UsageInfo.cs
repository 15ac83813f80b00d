using System;
using System.Collections;
using System.Linq;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// A named usage value of the run, recorded in the operation log when it changes.
    /// </summary>
    public class UsageInfo : ICrossModel.IUsageInfo
    {
        private readonly Func<object, object> valueFunc;
        private readonly string name;

        /// <summary>
        /// Creates a value set by <see cref="UpdateByValue"/>.
        /// </summary>
        /// <param name="name">The value's name.</param>
        public UsageInfo(string name)
            : this(null, name)
        {
        }

        /// <summary>
        /// Creates a value that <see cref="UpdateByFunc"/> computes from its owner.
        /// </summary>
        /// <param name="valueFunc">Computes the value from the owner.</param>
        /// <param name="name">The value's name.</param>
        public UsageInfo(Func<object, object> valueFunc, string name)
        {
            this.valueFunc = valueFunc;
            this.name = name;
        }

        /// <inheritdoc />
        public void UpdateByValue(object value)
        {
            string text = value is IEnumerable list && !(value is string)
                ? "[" + string.Join(", ", list.Cast<object>()) + "]"
                : Convert.ToString(value);
            CrossModelHandler.TraceLog(this.name + "=" + text, nameof(this.UpdateByValue));
        }

        /// <inheritdoc />
        public void UpdateByFunc(object owner)
        {
            if (this.valueFunc != null)
            {
                this.UpdateByValue(this.valueFunc(owner));
            }
        }
    }
}
