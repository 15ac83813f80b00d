namespace Selnevel.IJ.Common.Utility.Properties
{
    /// <summary>
    /// Settings the utility layer reads, set by the application at start.
    /// </summary>
    public interface IUtilitySettings
    {
        /// <summary>
        /// LCID of the UI language, as a string.
        /// </summary>
        string ExeLangID { get; }
    }
}
