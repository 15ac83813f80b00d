namespace Selnevel.IJ.Common.Utility.Properties
{
    /// <summary>
    /// Holder of the settings of the utility layer.
    /// </summary>
    public static class UtilitySettings
    {
        /// <summary>
        /// The settings the application set.
        /// </summary>
        public static IUtilitySettings Settings { get; set; }
    }
}
