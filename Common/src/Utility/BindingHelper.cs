using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// Property setter for bindable objects.
    /// </summary>
    public static class BindingHelper
    {
        /// <summary>
        /// Sets the field and raises PropertyChanged when the value changed.
        /// </summary>
        /// <typeparam name="T">The property type.</typeparam>
        /// <param name="field">The backing field.</param>
        /// <param name="value">The new value.</param>
        /// <param name="handler">The PropertyChanged handler of the sender.</param>
        /// <param name="sender">The object whose property changed.</param>
        /// <param name="propertyName">The property's name; the caller's member name when left out.</param>
        /// <returns>True when the value changed.</returns>
        public static bool SetProperty<T>(ref T field, T value, PropertyChangedEventHandler handler, object sender, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            handler?.Invoke(sender, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
