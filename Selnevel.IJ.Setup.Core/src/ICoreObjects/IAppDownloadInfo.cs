namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    using Selnevel.IJ.Setup.Core.Properties;
    
    /// <summary>
    /// IAppDownloadInfo Interface.
    /// </summary>
    public interface IAppDownloadInfo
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
        /// Gets or sets the application XML URL.
        /// </summary>
        /// <value>
        /// The application XML URL.
        /// </value>
        string AppXMLURL { get; set; }

        /// <summary>
        /// Gets or sets the application XML full path.
        /// </summary>
        /// <value>
        /// The application XML full path.
        /// </value>
        string  AppXMLFullPath { get; set; }

        /// <summary>
        /// Gets or sets the application module URL.
        /// </summary>
        /// <value>
        /// The application module URL.
        /// </value>
        string AppModuleURL { get; set; }

        /// <summary>
        /// Gets or sets the application module full path.
        /// </summary>
        /// <value>
        /// The application module full path.
        /// </value>
        string AppModuleFullPath { get; set; }

        /// <summary>
        /// Gets or sets the application module un zip full path.
        /// </summary>
        /// <value>
        /// The application module un zip full path.
        /// </value>
        string AppModuleUnZipFullPath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is applicationrequired application.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is required application; otherwise, <c>false</c>.
        /// </value>
        bool IsRequiredApp { get; set; }

        /// <summary>
        /// Gets or sets the application download process step.
        /// </summary>
        /// <value>
        /// The AppDLProcessStep.
        /// </value>
        AppDLProcessStep AppDLProcessStep { get; set; }
    }
}
