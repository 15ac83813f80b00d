namespace Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos
{
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    
    /// <summary>
    /// IAppDLFilePathInfo Interface
    /// </summary>
    public interface IAppDLFilePathInfo
    {
        /// <summary>
        /// Gets or sets the application ID.
        /// </summary>
        /// <value>
        /// The application ID.
        /// </value>
        string AppID { get; set; }

        /// <summary>
        /// Gets or sets the application version.
        /// </summary>
        /// <value>
        /// The application version.
        /// </value>
        string AppVer { get; set; }

        /// <summary>
        /// Gets or sets the application file full path.
        /// </summary>
        /// <value>
        /// The application file full path.
        /// </value>
        string AppFileFullPath { get; set; }
    }
}
