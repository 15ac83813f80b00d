using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Latest process service class.
    /// </summary>
    /// <remarks>
    /// This class is service class, so it has the Dll wrapper interface instance.
    /// Because, be different from the Handler class, Dll wrapper instance need be instantiate from DI container.
    /// In addition, this class has the event of notifying that property from lower class has been updated.
    /// </remarks>
    public class LatestProcessService : ServiceBase, ILatestProcessService, INotifyPropertyChanged
    {
        #region Fields

        private readonly ICnwhdlWrapper cnwhdlWrapper;
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        private bool isCanceling;
        private UInt64 alreadyDownloadedSize;
        private int dLSizeDecisionCount;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initialize a new instance of the <see cref="LatestProcessService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">List of CLI/C wrapper instance.</param>
        public LatestProcessService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Takes the first wrapper in the list that implements the interface, so the list order
            // decides which one is used when several match.
            this.cnwhdlWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwhdlWrapper) as ICnwhdlWrapper);
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        #endregion Constructor

        #region PropertyEvent

        /// <summary>
        /// Occurs when the value of a property has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion PropertyEvent

        #region Property

        /// <summary>
        /// Gets or sets a value indicating whether the process is being canceled.
        /// </summary>
        public bool IsCanceling
        {
            get { return this.isCanceling; }
            // The setter goes through BindingHelper with this class's PropertyChanged. Assign the
            // property, not the field, when subscribers must see the change.
            set { BindingHelper.SetProperty(ref this.isCanceling, value, this.PropertyChanged, this); }
        }

        /// <summary>
        /// Gets or sets size of the have already been downloaded.
        /// </summary>
        public UInt64 AlreadyDownloadSize
        {
            get { return this.alreadyDownloadedSize; }
            set { BindingHelper.SetProperty(ref this.alreadyDownloadedSize, value, this.PropertyChanged, this); }
        }

        /// <summary>
        /// Gets or sets count of the confirmed file size of downloaded.
        /// </summary>
        public int DLSizeDecisionCount
        {
            get { return this.dLSizeDecisionCount; }
            set { BindingHelper.SetProperty(ref this.dLSizeDecisionCount, value, this.PropertyChanged, this); }
        }

        /// <summary>
        /// Gets or sets size of the total files to download after.
        /// </summary>
        public UInt64 DlTotalFilesSize { get; set; }

        /// <summary>
        /// Gets or sets xml check handler instance.
        /// </summary>
        protected IXMLCheckHandler XMLCheckHandler { get; set; }

        /// <summary>
        /// Gets or sets DL src/dst make handler instance.
        /// </summary>
        protected IDLSrcDstMakeHandler DLSrcDstMakeHandler { get; set; }

        /// <summary>
        /// Gets or sets the instance of the application unique information handler
        /// </summary>
        protected IGetApplicationUniqueInfoHandler GetApplicationUniqueInfoHandler { get; set; }

        #endregion Property

        #region ILatestProcessService Method

        /// <summary>
        /// Initialize objects.
        /// </summary>
        /// <param name="xMLCheckHandler">Instance of XMLCheckHandler.</param>
        /// <param name="dLSrcDstMakeHandler">Instance of DLSrcDstMakeHandler.</param>
        /// <param name="getApplicationUniqueInfoHandler">Instance of GetApplicationUniqueInfoHandler.</param>
        /// <param name="usecaseChangedEventHandler">Event handler that handles the Usecase PropertyChanged Event.</param>
        public void Initialize(IXMLCheckHandler xMLCheckHandler, IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler, ref PropertyChangedEventHandler usecaseChangedEventHandler)
        {
            this.XMLCheckHandler = xMLCheckHandler;
            this.DLSrcDstMakeHandler = dLSrcDstMakeHandler;
            this.GetApplicationUniqueInfoHandler = getApplicationUniqueInfoHandler;
            // The parameter is passed by ref because delegates are immutable, and += builds a new
            // delegate. Without ref the caller's variable would never get this handler. Calling
            // Initialize twice subscribes the handler twice.
            usecaseChangedEventHandler += Usecase_PropertyChanged;
        }

        /// <summary>
        /// Create DL folder directory to save Latest.xml and Plugin files.
        /// </summary>
        /// <returns>Create DL folder directory result.</returns>
        public bool CreateLatestDLFolder()
        {
            // Returns false when Initialize has not supplied the handler.
            return DLSrcDstMakeHandler?.CreateLatestFolder() ?? false;
        }

        /// <summary>
        /// Create DL folder directory to save SendDetails.xml.
        /// </summary>
        /// <returns>Create DL folder directory result.</returns>
        public bool CreateSendDetailsDLFolder()
        {
            return DLSrcDstMakeHandler?.CreateSendDetailsFolder() ?? false;
        }

        /// <summary>
        /// Gets Src / Dst of latest XML.
        /// </summary>
        /// <param name="latestType">Latest General Version(1st), Plugin Version(2nd).</param>
        /// <param name="src">Latest xml Main URL.</param>
        /// <param name="dst">Latest xml qal file path.</param>
        /// <returns>Create src/dst result.</returns>
        public virtual bool GetSrcDstForLatestXML(LatestType latestType, out string src, out string dst)
        {
            if (latestType == LatestType.Common)
            {
                src = DLSrcDstMakeHandler?.GetLatestXMLUrl();
                dst = DLSrcDstMakeHandler?.GetLatestFilePath();
            }
            else
            {
                // Requires at least one printer in shared storage. The last one listed is taken as
                // the selected printer, and its DeviceID picks the plugin URL and path.
                IPrinter selectedPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
                src = DLSrcDstMakeHandler?.GetLatestXMLUrl(selectedPrinter.DeviceID);
                dst = DLSrcDstMakeHandler?.GetLatestFilePath(selectedPrinter.DeviceID);
            }

            // Both values must be non-empty. A missing handler gives null for both, so the result
            // is false.
            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets Src / Dst of latest XML.
        /// </summary>
        /// <param name="src">Latest xml Main URL.</param>
        /// <param name="dst">Latest xml qal file path.</param>
        /// <param name="deviceID">Device Id to get the destination directory.</param>
        /// <returns>Create src/dst result.</returns>
        public virtual bool GetSrcDstForLatestXML(out string src, out string dst, string deviceID = null)
        {
            // Only null selects the general Latest.xml. An empty string still goes to the
            // per-device overloads.
            if (deviceID == null)
            {
                src = DLSrcDstMakeHandler?.GetLatestXMLUrl();
                dst = DLSrcDstMakeHandler?.GetLatestFilePath();
            }
            else
            {
                src = DLSrcDstMakeHandler?.GetLatestXMLUrl(deviceID);
                dst = DLSrcDstMakeHandler?.GetLatestFilePath(deviceID);
            }

            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parse Latest.xml.
        /// </summary>
        /// <param name="latestFilePath">Latest.xml download file path.</param>
        /// <param name="latestXMLInfo">Latest xml info object.</param>
        /// <returns>Parse Latest.xml result.</returns>
        public virtual bool LatestXMLParse(string latestFilePath, out LatestXMLInfo latestXMLInfo)
        {
            latestXMLInfo = new LatestXMLInfo(latestFilePath);

            // Success means the parser produced an application list. An empty list still counts as
            // success.
            if (latestXMLInfo?.AppInfoList == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets Src / Dst of SendDetails XML.
        /// </summary>
        /// <param name="src">SendDetails xml Main URL.</param>
        /// <param name="dst">SendDetails xml qal file path.</param>
        /// <returns>Create src/dst result.</returns>
        public virtual bool GetSrcDstForSendDetailsXML(out string src, out string dst)
        {
            src = DLSrcDstMakeHandler?.GetSendDetailsXMLUrl();
            dst = DLSrcDstMakeHandler?.GetSendDetailsFilePath();

            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parse SendDetails.xml.
        /// </summary>
        /// <param name="sendDetailsFilePath">SendDetails.xml download file path.</param>
        /// <param name="sendDetailsXMLInfo">SendDetails xml info object.</param>
        /// <returns>Parse SendDetails.xml result.</returns>
        public virtual bool SendDetailsXMLParse(string sendDetailsFilePath, out SendDetailsXMLInfo sendDetailsXMLInfo)
        {
            sendDetailsXMLInfo = new SendDetailsXMLInfo(sendDetailsFilePath);

            if (sendDetailsXMLInfo == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create App download information list.
        /// </summary>
        /// <param name="latestXMLInfo">Latest xml info class.</param>
        /// <returns>App download information list.</returns>
        public List<IAppDownloadInfo> CreateAppDownloadInfo(LatestXMLInfo latestXMLInfo)
        {
            // A null input gives the same result as a failed build, so callers cannot tell them
            // apart.
            if (latestXMLInfo == null)
            {
                return null;
            }

            List<IAppDownloadInfo> appDownloadInfoList = new List<IAppDownloadInfo>();

            // Rule for every check below: a required app that fails makes the whole result null,
            // and an optional app that fails is only skipped. Output order follows Latest.xml.
            foreach (IAppInfo appInfo in latestXMLInfo.AppInfoList)
            {
                // Without an AppID, required status cannot be checked, so the whole list is
                // abandoned.
                if (appInfo?.AppID == null)
                {
                    return null;
                }

                // Required status is read before the ignore check, so ignoring a required app
                // counts as a failure.
                bool isRequired = this.XMLCheckHandler.IsRequiredApp(appInfo.AppID);

                if (this.XMLCheckHandler.IsIgnoreApp(appInfo.AppID))
                {
                    if (isRequired)
                    {
                        return null;
                    }

                    continue;
                }

                // The target language is preferred, with EN as fallback; see GetTargetLangAppInfo.
                if (!GetTargetLangAppInfo(appInfo, out IAppInfoByLang appInfoByLang))
                {
                    if (isRequired)
                    {
                        return null;
                    }

                    continue;
                }

                if (appInfoByLang?.AppCoverOS?.SupportedOSInfo == null)
                {
                    if (isRequired)
                    {
                        return null;
                    }

                    continue;
                }

                if (!this.XMLCheckHandler.IsSupportOS(appInfoByLang?.AppCoverOS?.SupportedOSInfo))
                {
                    if (isRequired)
                    {
                        return null;
                    }

                    continue;
                }

                // Without a URL there is nothing to download, even when language and OS match.
                if (string.IsNullOrEmpty(appInfoByLang.AppUrl))
                {
                    if (isRequired)
                    {
                        return null;
                    }

                    continue;
                }

                AppDownloadInfo appDownloadInfo = new AppDownloadInfo()
                {
                    AppID = appInfo.AppID,
                    AppXMLURL = appInfoByLang.AppUrl,
                    IsRequiredApp = isRequired,
                };

                appDownloadInfoList.Add(appDownloadInfo);
            }

            return appDownloadInfoList;
        }

        /// <summary>
        /// Gets proxy information from OS.
        /// </summary>
        /// <param name="proxyInfo">Proxy infomation object.</param>
        public void GetProxyInfoFromOS(ref IProxyInfo proxyInfo)
        {
            if (proxyInfo == null)
            {
                throw new ArgumentNullException(nameof(proxyInfo));
            }

            string proxyName = this.GetApplicationUniqueInfoHandler.GetApplicationProxyName();

            // proxyInfo is overwritten only when the read succeeds. Otherwise it keeps whatever
            // values it already had.
            if (this.cnwwapiWrapper.CnwwapiReadProxy(proxyName, out string identification, out string password))
            {
                proxyInfo.Identification = identification;
                proxyInfo.Password = password;
            }
        }

        /// <summary>
        /// Gets Proxy settings from UI.
        /// </summary>
        /// <param name="proxyInfo">Proxy infomation object.</param>
        /// <param name="isSave">Whether to save the proxy infomation settings.</param>
        /// <returns>Whether proxy setting from UI result.</returns>
        public bool GetProxyInfoFromUI(ref IProxyInfo proxyInfo, ref bool isSave)
        {
            if (proxyInfo == null)
            {
                throw new ArgumentNullException(nameof(proxyInfo));
            }

            string proxyName = this.GetApplicationUniqueInfoHandler.GetApplicationProxyName();

            // The stored entry is deleted before the dialog is shown, so it is gone even if the
            // user cancels. Nothing is written back here; that is left to SetProxyInfoToOS.
            this.cnwwapiWrapper.CnwwapiDeleteProxy(proxyName);

            IntPtr hWnd = this.GetApplicationUniqueInfoHandler.GetWindowHandle();
            this.GetApplicationUniqueInfoHandler.GetProxyDialogMessages(out string messageTitle, out string messageDescription);

            // Start from null so values from a previous proxyInfo are not handed to the dialog.
            string identification = null;
            string password = null;

            // The dialog sets isSave. The caller uses it to decide whether to call
            // SetProxyInfoToOS.
            if (this.cnwwapiWrapper.CnwwapiShowUIInputProxy(hWnd, messageTitle, messageDescription, out identification, out password, ref isSave))
            {
                proxyInfo.Identification = identification;
                proxyInfo.Password = password;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets Proxy info to OS.
        /// </summary>
        /// <param name="proxyInfo">Proxy setting infomation.</param>
        public void SetProxyInfoToOS(IProxyInfo proxyInfo)
        {
            if (proxyInfo == null)
            {
                throw new ArgumentNullException(nameof(proxyInfo));
            }

            string proxyName = this.GetApplicationUniqueInfoHandler.GetApplicationProxyName();

            // Uses the same proxy name as the read and delete calls, so all three act on one
            // stored entry.
            this.cnwwapiWrapper.CnwwapiWriteProxy(proxyName, proxyInfo.Identification, proxyInfo.Password);
        }

        /// <summary>
        /// Execute obtain file to Internet.
        /// </summary>
        /// <param name="url">Url of obtain file.</param>
        /// <param name="path">Path of save file.</param>
        /// <param name="proxyInfo">Proxy information.</param>
        /// <returns>Download file result status.</returns>
        public DownloadResult ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            return this.ObtainFile(url, path, proxyInfo);
        }

        /// <summary>
        /// Initialize information for the size count.
        /// </summary>
        public void InitializeFileSizeCount()
        {
            // Fields are assigned directly, so the reset raises no PropertyChanged. Call this
            // before a batch, because the event handlers below only add to these totals.
            this.alreadyDownloadedSize = 0;
            this.dLSizeDecisionCount = 0;
            this.DlTotalFilesSize = 0;
        }

        /// <summary>
        /// Download file.
        /// </summary>
        /// <param name="url">Download URL.</param>
        /// <param name="path">Save path.</param>
        /// <param name="proxyInfo">Proxy information.</param>
        /// <returns>Download file result status.</returns>
        public virtual DownloadResult ObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            // A new handler is made for each file. Its size events feed the running totals, and
            // this service's PropertyChanged is handed to it only while ExecuteDownload runs.
            DownloadHandler downloadHandler = new DownloadHandler(this.cnwhdlWrapper, this.GetApplicationUniqueInfoHandler);
            ((INotifyPropertyChanged)downloadHandler).PropertyChanged += DownloadHandler_PropertyChanged;
            ((IDownloadHandler)downloadHandler).SetPropertyChanged(ref this.PropertyChanged);
            DownloadResult result = ((IDownloadHandler)downloadHandler).ExecuteDownload(url, path, proxyInfo);
            ((IDownloadHandler)downloadHandler).RemovePropertyChanged(ref this.PropertyChanged);

            return result;
        }
        #endregion ILatestProcessService Method

        #region Event Handler

        /// <summary>
        /// Usecase execution result event.
        /// </summary>
        /// <param name="sender">Event source object.</param>
        /// <param name="e">Event parameter propety.</param>
        private void Usecase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is IOnlineProcessUseCase usecase)
            {
                if (e.PropertyName == nameof(this.IsCanceling))
                {
                    // Only IsCanceling is mirrored. Setting it through the property passes the
                    // change on to this service's own subscribers.
                    this.IsCanceling = usecase.IsCanceling;
                }
            }
        }

        /// <summary>
        /// Download execution result event.
        /// </summary>
        /// <param name="sender">Event source object.</param>
        /// <param name="e">Event parameter propety.</param>
        private void DownloadHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is DownloadHandler downloadHandler)
            {
                if (e.PropertyName == nameof(downloadHandler.NewlyDownloadedSize))
                {
                    // Adds across all files until InitializeFileSizeCount. Chunks of 100 and 250
                    // bytes make 350.
                    this.AlreadyDownloadSize += downloadHandler.NewlyDownloadedSize;
                }

                if (e.PropertyName == nameof(downloadHandler.DlTotalFileSize))
                {
                    // A null total adds 0 but still counts as decided. Totals of 1000, null and
                    // 500 give DlTotalFilesSize 1500 and DLSizeDecisionCount 3.
                    this.DlTotalFilesSize += downloadHandler.DlTotalFileSize ?? 0;
                    this.DLSizeDecisionCount++;
                }
            }
        }

        #endregion Event Handler

        #region Generic method

        /// <summary>
        /// Whether to App Info data of the target language is available.
        /// </summary>
        /// <param name="appInfo">App information.</param>
        /// <param name="appInfoByLang">App information of the target language.</param>
        /// <returns>Is there the target language.</returns>
        private bool GetTargetLangAppInfo(IAppInfo appInfo, out IAppInfoByLang appInfoByLang)
        {
            bool hasCompareResult = false;
            appInfoByLang = null;

            // A missing language list means no match, and appInfoByLang stays null.
            if (appInfo?.AppCoverLang?.AppInfoListByLang == null)
            {
                return false;
            }

            // Confirm language.
            foreach (IAppInfoByLang appInfoByLangWork in appInfo.AppCoverLang.AppInfoListByLang)
            {
                // A target-language entry ends the search at once, ahead of any EN entry seen
                // earlier.
                if (this.XMLCheckHandler.IsTargetLangApp(appInfoByLangWork.LangID))
                {
                    appInfoByLang = appInfoByLangWork;
                    return true;
                }

                // This is an exact, case-sensitive match. If there are several EN entries the last
                // one is kept, and it is used only if no target language appears later.
                if (appInfoByLangWork.LangID == "EN")
                {
                    appInfoByLang = appInfoByLangWork;
                    hasCompareResult = true;
                }
            }

            return hasCompareResult;
        }
        #endregion
    }
}
