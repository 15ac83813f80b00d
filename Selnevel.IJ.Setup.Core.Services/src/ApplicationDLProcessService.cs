using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// ApplicationDLProcessService
    /// </summary>
    /// <seealso cref="Selnevel.IJ.Common.Core.ModelBase.ServiceBase" />
    /// <seealso cref="Selnevel.IJ.Setup.Core.IServices.IApplicationDLProcessService" />
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
    public class ApplicationDLProcessService : ServiceBase, IApplicationDLProcessService, INotifyPropertyChanged
    {
        #region Variables

        private readonly ICnwhdlWrapper cnwhdlWrapper;
        private bool isCanceling;
        private ulong alreadyDownloadedSize;
        private int dLSizeDecisionCount;
        private readonly object sizeCountSyncObject = new object();
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationDLProcessService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">The dllwrapper list.</param>
        public ApplicationDLProcessService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            this.cnwhdlWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwhdlWrapper) as ICnwhdlWrapper);
        }
        #endregion

        #region Property

        /// <summary>
        /// PropertyChanged event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ApplicationDLProcessService"/> is canceling.
        /// </summary>
        /// <value>
        ///   <c>true</c> if canceling; otherwise, <c>false</c>.
        /// </value>
        public bool IsCanceling
        {
            get
            {
                return this.isCanceling;
            }

            set
            {
                BindingHelper.SetProperty(ref this.isCanceling, value, this.PropertyChanged, this, nameof(this.IsCanceling));
            }
        }

        /// <summary>
        /// Gets or sets the size of the already download.
        /// </summary>
        /// <value>
        /// The size of the already download.
        /// </value>
        public ulong AlreadyDownloadSize
        {
            get
            {
                return this.alreadyDownloadedSize;
            }

            set
            {
                BindingHelper.SetProperty(ref this.alreadyDownloadedSize, value, this.PropertyChanged, this, nameof(this.AlreadyDownloadSize));
            }
        }

        /// <summary>
        /// Gets or sets the d l size decision count.
        /// </summary>
        /// <value>
        /// The d l size decision count.
        /// </value>
        public int DLSizeDecisionCount
        {
            get
            {
                return this.dLSizeDecisionCount;
            }

            set
            {
                BindingHelper.SetProperty(ref this.dLSizeDecisionCount, value, this.PropertyChanged, this, nameof(this.DLSizeDecisionCount));
            }
        }

        /// <summary>
        /// Gets or sets the dl total files size.
        /// </summary>
        /// <value>
        /// The dl total files size.
        /// </value>
        public ulong DlTotalFilesSize { get; set; }
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the XML check handler.
        /// </summary>
        /// <value>
        /// The XML check handler.
        /// </value>
        protected IXMLCheckHandler XMLCheckHandler { get; set; }

        /// <summary>
        /// Gets or sets the DL source DST make handler.
        /// </summary>
        /// <value>
        /// The DL source DST make handler.
        /// </value>
        protected IDLSrcDstMakeHandler DLSrcDstMakeHandler { get; set; }

        /// <summary>
        /// Gets or sets the get application unique information handler.
        /// </summary>
        /// <value>
        /// The get application unique information handler.
        /// </value>
        protected IGetApplicationUniqueInfoHandler GetApplicationUniqueInfoHandler { get; set; }
        #endregion
        #region IApplicationDLProcessService members

        /// <summary>
        /// Initializes the specified XML check handler.
        /// </summary>
        /// <param name="xMLCheckHandler">The XML check handler.</param>
        /// <param name="dLSrcDstMakeHandler">The d l source DST make handler.</param>
        /// <param name="getApplicationUniqueInfoHandler">The get application unique information handler.</param>
        /// <param name="usecaseChangedEventHandler">The usecase changed event handler.</param>
        public void Initialize(IXMLCheckHandler xMLCheckHandler, IDLSrcDstMakeHandler dLSrcDstMakeHandler,
            IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler, ref PropertyChangedEventHandler usecaseChangedEventHandler)
        {
            this.XMLCheckHandler = xMLCheckHandler;
            this.DLSrcDstMakeHandler = dLSrcDstMakeHandler;
            this.GetApplicationUniqueInfoHandler = getApplicationUniqueInfoHandler;
            usecaseChangedEventHandler += this.Usecase_PropertyChanged;
        }

        /// <summary>
        /// Creates the application xml d l folder.
        /// </summary>
        /// <returns>Create App XML DL Folder Result.</returns>
        public bool CreateAppXMLDLFolder()
        {
            return this.DLSrcDstMakeHandler?.CreateAppXMLDLFolder() ?? false;
        }

        /// <summary>
        /// Creates the application module d l folder.
        /// </summary>
        /// <returns>Create App Module DL Folder Result.</returns>
        public bool CreateAppModuleDLFolder()
        {
            return this.DLSrcDstMakeHandler?.CreateAppModuleDLFolder() ?? false;
        }

        /// <summary>
        /// Gets the source DST for application XML.
        /// </summary>
        /// <param name="appDownloadInfo">The application download information.</param>
        /// <param name="latestType">Type of the latest.</param>
        /// <param name="src">The source.</param>
        /// <param name="dst">The DST.</param>
        /// <returns>Get Source DST.</returns>
        public virtual bool GetSrcDstForAppXML(IAppDownloadInfo appDownloadInfo, LatestType latestType,
            out string src, out string dst)
        {
            if (latestType == LatestType.Common)
            {
                src = appDownloadInfo?.AppXMLURL;
                dst = this.DLSrcDstMakeHandler?.GetAppXMLFilePath(appDownloadInfo.AppID);
            }
            else
            {
                var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
                src = appDownloadInfo?.AppXMLURL;
                dst = this.DLSrcDstMakeHandler?.GetAppXMLFilePath(printer.DeviceID, appDownloadInfo.AppID);
            }

            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the source DST for application module.
        /// </summary>
        /// <param name="appDownloadInfo">The application download information.</param>
        /// <param name="latestType">Type of the latest.</param>
        /// <param name="src">The source.</param>
        /// <param name="dst">The DST.</param>
        /// <returns>Get Source DST.</returns>
        public virtual bool GetSrcDstForAppModule(IAppDownloadInfo appDownloadInfo, LatestType latestType,
            out string src, out string dst)
        {
            if (latestType == LatestType.Common)
            {
                src = appDownloadInfo?.AppModuleURL;
                dst = this.DLSrcDstMakeHandler?.GetAppModuleFilePath(appDownloadInfo.AppID);
            }
            else
            {
                var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
                src = appDownloadInfo?.AppModuleURL;
                dst = this.DLSrcDstMakeHandler?.GetAppModuleFilePath(printer.DeviceID, appDownloadInfo.AppID);
            }

            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applications the XML parse.
        /// </summary>
        /// <param name="appXMLFilePath">The application XML file path.</param>
        /// <param name="applicationXMLInfo">The application XML information.</param>
        /// <returns>
        /// ApplicationXLM parse result.
        /// </returns>
        public virtual bool ApplicationXMLParse(string appXMLFilePath, out ApplicationXMLInfo applicationXMLInfo)
        {
            applicationXMLInfo = new ApplicationXMLInfo(appXMLFilePath);
            if (applicationXMLInfo?.RecordInfoList == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the application module d l information.
        /// </summary>
        /// <param name="applicationXMLInfo">The application XML information.</param>
        /// <param name="url">The URL.</param>
        /// <param name="version">The version.</param>
        /// <returns>Module download information.</returns>
        /// <exception cref="ArgumentNullException">Argument targetDeviceList value is null.</exception>
        public bool GetAppModuleDLInfo(ApplicationXMLInfo applicationXMLInfo, out string url, out string version)
        {
            url = string.Empty;
            version = string.Empty;
            foreach (var record in applicationXMLInfo.RecordInfoList)
            {
                if (this.IsTargetDevice(record.TargetInfoList[0].TargetModel) && this.XMLCheckHandler.IsSupportOS(record.CoverOSInfoList))
                {
                    version = record.RecordVer;
                    foreach (var recordItem in record.DownloadInfoList)
                    {
                        if (recordItem.ID == "full" && !string.IsNullOrEmpty(recordItem.URL))
                        {
                            url = recordItem.URL;
                        }
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Executes the obtain file.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="path">The path.</param>
        /// <param name="proxyInfo">The proxy information.</param>
        /// <returns>Obtain File Result.</returns>
        public bool ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            return this.ObtainFile(url, path, proxyInfo);
        }

        /// <summary>
        /// Initializes the download total size.
        /// </summary>
        public void InitializeFileSizeCount()
        {
            this.alreadyDownloadedSize = 0;
            this.dLSizeDecisionCount = 0;
            this.DlTotalFilesSize = 0;
        }

        /// <summary>
        /// Executes the application un z ip.
        /// </summary>
        /// <param name="appZipFilePath">The application zip file path.</param>
        /// <returns>The path of unziped directory</returns>
        public string ExecuteApplicationUnZip(string appZipFilePath)
        {
            if (!File.Exists(appZipFilePath))
            {
                return null;
            }

            var unZipFolderPath = this.DLSrcDstMakeHandler.CreateUnZipFolder(appZipFilePath);
            if (unZipFolderPath == null)
            {
                return null;
            }

            try
            {
                ZipFile.ExtractToDirectory(appZipFilePath, unZipFolderPath);
            }
            catch (Exception)
            {
                return null;
            }

            var directories = Directory.GetDirectories(unZipFolderPath);
            if (directories.Length != 1)
            {
                return null;
            }

            return directories?.ElementAtOrDefault(0);
        }

        /// <summary>
        /// Obtains the file.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="path">The path.</param>
        /// <param name="proxyInfo">The proxy information.</param>
        /// <returns>Obtain File result.</returns>
        public virtual bool ObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            bool isDownloadSuccessful = false;

            IDownloadHandler downloadHandler = new DownloadHandler(this.cnwhdlWrapper, this.GetApplicationUniqueInfoHandler);

            ((INotifyPropertyChanged)downloadHandler).PropertyChanged += this.DownloadHandler_PropertyChanged;
            downloadHandler.SetPropertyChanged(ref this.PropertyChanged);

            if (downloadHandler.ExecuteDownload(url, path, proxyInfo) == DownloadResult.Success)
            {
                isDownloadSuccessful = true;
            }

            downloadHandler.RemovePropertyChanged(ref this.PropertyChanged);

            return isDownloadSuccessful;
        }

        /// <summary>
        /// Determines whether [is target device] [the specified target device list].
        /// </summary>
        /// <param name="targetDeviceList">The target device list.</param>
        /// <returns>Target Device Result.</returns>
        /// <exception cref="ArgumentNullException">Argument targetDeviceList value is null.</exception>
        private bool IsTargetDevice(List<string> targetDeviceList)
        {
            if (targetDeviceList == null)
            {
                throw new ArgumentNullException(nameof(targetDeviceList));
            }

            var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
            foreach (var listItem in targetDeviceList)
            {
                if (listItem == printer?.DeviceID || listItem == "all")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Based on dlModel event handler when PropertyChanged.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void Usecase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is IOnlineProcessUseCase targetObj && e.PropertyName == nameof(IOnlineProcessUseCase.IsCanceling))
            {
                this.IsCanceling = targetObj.IsCanceling;
            }
        }

        /// <summary>
        /// Downloads the handler property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void DownloadHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            lock (this.sizeCountSyncObject)
            {
                if (sender is DownloadHandler downloadHandler)
                {
                    if (e.PropertyName == nameof(DownloadHandler.NewlyDownloadedSize))
                    {
                        this.AlreadyDownloadSize += downloadHandler.NewlyDownloadedSize;
                    }

                    if (e.PropertyName == nameof(DownloadHandler.DlTotalFileSize))
                    {
                        this.DlTotalFilesSize += downloadHandler.DlTotalFileSize ?? 0;
                        this.DLSizeDecisionCount++;
                    }
                }
            }
        }
        #endregion
    }
}
