namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// Contracts of the values that cross the layers.
    /// </summary>
    public interface ICrossModel
    {
        /// <summary>
        /// A named usage value of the run (how many adapters, whether a proxy asked for
        /// credentials, ...), recorded in the operation log when it changes.
        /// </summary>
        public interface IUsageInfo
        {
            /// <summary>
            /// Sets the value.
            /// </summary>
            /// <param name="value">The value.</param>
            void UpdateByValue(object value);

            /// <summary>
            /// Sets the value to what the function given at creation computes from the owner.
            /// </summary>
            /// <param name="owner">The object the value is read from.</param>
            void UpdateByFunc(object owner);
        }
    }
}
