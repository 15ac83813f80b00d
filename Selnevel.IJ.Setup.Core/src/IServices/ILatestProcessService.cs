namespace Selnevel.IJ.Setup.Core.IServices
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// This class provides the interface of LatestProcessService.
    /// </summary>
    public interface ILatestProcessService : INotifyPropertyChanged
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
        /// Bytes downloaded so far; InitializeFileSizeCount resets it.
        /// </summary>
        ulong AlreadyDownloadSize { get; set; }

        /// <summary>
        /// Counter that is used while the total download size is being worked out.
        /// </summary>
        int DLSizeDecisionCount { get; set; }

        /// <summary>
        /// Total size in bytes of the files to download; used to compute progress.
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
        /// This method creates latest download folder.
        /// </summary>
        /// <returns>Whether creation is successful.</returns>
        bool CreateLatestDLFolder();

        /// <summary>
        /// This method creates sendDetails download folder.
        /// </summary>
        /// <returns>Whether creation is successful.</returns>
        bool CreateSendDetailsDLFolder();

        /// <summary>
        /// This method gets the src and dst.
        /// </summary>
        /// <param name="latestType">Specify whether it is manual or automatic.</param>
        /// <param name="src">Input the source folder path.</param>
        /// <param name="dst">Input the destination folder path.</param>
        /// <returns>Execution result.</returns>
        bool GetSrcDstForLatestXML(
            LatestType latestType,
            out string src,
            out string dst);

        /// <summary>
        /// This method gets the src and dst.
        /// </summary>
        /// <param name="src">Input the source folder path.</param>
        /// <param name="dst">Input the destination folder path.</param>
        /// <param name="deviceID">Device ID.</param>
        /// <returns>Execution result.</returns>
        bool GetSrcDstForLatestXML(
            out string src,
            out string dst,
            string deviceID = null);

        /// <summary>
        /// This method gets the src and dst.
        /// </summary>
        /// <param name="src">Input the source folder path.</param>
        /// <param name="dst">Input the destination folder path.</param>
        /// <returns>Execution result.</returns>
        bool GetSrcDstForSendDetailsXML(
            out string src,
            out string dst);

        /// <summary>
        /// This method parses the latest XML file.
        /// </summary>
        /// <param name="latestFilePath">File path to be parsed.</param>
        /// <param name="latestXMLInfo">Obtained information object.</param>
        /// <returns>The results of XML parse.</returns>
        bool LatestXMLParse(
            string latestFilePath,
            out LatestXMLInfo latestXMLInfo);

        /// <summary>
        /// This method parses the sendDetails XML file.
        /// </summary>
        /// <param name="sendDetailsFilePath">File path to be parsed.</param>
        /// <param name="sendDetailsXMLInfo">Obtained information object.</param>
        /// <returns>The results of XML parse.</returns>
        bool SendDetailsXMLParse(
            string sendDetailsFilePath,
            out SendDetailsXMLInfo sendDetailsXMLInfo);

        /// <summary>
        /// This method creates AppDownloadInfo from XMLParseInfo using LatestModel.
        /// </summary>
        /// <param name="latestXMLInfo">Settings from XML.</param>
        /// <returns>List of AppDownloadInfo.</returns>
        List<IAppDownloadInfo> CreateAppDownloadInfo(LatestXMLInfo latestXMLInfo);

        /// <summary>
        /// This method obtaining of ESP file.
        /// </summary>
        /// <param name="url">URL path extracted from XML.</param>
        /// <param name="path">Destination path.</param>
        /// <param name="proxyInfo">Input proxy if needed.</param>
        /// <returns>Result of obtaining file.</returns>
        DownloadResult ExecuteObtainFile(
            string url,
            string path,
            IProxyInfo proxyInfo);

        /// <summary>
        /// This method gets the proxy info from OS configuration.
        /// </summary>
        /// <param name="proxyInfo">Proxy info instance.</param>
        void GetProxyInfoFromOS(ref IProxyInfo proxyInfo);

        /// <summary>
        /// Prompts the proxy setting user screen to get proxy info configured by the user, and saves the specified proxy info.
        /// </summary>
        /// <param name="proxyInfo">The proxy info configured by the user.</param>
        /// <param name="isSave">Indicates whether the file needs to be saved.</param>
        /// <returns>True: OK, False: Cancel.</returns>
        bool GetProxyInfoFromUI(ref IProxyInfo proxyInfo, ref bool isSave);

        /// <summary>
        /// Sets the proxy settings to the OS.
        /// </summary>
        /// <param name="proxyInfo">The proxy info to set.</param>
        void SetProxyInfoToOS(IProxyInfo proxyInfo);

        /// <summary>
        /// Resets the download size counters before a new download.
        /// </summary>
        void InitializeFileSizeCount();
    }
}
