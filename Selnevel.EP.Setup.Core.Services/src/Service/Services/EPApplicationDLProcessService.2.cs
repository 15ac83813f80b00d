/*
 * Downloads an application's XML description and its module for the current printer. It resolves
 * source URLs and destination paths, parses the application XML to pick a matching record,
 * downloads files through DownloadHandler, and unpacks the module ZIP. Initialize must run first,
 * because it stores the three handlers the other methods use and subscribes to the use case so
 * that cancellation reaches IsCanceling. While ObtainFile runs, DownloadHandler events feed
 * AlreadyDownloadSize, DlTotalFilesSize and DLSizeDecisionCount under a lock, and
 * InitializeFileSizeCount resets them between runs. Printer-specific choices use the last printer
 * in shared IPrinter storage.
 */
using Selnevel.EP.Setup.Core.Updaters;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Selnevel.IJ.Common.Core.Constants;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.EP.Setup.Core.IUpdaters;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

namespace Selnevel.EP.Setup.Service.Services
{
    public class EPApplicationDLProcessService : ServiceBase, IApplicationDLProcessService, INotifyPropertyChanged
    {
        #region Private Fields

        /// <summary>
        /// Taken from the DLL wrapper list and wrapped by LoggerFactory.CreateAutoLogger; every
        /// DownloadHandler created in ObtainFile receives it.
        /// </summary>
        private readonly ICnwhdlWrapper cnwhdlWrapper;

        private bool isCanceling;

        /// <summary>
        /// Running sum of the NewlyDownloadedSize values reported by download handlers.
        /// </summary>
        private ulong alreadyDownloadedSize;

        /// <summary>
        /// Incremented once for each DlTotalFileSize notification, so it counts how many downloads
        /// have reported a total size.
        /// </summary>
        private int dLSizeDecisionCount;

        /// <summary>
        /// Guards the read-add-write of the size counters in DownloadHandler_PropertyChanged.
        /// </summary>
        private readonly object sizeCountSyncObject = new object();

        #endregion Private Fields

        #region Public Constructors

