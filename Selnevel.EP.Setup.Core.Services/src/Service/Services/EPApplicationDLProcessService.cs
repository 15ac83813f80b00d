namespace Selnevel.EP.Setup.Service.Services
{
    using System;
    using Selnevel.IJ.Common.Core;
    using Selnevel.IJ.Common.Core.Storage;
    using Selnevel.IJ.Setup.Core;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.IUseCases;
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.ESetup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using System.IO;
    using System.ComponentModel;
    using Selnevel.IJ.Setup.Core.CoreHandlers;
    using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Common.Utility;
    using System.IO.Compression;
    using System.Linq;
    using Selnevel.IJ.Common.Core.ModelBase;

    /// <summary>
    /// EP Application DL process service
    /// </summary>
    public class EPApplicationDLProcessService : ServiceBase, IApplicationDLProcessService, INotifyPropertyChanged
    {
        private readonly ICnwhdlWrapper cnwhdlWrapper;

        private bool isCanceling = false;

        private readonly object sizeCountSyncObject = new object();
        
        private UInt64 alreadyDownloadedSize;
        
        private int dLSizeDecisionCount;

        /// <summary>
        /// Initialize a new instance of the <see cref="EPApplicationDLProcessService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">dll wrapper list</param>
        public EPApplicationDLProcessService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            this.cnwhdlWrapper = LoggerFactory.CreateAutoLogger<ICnwhdlWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwhdlWrapper) as ICnwhdlWrapper);
        }

        /// <summary>
        /// Property change handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets a value indicating whether in canceling
        /// </summary>
        public bool IsCanceling
        {
            get
            {
                return this.isCanceling;
            }

            set
            {
                BindingHelper.SetProperty(ref this.isCanceling, value, this.PropertyChanged, this);
            }
        }

        /// <summary>
        /// Gets or sets the already downloaded files size.
        /// </summary>
        public UInt64 AlreadyDownloadSize
        {
            get
            {
                return this.alreadyDownloadedSize;
            }

            set
            {
                BindingHelper.SetProperty(ref this.alreadyDownloadedSize, value, this.PropertyChanged, this);
            }
        }

        /// <summary>
        /// Gets or sets the decision count of already downloaded files size.
        /// </summary>
        public int DLSizeDecisionCount
        {
            get
            {
                return this.dLSizeDecisionCount;
            }

            set
            {
                BindingHelper.SetProperty(ref this.dLSizeDecisionCount, value, this.PropertyChanged, this);
            }
        }

        /// <summary>
        /// Gets or sets the total files size.
        /// </summary>
        public UInt64 DlTotalFilesSize { get; set; }

        /// <summary>
        /// Gets or sets the XML check handler
        /// </summary>
        protected IXMLCheckHandler XMLCheckHandler { get; set; }

        /// <summary>
        /// Gets or sets the DL source destination make handler
        /// </summary>
        protected IExtendedDLSrcDstMakeHandler DLSrcDstMakeHandler { get; set; }

        /// <summary>
        /// Gets or sets the get Application unique info handler
        /// </summary>
        protected IGetApplicationUniqueInfoHandler GetApplicationUniqueInfoHandler { get; set; }

        /// <summary>
        /// Initialize the EP Application DL process service
        /// </summary>
        /// <param name="xMLCheckHandler">XML check handler</param>
        /// <param name="dLSrcDstMakeHandler">DL source destination make handler</param>
        /// <param name="getApplicationUniqueInfoHandler">Get Application unique info handler</param>
        /// <param name="usecaseChangedEventHandler">Usecase changed event handler</param>
        public void Initialize(IXMLCheckHandler xMLCheckHandler, IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler, ref PropertyChangedEventHandler usecaseChangedEventHandler)
        {
            this.XMLCheckHandler = xMLCheckHandler;
            this.DLSrcDstMakeHandler = dLSrcDstMakeHandler as IExtendedDLSrcDstMakeHandler;
            this.GetApplicationUniqueInfoHandler = getApplicationUniqueInfoHandler;
            usecaseChangedEventHandler += this.Usecase_PropertyChanged;
        }

        /// <summary>
        /// Make new XML DL folder.
        /// </summary>
        /// <returns>True if success, otherwise false.</returns>
        public bool CreateAppXMLDLFolder()
        {
            return this.DLSrcDstMakeHandler?.CreateAppXMLDLFolder() ?? false;
        }

        /// <summary>
        /// Make new module DL folder.
        /// </summary>
        /// <returns>True if success, otherwise false.</returns>
        public bool CreateAppModuleDLFolder()
        {
            return this.DLSrcDstMakeHandler?.CreateAppModuleDLFolder() ?? false;
        }

        /// <summary>
        /// Gets Source and Destination for Appliation XML
        /// </summary>
        /// <param name="appDownloadInfo">Application download info</param>
        /// <param name="latestType">LatestType</param>
        /// <param name="src">string of Source</param>
        /// <param name="dst">string of Destination</param>
        /// <returns>True if success, otherwise false.</returns>
        public virtual bool GetSrcDstForAppXML(IAppDownloadInfo appDownloadInfo, LatestType latestType, out string src, out string dst)
        {
            if (latestType == LatestType.Common)
            {
                src = appDownloadInfo?.AppXMLURL;
                dst = this.DLSrcDstMakeHandler?.GetAppXMLFilePath(appDownloadInfo.AppID);
            }
            else
            {
                IPrinter printerInfo = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
                src = appDownloadInfo?.AppXMLURL;
                dst = this.DLSrcDstMakeHandler?.GetAppXMLFilePath(printerInfo.DeviceID, appDownloadInfo.AppID);

                if (!this.DLSrcDstMakeHandler.IsRequiredApp(appDownloadInfo.AppID))
                {
                    appDownloadInfo.IsRequiredApp = false;
                    this.DLSizeDecisionCount += 2;
                    return false;
                }
                else
                {
                    appDownloadInfo.IsRequiredApp = true;
                }
            }

            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets Source and Destination for Appliation module
        /// </summary>
        /// <param name="appDownloadInfo">Application download info</param>
        /// <param name="latestType">LatestType</param>
        /// <param name="src">string of Source</param>
        /// <param name="dst">string of Destination</param>
        /// <returns>True if success, otherwise false.</returns>
        public virtual bool GetSrcDstForAppModule(IAppDownloadInfo appDownloadInfo, LatestType latestType, out string src, out string dst)
        {
            if (latestType == LatestType.Common)
            {
                src = appDownloadInfo?.AppModuleURL;
                dst = this.DLSrcDstMakeHandler?.GetAppModuleFilePath(appDownloadInfo.AppID);
            }
            else
            {
                IPrinter printerInfo = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
                src = appDownloadInfo?.AppModuleURL;
                dst = this.DLSrcDstMakeHandler?.GetAppModuleFilePath(printerInfo.DeviceID, appDownloadInfo.AppID);
            }

            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parse Application XML.
        /// </summary>
        /// <param name="appXMLFilePath">Application XML file path</param>
        /// <param name="applicationXMLInfo">Application XML info</param>
        /// <returns>True if success, otherwise false.</returns>
        public virtual bool ApplicationXMLParse(string appXMLFilePath, out ApplicationXMLInfo applicationXMLInfo)
        {
            //// Analysis the strucure of sapecified XML file.
            applicationXMLInfo = new ApplicationXMLInfo(appXMLFilePath);
           
            if (applicationXMLInfo?.RecordInfoList == null)
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        ///  Get Application module DL url and version
        /// </summary>
        /// <param name="applicationXMLInfo">Application XML info</param>
        /// <param name="url">Application module DL url</param>
        /// <param name="version">Application module DL version</param>
        /// <returns>True if success, otherwise false.</returns>
        public bool GetAppModuleDLInfo(ApplicationXMLInfo applicationXMLInfo, out string url, out string version)
        {
            url = string.Empty;
            version = string.Empty;
           
            foreach (var downloadInfo in applicationXMLInfo?.RecordInfoList)
            {
                if (this.IsTargetDevice(downloadInfo.TargetInfoList[0].TargetModel) == false ||
                    this.XMLCheckHandler.IsSupportOS(downloadInfo.CoverOSInfoList) == false)
                {
                    continue;
                }

                version = downloadInfo.RecordVer;
                foreach (var infoURL in downloadInfo.DownloadInfoList)
                {
                    if (infoURL.ID == "full" && !string.IsNullOrEmpty(infoURL.URL))
                    {
                        url = infoURL.URL;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Execute Obtain file .
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="path">path</param>
        /// <param name="proxyInfo">proxyinfo</param>
        /// <returns>True if success, otherwise false.</returns>
        public bool ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            return this.ObtainFile(url, path, proxyInfo);
        }

        /// <summary>
        /// Initialize FileSizeCount .
        /// </summary>
        public void InitializeFileSizeCount()
        {
            this.AlreadyDownloadSize = 0;
            this.DLSizeDecisionCount = 0;
            this.DlTotalFilesSize = 0;
        }

        /// <summary>
        /// Execute Application UnZip .
        /// </summary>
        /// <param name="appZipFilePath">Application Zip File Path</param>
        /// <returns>True if success, otherwise false.</returns>
        public string ExecuteApplicationUnZip(string appZipFilePath)
        {
            if (!File.Exists(appZipFilePath))
            {
                return null;
            }

            var unzipFilePath = EPApplicationDLProcessService.CreateUnZipFolder(appZipFilePath);
            if (unzipFilePath == null)
            {
                return null;
            }

            try
            {
                ZipFile.ExtractToDirectory(appZipFilePath, unzipFilePath);
            }
            catch (Exception)
            {
                return null;
            }

            var directorys = Directory.GetDirectories(unzipFilePath);

            if (directorys.Length != 1)
            {
                return null;
            }

            return directorys?.ElementAtOrDefault(0);
        }

        /// <summary>
        /// Create unzip folder.
        /// </summary>
        /// <param name="targetFilePath">targetfile path</param>
        /// <returns>unzip folder path</returns>
        public static string CreateUnZipFolder(string targetFilePath)
        {
            if (string.IsNullOrEmpty(targetFilePath))
            {
                return null;
            }

            string targetFileNameWithoutExtension = Path.GetFileNameWithoutExtension(targetFilePath);
            string targetFileTempDir = Path.Combine(Path.GetDirectoryName(targetFilePath), targetFileNameWithoutExtension);
            if (File.Exists(targetFileTempDir))
            {
                return null;
            }

            // A folder left by an earlier extraction would make ExtractToDirectory throw on the
            // first file that already exists.
            if (Directory.Exists(targetFileTempDir))
            {
                try
                {
                    Directory.Delete(targetFileTempDir, true);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            return Directory.CreateDirectory(targetFileTempDir).FullName;
        }

        /// <summary>
        /// Executing the file DL to PC.
        /// </summary>
        /// <param name="url">DL url</param>
        /// <param name="path">Destination to PC</param>
        /// <param name="proxyInfo">Proxy information</param>
        /// <returns>True if success, otherwise false.</returns>
        public virtual bool ObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            var result = false;

            DownloadHandler downloadHandler = new DownloadHandler(this.cnwhdlWrapper, this.GetApplicationUniqueInfoHandler);
            downloadHandler.PropertyChanged += this.DownloadHandler_PropertyChanged;
            downloadHandler.SetPropertyChanged(ref this.PropertyChanged);
            if (downloadHandler.ExecuteDownload(url, path, proxyInfo) == DownloadResult.Success)
            {
                result = true;
            }

            downloadHandler.RemovePropertyChanged(ref this.PropertyChanged);

            return result;
        }

        /// <summary>
        /// Determines whether is target device.
        /// </summary>
        /// <param name="targetDeviceList">List of target device(string format)</param>
        /// <returns>True if support target device, otherwise false.</returns>
        private bool IsTargetDevice(List<string> targetDeviceList)
        {
            if (targetDeviceList == null)
            {
                throw new ArgumentNullException(nameof(targetDeviceList));
            }

            // Read latest printerInfo
            IPrinter printerInfo = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();

            // Compare printerInfo and targetDeviceInfoList
            foreach (var targetDevice in targetDeviceList)
            {
                if (targetDevice == EPApplicationDLProcessService.FormatDeviceID(printerInfo?.DeviceID) || targetDevice == "all")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Formats device id.
        /// </summary>
        /// <param name="targetDevice">device id</param>
        /// <returns>device id without "/".</returns>
        private static string FormatDeviceID(string targetDevice)
        {
            return targetDevice?.Replace("/", "_");
        }

        /// <summary>
        /// Usecase_s the property changed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Property change event arguments</param>
        private void Usecase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var usecase = sender as IOnlineProcessUseCase;
            if (usecase != null && e.PropertyName == nameof(this.IsCanceling))
            {
                this.IsCanceling = usecase.IsCanceling;
            }
        }

        /// <summary>
        /// Downloads the handler property changed.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">property change event args</param>
        private void DownloadHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            lock (this.sizeCountSyncObject)
            {
                var downloadHandler = sender as DownloadHandler;

                if (downloadHandler != null)
                {
                    if (e.PropertyName == nameof(downloadHandler.NewlyDownloadedSize))
                    {
                        this.AlreadyDownloadSize += downloadHandler.NewlyDownloadedSize;
                    }

                    if (e.PropertyName == nameof(downloadHandler.DlTotalFileSize))
                    {
                        this.DlTotalFilesSize += downloadHandler.DlTotalFileSize.GetValueOrDefault();
                        this.DLSizeDecisionCount++;
                    }
                }
            }
        }
    }
    //// EPApplicationDLProcessService Class
}
