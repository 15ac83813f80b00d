namespace Selnevel.IJ.Common.Utility.Properties
{
    /// <summary>
    /// Holder of the constants of the utility layer.
    /// </summary>
    public static class UtilityConstants
    {
        /// <summary>
        /// The constants the application set.
        /// </summary>
        public static IUtilityConstants Constants { get; set; }
    }
}