        public EPApplicationDLProcessService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            this.cnwhdlWrapper = LoggerFactory.CreateAutoLogger<ICnwhdlWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwhdlWrapper) as ICnwhdlWrapper);
        }

        #endregion Public Constructors

        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Public Events

        #region Public Properties

        /// <summary>
        /// Copied from the use case by Usecase_PropertyChanged.
        /// </summary>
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
        /// Unlike the counters above, this raises no change notification;
        /// DownloadHandler_PropertyChanged adds to it.
        /// </summary>
        public ulong DlTotalFilesSize { get; set; }

        #endregion Public Properties

        #region Protected Properties

        protected IXMLCheckHandler XMLCheckHandler { get; set; }

        protected IDLSrcDstMakeHandler DLSrcDstMakeHandler { get; set; }

        protected IGetApplicationUniqueInfoHandler GetApplicationUniqueInfoHandler { get; set; }

        #endregion Protected Properties

        #region Public Methods

        /// <summary>
        /// The handler is passed by ref because adding to a delegate creates a new delegate, and
        /// only through the reference does the subscription reach the caller's variable.
        /// </summary>
        public void Initialize(IXMLCheckHandler xMLCheckHandler, IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler, ref PropertyChangedEventHandler usecaseChangedEventHandler)
        {
            this.XMLCheckHandler = xMLCheckHandler;
            this.DLSrcDstMakeHandler = dLSrcDstMakeHandler;
            this.GetApplicationUniqueInfoHandler = getApplicationUniqueInfoHandler;

            usecaseChangedEventHandler += this.Usecase_PropertyChanged;
        }

        public bool CreateAppXMLDLFolder()
        {
            // Comparing with true turns a missing handler (before Initialize) into false.
            return this.DLSrcDstMakeHandler?.CreateAppXMLDLFolder() == true;
        }

        public bool CreateAppModuleDLFolder()
        {
            return this.DLSrcDstMakeHandler?.CreateAppModuleDLFolder() == true;
        }

        public virtual bool GetSrcDstForAppXML(IAppDownloadInfo appDownloadInfo, LatestType latestType, out string src, out string dst)
        {
            // Check mode keys the destination by AppID only; every other mode also keys it by the
            // DeviceID of the last stored printer.
            if (latestType == LatestType.Check)
            {
                src = appDownloadInfo?.AppXMLURL;
                dst = this.DLSrcDstMakeHandler?.GetAppXMLFilePath(appDownloadInfo.AppID);
            }
            else
            {
                var targetPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();

                src = appDownloadInfo?.AppXMLURL;
                dst = this.DLSrcDstMakeHandler?.GetAppXMLFilePath(targetPrinter.DeviceID, appDownloadInfo.AppID);
            }

            // 引数のチェック
            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                // A null or empty URL or path gives false, although the out values are still set.
                return false;
            }

            return true;
        }

        public virtual bool GetSrcDstForAppModule(IAppDownloadInfo appDownloadInfo, LatestType latestType, out string src, out string dst)
        {
            if (latestType == LatestType.Check)
            {
                src = appDownloadInfo?.AppModuleURL;
                dst = this.DLSrcDstMakeHandler?.GetAppModuleFilePath(appDownloadInfo.AppID);
            }
            else
            {
                var targetPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();

                src = appDownloadInfo?.AppModuleURL;
                dst = this.DLSrcDstMakeHandler?.GetAppModuleFilePath(targetPrinter.DeviceID, appDownloadInfo.AppID);
            }

            // 引数のチェック
            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        public virtual bool ApplicationXMLParse(string appXMLFilePath, out ApplicationXMLInfo applicationXMLInfo)
        {
            // The constructor reads the file; a null RecordInfoList is treated as a parse failure.
            applicationXMLInfo = new ApplicationXMLInfo(appXMLFilePath);
            if (applicationXMLInfo?.RecordInfoList == null)
            {
                return false;
            }

            return true;
        }

        public bool GetAppModuleDLInfo(ApplicationXMLInfo applicationXMLInfo, out string url, out string version)
        {
            url = string.Empty;
            version = string.Empty;

            // Records are scanned in order, and the first whose first target list matches the
            // printer and whose OS list is supported wins.
            foreach (var record in applicationXMLInfo?.RecordInfoList)
            {
                // 対象機種が対象モデルに存在していることならば
                if (IsTargetDevice(record.TargetInfoList[0].TargetModel) && this.XMLCheckHandler.IsSupportOS(record.CoverOSInfoList))
                {
                    // 検知結果を設定
                    version = record.RecordVer;
                    foreach (var download in record.DownloadInfoList)
                    {
                        // Within that record the last "full" entry with a non-empty URL is kept;
                        // if there is none, url stays empty but true is still returned.
                        if (download.ID == "full" && !string.IsNullOrEmpty(download.URL))
                        {
                            url = download.URL;
                        }
                    }

                    return true;
                }
            }

            // No matching record leaves both outputs empty.
            return false;
        }

        public bool ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            return this.ObtainFile(url, path, proxyInfo);
        }

        public void InitializeFileSizeCount()
        {
            // The fields are set directly, bypassing the setters, so the reset raises no
            // PropertyChanged.
            this.alreadyDownloadedSize = 0;
            this.dLSizeDecisionCount = 0;
            this.DlTotalFilesSize = 0;
        }

        public string ExecuteApplicationUnZip(string appZipFilePath)
        {
            if (!File.Exists(appZipFilePath))
            {
                return null;
            }

            // Extraction goes into a folder beside the ZIP named after it, so D\App.zip unpacks
            // into D\App.
            var unZipPath = CreateUnZipFolder(appZipFilePath);
            if (unZipPath == null)
            {
                return null;
            }
            try
            {
                // Any extraction error is swallowed and reported as null.
                ZipFile.ExtractToDirectory(appZipFilePath, unZipPath);
            }
            catch (Exception)
            {
                return null;
            }

            var getDirArray = Directory.GetDirectories(unZipPath);
            // The number of top-level folders must equal CommonConstants.ValueOne, and the folder
            // at CommonConstants.IndexZero is returned; loose files are not counted.
            if (getDirArray.Length != CommonConstants.ValueOne)
            {
                return null;
            }

            var getPath = getDirArray?.ElementAtOrDefault(CommonConstants.IndexZero);
            if (getPath == null)
            {
                return null;
            }

            return getPath;
        }

        public static string CreateUnZipFolder(string targetFilePath)
        {
            if (string.IsNullOrEmpty(targetFilePath))
            {
                return null;
            }

            var getFileName = Path.GetFileNameWithoutExtension(targetFilePath);

            var unZipFolderPath = Path.Combine(Path.GetDirectoryName(targetFilePath), getFileName);
            // A file already holding the folder name gives null; an existing folder of that name
            // is deleted with its contents, so each extraction starts empty.
            if (File.Exists(unZipFolderPath))
            {
                return null;
            }

            if (Directory.Exists(unZipFolderPath))
            {
                try
                {
                    Directory.Delete(unZipFolderPath, true);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            // The full path of the newly created folder is returned.
            return Directory.CreateDirectory(unZipFolderPath).FullName;
        }
        #endregion Public Methods

        #region Public Virtual Methods

        public virtual bool ObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            bool result = false;
            // A new handler per call; this service listens for its size events, and the handler is
            // given this service's PropertyChanged until RemovePropertyChanged detaches it after
            // the download.
            var downloadHandler = new DownloadHandler(this.cnwhdlWrapper, this.GetApplicationUniqueInfoHandler);
            ((INotifyPropertyChanged)downloadHandler).PropertyChanged += this.DownloadHandler_PropertyChanged;
            ((IDownloadHandler)downloadHandler).SetPropertyChanged(ref this.PropertyChanged);
            // Only DownloadResult.Success counts; any other result returns false.
            if (((IDownloadHandler)downloadHandler).ExecuteDownload(url, path, proxyInfo) == DownloadResult.Success)
            {
                result = true;
            }

            ((IDownloadHandler)downloadHandler).RemovePropertyChanged(ref this.PropertyChanged);

            return result;
        }

        #endregion Public Virtual Methods

        #region Private Methods

        private bool IsTargetDevice(List<string> targetDeviceList)
        {
            // 引数チェック
            if (targetDeviceList == null)
            {
                throw new ArgumentNullException(nameof(targetDeviceList));
            }

            // The last printer in shared storage is the device compared against.
            var getPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();

            // 対象機種チェック
            foreach (var targetDevice in targetDeviceList)
            {
                // IDを変換して比較
                if (targetDevice == FormatDeviceID(getPrinter?.DeviceID) || targetDevice == "all")
                {
                    return true;
                }
            }

            return false;
        }

        private static string FormatDeviceID(string targetDevice)
        {
            return targetDevice?.Replace("/", "_");
        }

        private void Usecase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var usecase = sender as IOnlineProcessUseCase;
            // Only an IsCanceling change raised by an IOnlineProcessUseCase is copied; other
            // senders and properties are ignored.
            if (usecase != null && e.PropertyName == nameof(this.IsCanceling))
            {
                this.IsCanceling = usecase.IsCanceling;
            }
        }

        private void DownloadHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            lock (this.sizeCountSyncObject)
            {
                var handler = sender as DownloadHandler;
                if (handler != null)
                {
                    if (e.PropertyName == nameof(DownloadHandler.NewlyDownloadedSize))
                    {
                        // Each notification adds the handler's current NewlyDownloadedSize to the
                        // running total.
                        this.AlreadyDownloadSize += handler.NewlyDownloadedSize;
                    }

                    if (e.PropertyName == nameof(DownloadHandler.DlTotalFileSize))
                    {
                        // A null total size adds 0 but still increments the count.
                        this.DlTotalFilesSize += handler.DlTotalFileSize.GetValueOrDefault();
                        this.DLSizeDecisionCount++;
                    }
                }
            }
        }
        #endregion Private Methods
    }
}
