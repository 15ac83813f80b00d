namespace Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos
{
    /// <summary>
    /// ISmartGSFilePathInfo
    /// </summary>
    public interface ISmartGSFilePathInfo
    {
        /// <summary>
        /// Gets or sets the smart GS folder path.
        /// </summary>
        /// <value>
        /// The smart GS folder path.
        /// </value>
        string SmartGSFolderPath { get; set; }
    }
}
