namespace Selnevel.IJ.Common.AppModel.Properties
{
    /// <summary>
    /// Settings the application gives the common app-model layer.
    /// </summary>
    public interface ICommonAppModelSettings
    {
        /// <summary>
        /// LCID of the UI language, as a string, e.g. "1041".
        /// </summary>
        string ExeLangID { get; }
    }
}
