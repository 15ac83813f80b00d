namespace Selnevel.IJ.Setup.Core.IServices
{
    using System.ComponentModel;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;

    /// <summary>
    /// This class provides the interface of ApplicationDLProcessService.
    /// </summary>
    public interface IApplicationDLProcessService : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is canceling
        /// Note:
        /// This variable is used in DownloadLatest and DownloadSmartGS.
        /// Even if user cancels them by pushing cancel button,
        /// this variable is used to evaluate whether the operation is really cancelable or not.
        /// This judgment prohibits to push pause button during DownloadLatest and DownloadSmartGS.
        /// </summary>
        bool IsCanceling { get; set; }

        /// <summary>
        /// Bytes downloaded so far; used together with DlTotalFilesSize for progress.
        /// </summary>
        ulong AlreadyDownloadSize { get; set; }

        /// <summary>
        /// Counter that is used while the total download size is being worked out.
        /// </summary>
        int DLSizeDecisionCount { get; set; }

        /// <summary>
        /// Total size in bytes of all files to download; InitializeFileSizeCount resets the
        /// counters.
        /// </summary>
        ulong DlTotalFilesSize { get; set; }

        /// <summary>
        /// This method is prepare to create application download folder.
        /// </summary>
        /// <param name="xMLCheckHandler">Output the xml verification results to file.</param>
        /// <param name="dLSrcDstMakeHandler">Using the method of making paths.</param>
        /// <param name="getApplicationUniqueInfoHandler">Using the method of obtaining product-specific information.</param>
        /// <param name="usecasePropertyChanged">Propagate events to UseCaseLayer layer.</param>
        void Initialize(
            IXMLCheckHandler xMLCheckHandler,
            IDLSrcDstMakeHandler dLSrcDstMakeHandler,
            IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler,
            ref PropertyChangedEventHandler usecasePropertyChanged);

        /// <summary>
        /// This method creates XML download folder.
        /// </summary>
        /// <returns>Whether creation is successful.</returns>
        bool CreateAppXMLDLFolder();

        /// <summary>
        /// Creates the folder that receives downloaded app modules; returns whether that succeeded.
        /// </summary>
        bool CreateAppModuleDLFolder();

        /// <summary>
        /// Builds the source URL and destination path for the app XML; latestType selects manual or
        /// automatic.
        /// </summary>
        bool GetSrcDstForAppXML(
            IAppDownloadInfo appDownloadInfo,
            LatestType latestType,
            out string src,
            out string dst);

        /// <summary>
        /// Builds the source URL and destination path for the app module itself.
        /// </summary>
        bool GetSrcDstForAppModule(
            IAppDownloadInfo appDownloadInfo,
            LatestType latestType,
            out string src,
            out string dst);

        /// <summary>
        /// This method parses the application XML file.
        /// </summary>
        /// <param name="appXMLFilePath">File path to be parsed.</param>
        /// <param name="applicationXMLInfo">Obtained information object.</param>
        /// <returns>The results of XML parse.</returns>
        bool ApplicationXMLParse(
            string appXMLFilePath,
            out ApplicationXMLInfo applicationXMLInfo);

        /// <summary>
        /// Reads the module download URL and version from parsed app XML; returns false when they
        /// are not found.
        /// </summary>
        bool GetAppModuleDLInfo(ApplicationXMLInfo applicationXMLInfo, out string url, out string version);

        /// <summary>
        /// This method obtaining of ESP file.
        /// </summary>
        /// <param name="url">URL path extracted from XML.</param>
        /// <param name="path">Destination path.</param>
        /// <param name="proxyInfo">Input proxy if needed.</param>
        /// <returns>Result of obtaining file.</returns>
        bool ExecuteObtainFile(
            string url,
            string path,
            IProxyInfo proxyInfo);

        /// <summary>
        /// Unzips the downloaded app archive and returns the resulting path.
        /// </summary>
        string ExecuteApplicationUnZip(string appZipFilePath);

        /// <summary>
        /// Resets the download size counters before a new download.
        /// </summary>
        void InitializeFileSizeCount();
    }
}
