namespace Selnevel.IJ.Setup.Core.ICoreHandlers
{
    /// <summary>
    /// IDLSrcDstMakeHandler
    /// </summary>
    public interface IDLSrcDstMakeHandler
    {
        /// <summary>
        /// Create latest folder.
        /// </summary>
        /// <returns>The result.</returns>
        bool CreateLatestFolder();

        /// <summary>
        /// Create send details folder.
        /// </summary>
        /// <returns>The result.</returns>
        bool CreateSendDetailsFolder();

        /// <summary>
        /// Create application xml download folder.
        /// </summary>
        /// <returns>The result.</returns>
        bool CreateAppXMLDLFolder();

        /// <summary>
        /// Create application module download folder.
        /// </summary>
        /// <returns>The result.</returns>
        bool CreateAppModuleDLFolder();

        /// <summary>
        /// Create Smart GS download folder.
        /// </summary>
        /// <returns>The result.</returns>
        bool CreateSmartGSDLFolder();

        /// <summary>
        /// Creates the un zip folder.
        /// </summary>
        /// <param name="targetFilePath">The target file path.</param>
        /// <returns>The output path.</returns>
        string CreateUnZipFolder(string targetFilePath);

        /// <summary>
        /// Gets the smart GS Contents URL.
        /// </summary>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="pdr">The PDR.</param>
        /// <returns>The URL.</returns>
        string GetSmartGSContentsUrl(string deviceID, string pdr);

        /// <summary>
        /// Gets the smart GS Contents file path.
        /// </summary>
        /// <returns>The file path.</returns>
        string GetSmartGSFilePath();

        /// <summary>
        /// Get latest XML Url
        /// </summary>
        /// <returns>The latest XML Url.</returns>
        string GetLatestXMLUrl();

        /// <summary>
        /// Get the latest xml Url
        /// </summary>
        /// <param name="deviceID">The deviceID</param>
        /// <returns>The latest XML URL</returns>
        string GetLatestXMLUrl(string deviceID);

        /// <summary>
        /// Get latest file path
        /// </summary>
        /// <returns>The latest file path.</returns>
        string GetLatestFilePath();

        /// <summary>
        /// Get Target latest file path
        /// </summary>
        /// <param name="deviceID">The device ID</param>
        /// <returns>The latest file path</returns>
        string GetLatestFilePath(string deviceID);

        /// <summary>
        /// Get send details xml url.
        /// </summary>
        /// <returns>The URL.</returns>
        string GetSendDetailsXMLUrl();

        /// <summary>
        /// Get send details file path.
        /// </summary>
        /// <returns>The file path.</returns>
        string GetSendDetailsFilePath();

        /// <summary>
        /// Get app XML file path.
        /// </summary>
        /// <param name="appID">The application ID.</param>
        /// <returns>The file path.</returns>
        string GetAppXMLFilePath(string appID);

        /// <summary>
        /// Get target app XML file path.
        /// </summary>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="appID">The application ID.</param>
        /// <returns>The file path.</returns>
        string GetAppXMLFilePath(string deviceID, string appID);

        /// <summary>
        /// Get app module file path.
        /// </summary>
        /// <param name="appID">The application ID.</param>
        /// <returns>The file path.</returns>
        string GetAppModuleFilePath(string appID);

        /// <summary>
        /// Get target app module file path.
        /// </summary>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="appID">The application ID.</param>
        /// <returns>The file path.</returns>
        string GetAppModuleFilePath(string deviceID, string appID);
    }
}
