namespace Selnevel.IJ.Common.View.Properties
{
    /// <summary>
    /// Settings the application gives the common view layer.
    /// </summary>
    public interface ICommonViewSettings
    {
        /// <summary>
        /// LCID of the UI language, as a string.
        /// </summary>
        string ExeLangID { get; }
    }
}
