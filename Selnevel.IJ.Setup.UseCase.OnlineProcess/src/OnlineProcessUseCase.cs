/*
 * Fetches a latest-information XML, either the common one or one for a printer model, and turns it
 * into a list of per-application download items. Each item then runs in parallel through four
 * stages: application XML download, XML parse, module download and unzip, after which its unzipped
 * folder is recorded in shared storage. The static CommonReuseDLInfo and the per-device
 * ModelReuseDLInfo keep the XML path, item list and parsed info across calls and instances, and
 * each stage writes its new step back through SaveAppProcessReuseInfo, so a later run resumes an
 * item where it stopped. The first download of a latest XML also settles the proxy, asking the OS
 * when none is stored and prompting the user on proxy errors. Progress reaches listeners through
 * change-notifying properties, and CancelProcess sets IsCanceling and cancels the token of a
 * running parallel pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.CoreObjects.DLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Common.Core.ModelBase;

namespace Selnevel.IJ.Setup.UseCase.OnlineProcess
{
    #region クラス：OnlineProcessUseCase
    /// <summary>
    /// No7.ﾓｼﾞｭｰﾙ取得処理 OnlineProcessUseCase
    /// </summary>
    public class OnlineProcessUseCase : UseCaseBase, IOnlineProcessUseCase, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// ﾛｰｶﾙへのモデル毎の直近DLﾓｼﾞｭｰﾙ情報
        /// </summary>
        public static readonly IReuseDLInfo CommonReuseDLInfo = new ReuseDLInfo();
        /// <summary>
        /// ﾛｰｶﾙへのﾌﾟﾘﾝﾀ毎の直近DLﾓｼﾞｭｰﾙ情報
        /// </summary>
        public static readonly Dictionary<string, IReuseDLInfo> ModelReuseDLInfo = new Dictionary<string, IReuseDLInfo>();

        /// <summary>
        /// LatestProcessService
        /// </summary>
        private readonly ILatestProcessService latestProcessService;
        /// <summary>
        /// ApplicationDLProcessService
        /// </summary>
        private readonly IApplicationDLProcessService applicationDLProcessService;
        /// <summary>
        /// ﾌﾟﾛｷｼ
        /// </summary> 
        private IProxyInfo proxyInfo = new ProxyInfo();
        /// <summary>
        /// ﾌﾟﾛｷｼ認証の有無
        /// </summary>
        public UsageInfo IsNeedProxyAuth { get; } = new UsageInfo(nameof(IsNeedProxyAuth));
        /// <summary>
        /// 共通部DLにかかる時間 
        /// </summary>
        public UsageInfo CommonProductsTotalDLTime { get; } = new UsageInfo(nameof(CommonProductsTotalDLTime));
        /// <summary>
        /// 共通部DLにかかるTotal容量 
        /// </summary>
        public UsageInfo CommonProductsTotalDLSize { get; } = new UsageInfo(nameof(CommonProductsTotalDLSize));

        /// <summary>
        /// 初回起動ﾌﾗｸﾞ
        /// </summary>
        private bool isFirstDownload;
        /// <summary>
        /// DLStartTime
        /// </summary>
        private DateTime dlStartTime;
        /// <summary>
        /// Sync object for the total process count
        /// </summary>
        private readonly object countSyncObject = new object();
        /// <summary>
        /// Sync object for the cancel process
        /// </summary>
        private readonly object cancelSyncObject = new object();
        /// <summary>
        /// 処理キャンセル制御用
        /// </summary>
        private CancellationTokenSource cts;
        /// <summary>
        /// 破棄フラグ
        /// </summary>
        private bool isDisposed;
        /// <summary>
        /// キャンセル中フラグ
        /// </summary>
        private bool isCanceling;
        /// <summary>
        /// AlreadyDownloadedSize
        /// </summary>
        private ulong alreadyDownloadedSize;
        /// <summary>
        /// DlTotalFilesSize
        /// </summary>
        private ulong dlTotalFilesSize;
        /// <summary>
        /// totalDLProcessCount
        /// </summary>
        private int totalDLProcessCount;
        /// <summary>
        /// totalProcessCount
        /// </summary>
        private int totalProcessCount;
        /// <summary>
        /// currentProcessCount
        /// </summary>
        private int currentProcessCount;

        /// <summary>
        /// propertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region プロパティ

        /// <summary>
        /// ﾓｼﾞｭｰﾙDLの総処理件数
        /// </summary>
        public int TotalProcessCount
        {
            // CountOfAppDLStep sets this once per run, before the workers start, from the steps
            // the items still have to do; CurrentProcessCount counts up toward it.
            get
            {
                return this.totalProcessCount;
            }
            set
            {
                // The name passed here is the one listeners see in PropertyChanged, so renaming
                // the property without changing the string breaks their updates.
                BindingHelper.SetProperty(ref this.totalProcessCount, value, this.PropertyChanged, this, "TotalProcessCount");
            }
        }

        /// <summary>
        /// ﾓｼﾞｭｰﾙDLの現在処理件数
        /// </summary>
        public int CurrentProcessCount
        {
            // Reset to 0 just before the parallel pass and raised only through CountSync, which
            // serialises increments coming from several worker threads.
            get
            {
                return this.currentProcessCount;
            }
            set
            {
                BindingHelper.SetProperty(ref this.currentProcessCount, value, this.PropertyChanged, this, "CurrentProcessCount");
            }
        }

        /// <summary>
        /// キャンセル中フラグの取得/設定
        /// </summary>
        public bool IsCanceling
        {
            // Read without a lock by both latest-XML methods and before every stage of
            // DownloadAppModule. It is written under cancelSyncObject by CancelProcess and the run
            // setup, and cleared without the lock on the error and cancel paths.
            get
            {
                return isCanceling;
            }
            set
            {
                BindingHelper.SetProperty(ref this.isCanceling, value, this.PropertyChanged, this, "IsCanceling");
            }
        }

        /// <summary>
        /// 既にDL完了したﾌｧｲﾙ容量の取得/設定.
        /// </summary>
        public ulong AlreadyDownloadSize
        {
            // Fed by Service_PropertyChanged whenever the application download service reports its
            // own AlreadyDownloadSize.
            get
            {
                return this.alreadyDownloadedSize;
            }
            set
            {
                BindingHelper.SetProperty(ref this.alreadyDownloadedSize, value, this.PropertyChanged, this, "AlreadyDownloadSize");
            }
        }

        /// <summary>
        /// DLﾌｧｲﾙの総容量の取得/設定.
        /// </summary>
        public ulong DlTotalFilesSize
        {
            // Zeroed at the start of ExecuteLatestDLProcess. It is set again only when the
            // application service's DLSizeDecisionCount equals totalDLProcessCount.
            get
            {
                return dlTotalFilesSize;
            }
            set
            {
                BindingHelper.SetProperty(ref this.dlTotalFilesSize, value, this.PropertyChanged, this, "DlTotalFilesSize");
            }
        }
        #endregion


        /// <summary>
        /// OnlineProcessUseCase
        /// </summary>
        /// <param name="serviceList">ｻｰﾋﾞｽｲﾝﾀﾌｪｰｽﾘｽﾄ</param>
        public OnlineProcessUseCase(IEnumerable<object> serviceList)
            : base(serviceList)
        {
            // ExtractService picks each service out of the list handed to the base constructor,
            // and the result is wrapped by LoggerFactory.CreateAutoLogger before it is stored.
            this.latestProcessService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(ILatestProcessService)) as ILatestProcessService);
            this.applicationDLProcessService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(IApplicationDLProcessService)) as IApplicationDLProcessService);
            // Only the application service is subscribed, so only its size and decision-count
            // notifications reach Service_PropertyChanged; the latest-process service's figures
            // are read directly when statistics are recorded.
            this.applicationDLProcessService.PropertyChanged += new PropertyChangedEventHandler(this.Service_PropertyChanged);
        }

        /// <summary>
        /// ﾊﾝﾄﾞﾗ初期処理
        /// </summary>
        public void Initialize(IXMLCheckHandler xMLCheckHandler, IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler)
        {
            // Both services get the same three handlers and a reference to this instance's
            // PropertyChanged backing field.
            this.latestProcessService.Initialize(xMLCheckHandler, dLSrcDstMakeHandler, getApplicationUniqueInfoHandler, ref this.PropertyChanged);
            this.applicationDLProcessService.Initialize(xMLCheckHandler, dLSrcDstMakeHandler, getApplicationUniqueInfoHandler, ref this.PropertyChanged);
        }

        /// <summary>
        /// ﾓｼﾞｭｰﾙDL処理のｷｬﾝｾﾙ
        /// ※（UI用）離脱禁止処理がTimeOutした場合に発火される
        /// </summary>
        public void CancelProcess()
        {
            // IsCanceling is set before the token is cancelled, so workers stopped by the token
            // also find the flag set. With no run in progress only the flag is set, and the next
            // run returns Error once and clears it.
            lock (this.cancelSyncObject)
            {
                this.IsCanceling = true;
                if (this.cts != null)
                {
                    // A token cancelled during the parallel pass makes Parallel.ForEach throw
                    // OperationCanceledException, which ExecuteLatestDLProcess catches and turns
                    // into Error.
                    this.cts.Cancel();
                }
            }
        }

        /// <summary>
        /// 対象のﾌﾟﾘﾝﾀのﾓｼﾞｭｰﾙ最新情報DL
        /// </summary>
        /// <param name="deviceID">DeviceID</param>
        /// <returns>処理ﾓｼﾞｭｰﾙ結果 - DownloadSetupResult</returns>       
        public DownloadSetupResult ExecuteOnlyModelLatestDLAndParse(string deviceID)
        {
            // Folders are prepared before anything is downloaded. A failure returns Error without
            // touching IsCanceling.
            if (!this.CreateLatestProcessFolders())
            {
                return DownloadSetupResult.Error;
            }

            // DownloadModelLatestXML returns null for an empty device ID, a pending cancel, a
            // failed download, proxy prompt or parse.
            if (this.DownloadModelLatestXML(deviceID) == null)
            {
                // As in ExecuteLatestDLProcess, a cancel is cleared so the next call is not refused.
                if (this.IsCanceling)
                {
                    this.IsCanceling = false;
                }
                return DownloadSetupResult.Error;
            }

            // Completed here means only that the device's latest XML is downloaded, parsed and
            // cached with its item list; no application module is fetched.
            return DownloadSetupResult.Completed;
        }

        /// <summary>
        /// ﾓｼﾞｭｰﾙ最新情報DL
        /// </summary>
        /// <param name="latestType">最新情報種別</param>
        /// <returns>処理ﾓｼﾞｭｰﾙ結果 - DownloadSetupResult</returns>
        public DownloadSetupResult ExecuteOnlyLatestDLAndParse(LatestType latestType)
        {
            if (!this.CreateLatestProcessFolders())
            {
                return DownloadSetupResult.Error;
            }

            // DownloadLatestXML returns null for a pending cancel, a missing printer on a model
            // run, or a failed download, proxy prompt or parse.
            if (this.DownloadLatestXML(latestType) == null)
            {
                // As in ExecuteLatestDLProcess, a cancel is cleared so the next call is not refused.
                if (this.IsCanceling)
                {
                    this.IsCanceling = false;
                }
                return DownloadSetupResult.Error;
            }

            // As with the model variant, only the latest XML and item list are prepared; the
            // per-application stages are not run.
            return DownloadSetupResult.Completed;
        }

        /// <summary>
        /// ﾓｼﾞｭｰﾙDL処理の実行
        /// </summary>
        /// <param name="latestType">最新情報種別</param>
        /// <returns>処理ﾓｼﾞｭｰﾙ結果 - DownloadSetupResult</returns>
        public DownloadSetupResult ExecuteLatestDLProcess(LatestType latestType)
        {
            // Both services have their InitializeFileSizeCount called before this run's first
            // transfer.
            this.latestProcessService.InitializeFileSizeCount();
            this.applicationDLProcessService.InitializeFileSizeCount();
            // Set through the property so listeners see the zero. Service_PropertyChanged fills it
            // again once all download sizes are decided.
            this.DlTotalFilesSize = 0;

            if (!this.CreateLatestProcessFolders())
            {
                return DownloadSetupResult.Error;
            }

            // On success this is either the cached list from an earlier call or a list freshly
            // built from the parsed XML.
            List<IAppDownloadInfo> appDownloadList = this.DownloadLatestXML(latestType);

            if (appDownloadList == null)
            {
                // ﾕｰｻﾞ任意のｷｬﾝｾﾙボタン押下
                if (this.IsCanceling)
                {
                    this.IsCanceling = false;
                }
                return DownloadSetupResult.Error;
            }

            if (latestType == LatestType.Common)
            {
                // Only the common run fetches the send-details file. It runs after
                // DownloadLatestXML so it uses the proxy settled there.
                this.DownloadSendDetails();
            }
            // Must run before the parallel pass so TotalProcessCount and totalDLProcessCount
            // reflect the steps the items still have to do. Items reused from an earlier run add
            // only their remaining stages.
            this.CountOfAppDLStep(appDownloadList);

            // Carries the cancellation token only; parallelism and scheduling are left to the
            // defaults.
            var po = new ParallelOptions();

            // The flag check and token creation share CancelProcess's lock. A cancel arriving
            // around this point is therefore either seen here or cancels the new token, never lost
            // between the two.
            lock (this.cancelSyncObject)
            {
                // ※全ﾌｪｰｽﾞ（①〜⑦）を対象
                // 離脱禁止処理CANCEL時の処理
                if (this.IsCanceling)
                {
                    // ﾕｰｻﾞ任意のｷｬﾝｾﾙボタン押下
                    this.IsCanceling = false;
                    return DownloadSetupResult.Error;
                }

                // A new token source is created for each run, so a cancel from an earlier run does
                // not affect this one.
                this.cts = new CancellationTokenSource();
                po.CancellationToken = this.cts.Token;
                // Cleared so the Dispose call in the finally block disposes this run's token
                // source.
                this.isDisposed = false;
            }
            // The counter restarts for every run, even though TotalProcessCount already counts
            // only the remaining stages.
            this.CurrentProcessCount = 0;

            // Starts as Completed; the parallel body can only lower it to Error, never raise it
            // back.
            DownloadSetupResult resultRet = DownloadSetupResult.Completed;
            try
            {
                // DL処理 - 並列処理
                Parallel.ForEach(appDownloadList, po, n =>
                {
                    // True only when the item ends at FinishModuleUnZip. A cancel check inside
                    // also returns false, so a cancelled required item turns the result into
                    // Error.
                    bool result = this.DownloadAppModule(n, latestType);
                    if (result == false)
                    {
                        // A failed optional package does not change the overall result; only a
                        // required package turns it into Error.
                        if (n.IsRequiredApp)
                        {
                            resultRet = DownloadSetupResult.Error;
                        }
                    }
                });
            }
            catch (OperationCanceledException)
            {
                // ﾕｰｻﾞ任意のｷｬﾝｾﾙボタン押下
                this.IsCanceling = false;
                resultRet = DownloadSetupResult.Error;
            }
            finally
            {
                // Runs on success, failure and cancel alike, releasing this run's token source.
                this.Dispose();
            }

            // isFirstDownload is true only when DownloadLatestXML had to download the XML itself
            // in this call. Statistics are taken only then, and only for a common run.
            if (this.isFirstDownload && latestType == LatestType.Common)
            {
                // 全てのｱﾌﾟﾘｺﾞｰﾙ一式がDL済（解凍待ち以降）の場合
                bool hit = appDownloadList.All(n => n.AppDLProcessStep >= AppDLProcessStep.FinishModuleDL);
                // DL完了した場合
                if (hit)
                {
                    // 情報採取用に記憶
                    CommonProductsTotalDLTime.UpdateByValue((int)(DateTime.Now.Subtract(this.dlStartTime).TotalMilliseconds));
                    // The time counts from the dlStartTime taken in DownloadLatestXML, so it
                    // includes the latest XML download and proxy steps. The size adds the
                    // downloaded bytes of both services.
                    ulong alreadyDLDataSize =
                        this.latestProcessService.AlreadyDownloadSize + this.applicationDLProcessService.AlreadyDownloadSize;
                    CommonProductsTotalDLSize.UpdateByValue(alreadyDLDataSize);
                }
            }

            // Error if any required item failed or the pass was cancelled, otherwise Completed,
            // including when only optional items failed.
            return resultRet;
        }

        #region IDisposable Members

        /// <summary>
        /// ﾘｿｰｽを解放
        /// </summary>
        public void Dispose()
        {
            // Called at the end of every ExecuteLatestDLProcess run as well as by owners of the
            // object.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// ﾘｿｰｽを解放
        /// </summary>
        /// <param name="disposing">ﾌﾗｸﾞ</param>        
        protected virtual void Dispose(bool disposing)
        {
            // isDisposed is set here and cleared when ExecuteLatestDLProcess creates a new token
            // source, so each token source is disposed once; repeated calls in between do nothing.
            if (!this.isDisposed)
            {
                this.cts.Dispose();
                this.isDisposed = true;
            }
        }
        #endregion

        /// <summary>
        /// ﾌｫﾙﾀﾞ作成
        /// </summary>
        /// <returns>true：成功／false：失敗</returns>
        private bool CreateLatestProcessFolders()
        {
            // The four folders are created in this order and the method stops at the first
            // failure, leaving later folders uncreated.
            if (!this.latestProcessService.CreateLatestDLFolder())
            {
                return false;
            }
            if (!this.latestProcessService.CreateSendDetailsDLFolder())
            {
                return false;
            }
            if (!this.applicationDLProcessService.CreateAppXMLDLFolder())
            {
                return false;
            }
            if (!this.applicationDLProcessService.CreateAppModuleDLFolder())
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// 最新情報XMLからｱﾌﾟﾘｺﾞｰﾙ一式ﾘｽﾄまで
        /// </summary>
        /// <param name="latestType">最新情報種別</param>
        /// <returns>true:ｱﾌﾟﾘｺﾞｰﾙﾘｽﾄ取得成功  false:ｱﾌﾟﾘｺﾞｰﾙﾘｽﾄ取得失敗</returns>
        private List<IAppDownloadInfo> DownloadLatestXML(LatestType latestType)
        {
            // キャンセルボタン押下
            if (this.IsCanceling)
            {
                // A pending cancel stops the method before any state changes, including
                // isFirstDownload.
                return null;
            }
            // 初回ﾌﾗｸﾞの初期化
            this.isFirstDownload = false;
            // 最終ﾌﾙﾊﾟｽ情報
            string latestFullPath = null;
            // ｱﾌﾟﾘ一式のﾘｽﾄ情報
            var appDownloadList = new List<IAppDownloadInfo>();
            // 直近の最新情報情報
            ILatestXMLInfo latestXMLInfo = null;
            
            // Common runs read the process-wide cache. Model runs read the entry for the last
            // printer in shared storage, creating an empty entry the first time that device is
            // seen.
            if (latestType == LatestType.Common)
            {
                // 共通部記憶情報から再利用情報を取得
                latestFullPath = CommonReuseDLInfo.LatestFullPath;
                // The cached list replaces the empty list made above and may itself be null, which
                // forces the parse step further down.
                appDownloadList = CommonReuseDLInfo.AppDownloadList;
                latestXMLInfo = CommonReuseDLInfo.LatestXMLInfo;
            }
            else
            {
                // 部分部記憶情報から再利用情報を取得(常に、現在選択されているプリンタのみ対象)
                var target = Selnevel.IJ.Common.Core.Storage.StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
                // A model run needs a stored printer to pick its cache entry; without one it gives
                // up.
                if (target == null)
                {
                    return null;
                }
                
                if (ModelReuseDLInfo.ContainsKey(target.DeviceID))
                {
                    latestFullPath = ModelReuseDLInfo[target.DeviceID].LatestFullPath;
                    appDownloadList = ModelReuseDLInfo[target.DeviceID].AppDownloadList;
                    latestXMLInfo = ModelReuseDLInfo[target.DeviceID].LatestXMLInfo;
                }
                else
                {
                    // With no cached entry the local latestFullPath keeps its initial null, so the
                    // XML is downloaded below.
                    ModelReuseDLInfo.Add(target.DeviceID, new ReuseDLInfo()); 
                }
            }

            // A non-null latestFullPath means the XML for this key was already downloaded by an
            // earlier call, so download, proxy handling and the start time are all skipped.
            string latestSrc;
            // 記憶に最初から格納されている場合は処理をスキップする
            if (latestFullPath == null)
            {
                // 初回ﾓｼﾞｭｰﾙDL
                this.isFirstDownload = true;
                // ﾓｼﾞｭｰﾙDL情報の取得/編集
                // ﾓｼﾞｭｰﾙDL起動優先ﾌｪｰｽﾞ着手
                this.dlStartTime = DateTime.Now;
                // ﾄﾞﾒｲﾝ配下最新情報XML格納ﾌｧｲﾙ情報ﾘｽﾄ取得
                if (!this.latestProcessService.GetSrcDstForLatestXML(latestType, out latestSrc, out latestFullPath))
                {
                    // The source and destination could not be resolved, so there is nothing to
                    // download.
                    return null;
                }
                // ﾌﾟﾛｷｼ情報が記憶されていない場合
                if (StorageFactory.GetSharedInstance<IProxyInfo>().ListAllAsReadOnly().FirstOrDefault() == null)
                {
                    // OSｰｶﾞﾗＩＥから習得
                    // プロキシ要求 その１
                    // OSのデフォルトブラウザで設定されている後でプロキシ情報を確認
                    this.latestProcessService.GetProxyInfoFromOS(ref proxyInfo);
                }
                // 最新情報の取得を行う（1回目）
                DownloadResult result = this.latestProcessService.ExecuteObtainFile(latestSrc, latestFullPath, this.proxyInfo);
                // Records whether the proxy prompt path was taken. It is passed by reference to
                // GetProxyInfoFromUI and decides below whether the settings are written back to
                // the OS.
                bool isShowedUI = false;
                // 初期WEB要求でﾚｽﾎﾟﾝｽｺｰﾄﾞ407の場合
                if (result == DownloadResult.ProxyError)
                {
                    // Set before the prompt loop, so even a first-try success in the loop writes
                    // the proxy to the OS.
                    isShowedUI = true;
                    // 要プロキシ認証の場合は集計に記録する
                    this.IsNeedProxyAuth.UpdateByValue(true);
                    // ３回チャレンジするようにしている
                    // 上記でProxy情報が取れているので最大２回転
                    for (int tryCount = 0; tryCount < 3; tryCount++)
                    {
                        // 社内ネットワークの場合、プロキシ情報が取れないことがあるので、
                        // プロキシ要求 その２
                        // プロキシ情報が取得できなかった場合は、ユーザーに入力を依頼するUIを開く
                        if (this.latestProcessService.GetProxyInfoFromUI(ref proxyInfo, ref isShowedUI))
                        {
                            // Each accepted prompt gets one retry. For example, three prompts that
                            // each end in ProxyError exhaust the loop with result still
                            // ProxyError, so the success check below returns null.
                            result = this.latestProcessService.ExecuteObtainFile(latestSrc, latestFullPath, this.proxyInfo);
                            // ユーザー入力値で再チャレンジして407が返却されたらループで処理する
                            if (result == DownloadResult.ProxyError)
                            {
                                // The next pass prompts again with the current proxyInfo, which
                                // the prompt receives by reference.
                                continue;
                            }
                            else
                            {
                                // 子プロセス時は自動でプロキシ情報を認識する為OSには入力値を格納しない
                                break;
                            }
                        }
                        else
                        {
                            // PROXYがUI入力でできない場合はNGにする。
                            return null;
                        }
                    }
                }
                // 処理成功の場合
                if (result == DownloadResult.Success)
                {
                    // プロキシ情報を設定する
                    StorageFactory.GetSharedInstance<IProxyInfo>().Add(this.proxyInfo);

                    // ユーザー任意で処理した場合
                    if (isShowedUI)
                    {
                        // プロキシサーバ設定処理
                        this.latestProcessService.SetProxyInfoToOS(this.proxyInfo);
                    }
                    // The proxy used for this success has just been added to shared storage, which
                    // makes later first downloads skip the OS lookup. Only the path is cached
                    // here; the list and parsed info are cached after parsing.
                    if (latestType == LatestType.Common)
                    {
                        // 常に保存しておいて、ﾌｪｰｽﾞ2以降の最新情報DLで参照するように使用する
                        CommonReuseDLInfo.LatestFullPath = latestFullPath;
                    }
                    else
                    {
                        // 常に保存しておいて、ﾌｪｰｽﾞ2以降の最新情報DLで参照するように使用する
                        var target = Selnevel.IJ.Common.Core.Storage.StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
                        // The printer is looked up again instead of reusing the earlier target, so
                        // the path lands in the entry of whichever printer is last in storage now.
                        ModelReuseDLInfo[target.DeviceID].LatestFullPath = latestFullPath;
                    }
                }
                else
                {
                    // 最新情報XMLのDLに失敗した場合は中止
                    return null;
                }
            }
            // A cancel raised during the download or the proxy prompt stops the method before
            // parsing.
            if (this.IsCanceling)
            {
                return null;
            }
            LatestXMLInfo info = null;
            // Parsing is redone when either cached piece is missing. When both are present the
            // cached list is returned as it is, keeping the steps earlier runs reached.
            if (appDownloadList == null || latestXMLInfo == null)
            {
                if (!this.latestProcessService.LatestXMLParse(latestFullPath, out info))
                {
                    // The downloaded file could not be parsed. Its path stays cached, so the next
                    // call parses it again without downloading.
                    return null;
                }
                // ｱﾌﾟﾘｺﾞｰﾙ一式ﾘｽﾄを作成
                // ダウンロード順の最新化は別クラスで行う
                var resultList = this.latestProcessService.CreateAppDownloadInfo(info);
                // A null list aborts. On success the list and its info are cached together, so the
                // check above finds both next time.
                if (resultList != null)
                {
                    appDownloadList = resultList;
                    latestXMLInfo = info;
                    if (latestType == LatestType.Common)
                    {
                        // 常に保存しておいて、ﾌｪｰｽﾞ2以降の最新情報DLで参照するように使用する
                        CommonReuseDLInfo.AppDownloadList = appDownloadList;
                        CommonReuseDLInfo.LatestXMLInfo = info;
                    }else
                    {
                        // 常に保存しておいて、ﾌｪｰｽﾞ2以降の最新情報DLで参照するように使用する
                        var target = Selnevel.IJ.Common.Core.Storage.StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
                        ModelReuseDLInfo[target.DeviceID].AppDownloadList = appDownloadList;
                        ModelReuseDLInfo[target.DeviceID].LatestXMLInfo = info;
                    }
                }
                else
                {
                    // Parsing succeeded but no item list could be built, so nothing is cached for
                    // the list.
                    return null;
                }
            }
            // 常に更新しておいて、UIでも参照するように
            if (latestType == LatestType.Model)
            {
                // Only model runs publish the parsed info for the UI; common runs keep it in
                // CommonReuseDLInfo alone.
                Selnevel.IJ.Common.Core.Storage.StorageFactory.GetSharedInstance<ILatestXMLInfo>().Add(latestXMLInfo);
            }

            // This is the list DownloadAppModule updates through its stage methods.
            return appDownloadList;
        }


        /// <summary>
        /// 特定ﾌﾟﾘﾝﾀの場合
        /// 
        /// 最新情報XMLからｱﾌﾟﾘｺﾞｰﾙ一式ﾘｽﾄまで
        /// </summary>    
        /// <param name="deviceID">ｴﾘｱ:ﾃﾞﾊﾞｲｽID</param>
        private List<IAppDownloadInfo> DownloadModelLatestXML(string deviceID)
        {
            // Follows the same flow as DownloadLatestXML, but it is keyed by the given device ID
            // instead of the last stored printer. It always uses ModelReuseDLInfo and always
            // publishes the parsed info.
            if (string.IsNullOrEmpty(deviceID))
            {
                return null;
            }

            // キャンセルボタン押下
            if (this.IsCanceling)
            {
                return null;
            }

            // 初回ﾌﾗｸﾞの初期化
            this.isFirstDownload = false;
            // 最終ﾌﾙﾊﾟｽ情報
            string latestFullPath = null;
            // ｱﾌﾟﾘ一式のﾘｽﾄ情報
            var appDownloadList = new List<IAppDownloadInfo>();
            // 直近の最新情報情報
            ILatestXMLInfo latestXMLInfo = null;

            // An entry made here is the one SaveAppProcessReuseInfo and model runs use only when
            // this device is also the last printer in storage.
            if (ModelReuseDLInfo.ContainsKey(deviceID))
            {
                latestFullPath = ModelReuseDLInfo[deviceID].LatestFullPath;
                appDownloadList = ModelReuseDLInfo[deviceID].AppDownloadList;
                latestXMLInfo = ModelReuseDLInfo[deviceID].LatestXMLInfo;
            }
            else
            {
                ModelReuseDLInfo.Add(deviceID, new ReuseDLInfo());
            }

            // 記憶に最初から格納されている場合は処理をスキップする
            string latestSrc;

            // An earlier successful call for this device skips the download and proxy steps
            // entirely.
            if (latestFullPath == null)
            {
                // 初回ﾓｼﾞｭｰﾙDL
                this.isFirstDownload = true;
                // ﾓｼﾞｭｰﾙDL情報の取得/編集
                // ﾓｼﾞｭｰﾙDL起動優先ﾌｪｰｽﾞ着手
                this.dlStartTime = DateTime.Now;
                // ﾄﾞﾒｲﾝ配下最新情報XML格納ﾌｧｲﾙ情報ﾘｽﾄ取得
                if (!this.latestProcessService.GetSrcDstForLatestXML(out latestSrc, out latestFullPath, deviceID))
                {
                    // This overload resolves the source and destination from the device ID rather
                    // than from a LatestType.
                    return null;
                }
                // ﾌﾟﾛｷｼ情報が記憶されていない場合
                if (StorageFactory.GetSharedInstance<IProxyInfo>().ListAllAsReadOnly().FirstOrDefault() == null)
                {
                    // OSｰｶﾞﾗＩＥから習得
                    // プロキシ要求 その１
                    // OSのデフォルトブラウザで設定されている後でプロキシ情報を確認
                    this.latestProcessService.GetProxyInfoFromOS(ref proxyInfo);
                }
                // 最新情報の取得を行う（1回目）
                DownloadResult result = this.latestProcessService.ExecuteObtainFile(latestSrc, latestFullPath, this.proxyInfo);
                // Tracks the proxy prompt path exactly as in DownloadLatestXML.
                bool isShowedUI = false;
                // 初期WEB要求でﾚｽﾎﾟﾝｽｺｰﾄﾞ407の場合
                if (result == DownloadResult.ProxyError)
                {
                    isShowedUI = true;
                    // 要プロキシ認証の場合は集計に記録する
                    this.IsNeedProxyAuth.UpdateByValue(true);
                    // ３回チャレンジするようにしている
                    // 上記でProxy情報が取れているので最大２回転
                    for (int tryCount = 0; tryCount < 3; tryCount++)
                    {
                        // 社内ネットワークの場合、プロキシ情報が取れないことがあるので、
                        // プロキシ要求 その２
                        // プロキシ情報が取得できなかった場合は、ユーザーに入力を依頼するUIを開く
                        if (this.latestProcessService.GetProxyInfoFromUI(ref proxyInfo, ref isShowedUI))
                        {
                            // Each accepted prompt gets one retry, and three ProxyErrors in a row
                            // fall through to the null return below.
                            result = this.latestProcessService.ExecuteObtainFile(latestSrc, latestFullPath, this.proxyInfo);
                            // ユーザー入力値で再チャレンジして407が返却されたらループで処理する
                            if (result == DownloadResult.ProxyError)
                            {
                                continue;
                            }
                            else
                            {
                                // 子プロセス時は自動でプロキシ情報を認識する為OSには入力値を格納しない
                                break;
                            }
                        }
                        else
                        {
                            // PROXYがUI入力でできない場合はNGにする。
                            return null;
                        }
                    }
                }
                // 処理成功の場合
                if (result == DownloadResult.Success)
                {
                    // プロキシ情報を設定する
                    StorageFactory.GetSharedInstance<IProxyInfo>().Add(this.proxyInfo);

                    // ユーザー任意で処理した場合
                    if (isShowedUI)
                    {
                        // プロキシサーバ設定処理
                        this.latestProcessService.SetProxyInfoToOS(this.proxyInfo);
                    }

                    // 常に保存しておいて、ﾌｪｰｽﾞ2以降の最新情報DLで参照するように使用する
                    // リトライ処理を考慮してここで定義する                  
                    // Model用は、このUseCaseでCommonReuseDLInfoの代わりは出来ない

                    ModelReuseDLInfo[deviceID].LatestFullPath = latestFullPath;
                }
                else
                {
                    // 最新情報XMLのDLに失敗した場合は中止
                    return null;
                }
            }
            // A cancel raised during the download or prompt stops the method before parsing.
            if (this.IsCanceling)
            {
                return null;
            }
            LatestXMLInfo info = null;
            // Parsing runs again when either cached piece is missing. The XML path itself is
            // reused from the cache.
            if (appDownloadList == null || latestXMLInfo == null)
            {
                // 解析してオブジェクトを作る
                if (!this.latestProcessService.LatestXMLParse(latestFullPath, out info))
                {
                    return null;
                }
                var resultList = this.latestProcessService.CreateAppDownloadInfo(info);
                if (resultList != null)
                {
                    appDownloadList = resultList;
                    latestXMLInfo = info;                   
                    // The list and info are cached under the caller's device ID, not under the
                    // last stored printer.
                    ModelReuseDLInfo[deviceID].AppDownloadList = appDownloadList;
                    ModelReuseDLInfo[deviceID].LatestXMLInfo = info;
                }
                else
                {
                    return null;
                }
            }

            // 常に更新しておいてUIでも参照する
            Selnevel.IJ.Common.Core.Storage.StorageFactory.GetSharedInstance<ILatestXMLInfo>().Add(latestXMLInfo);

            // The parsed info is published to shared storage on every successful call, whether it
            // came from the cache or from a fresh parse.
            return appDownloadList;
        }

        /// <summary>
        /// CountOfAppDLStep
        /// </summary>
        /// <param name="appDownloadList">appDownloadList</param>
        private void CountOfAppDLStep(List<IAppDownloadInfo> appDownloadList)
        {
            // Totals are built locally and assigned once at the end, so listeners see a single
            // change of TotalProcessCount.
            int total = 0;
            int totalDL = 0;
            // The weights match the CountSync calls in DownloadAppModule. An item at Empty ticks
            // three times (after the app XML step, the module download step and the unzip step;
            // the XML parse is not counted) and needs two downloads. For example, one item at
            // Empty and one at FinishModuleDL give total 4 and totalDL 2.
            foreach (IAppDownloadInfo n in appDownloadList)
            {
                switch (n.AppDLProcessStep)
                {
                    case AppDLProcessStep.Empty:
                        total += 3;
                        totalDL += 2;
                        break;
                    case AppDLProcessStep.FinishXMLDL:
                    case AppDLProcessStep.FinishXMLParse:
                        //DLも解凍もしていない
                        total += 2;
                        totalDL++;
                        break;
                    case AppDLProcessStep.FinishModuleDL:
                        // DLしていない、+1はUnZip分
                        total++;
                        break;
                    case AppDLProcessStep.FinishModuleUnZip:
                        // もうやることは無い
                        break;
                }
            }
            // The field is zeroed first, so the property setter compares against 0 rather than
            // against the previous run's total.
            this.totalProcessCount = 0;
            this.TotalProcessCount = total;
            // Service_PropertyChanged waits for this many size decisions before publishing
            // DlTotalFilesSize.
            this.totalDLProcessCount = totalDL;
        }
        /// <summary>
        /// 送信通信情報ﾌｨｰﾄﾞﾊﾞｯｸ情報
        /// </summary>
        /// <returns>処理結果</returns>
        private bool DownloadSendDetails()
        {
            string latestSrc;
            string latestFullPath;

            // The result is ignored by ExecuteLatestDLProcess, so a failure here never stops the
            // module downloads.
            if (!this.latestProcessService.GetSrcDstForSendDetailsXML(out latestSrc, out latestFullPath))
            {
                return false;
            }

            // 送信通信情報ﾌｨｰﾄﾞﾊﾞｯｸのDL処理
            DownloadResult result = this.latestProcessService.ExecuteObtainFile(latestSrc, latestFullPath, this.proxyInfo);
            if (result == DownloadResult.Success)
            {
                // XMLを解析する
                SendDetailsXMLInfo info;
                // A failed download or parse leaves the previously stored send-details info in
                // place.
                if (this.latestProcessService.SendDetailsXMLParse(latestFullPath, out info))
                {
                    // The old entries are removed before the add, so storage holds only the latest
                    // parse.
                    StorageFactory.GetSharedInstance<ISendDetailsXMLInfo>().RemoveAll();
                    StorageFactory.GetSharedInstance<ISendDetailsXMLInfo>().Add(info);
                }
            }

            // DL処理 NGの場合も処理継続
            return true;
        }

        /// <summary>
        ///ｱﾌﾟﾘｺﾞｰﾙ一式毎の処理
        /// </summary>
        /// <param name="appDownloadInfo">ｱﾌﾟﾘｺﾞｰﾙ一式毎の情報</param>
        /// <param name="latestType">最新情報種別</param>
        /// <returns>処理ﾓｼﾞｭｰﾙ結果:true(正常異常に寄らずにDL処理を実行した場合) / false(なし)　</returns>
        private bool DownloadAppModule(IAppDownloadInfo appDownloadInfo, LatestType latestType)
        {
            // 処理ﾓｼﾞｭｰﾙ結果
            bool ret = false;

            // キャンセルボタン押下
            if (this.IsCanceling)
            {
                // The cancel check comes first, so a cancelled item ticks no progress and returns
                // false without being recorded.
                return false;
            }

            // The stage checks rely on the order Empty < FinishXMLDL < FinishXMLParse <
            // FinishModuleDL < FinishModuleUnZip. An item reused from an earlier run resumes at
            // its stored step. A failed step leaves the step unchanged, so every later stage does
            // nothing for that item.
            if (appDownloadInfo.AppDLProcessStep < AppDLProcessStep.FinishXMLDL)
            {
                // The download runs only at exactly Empty. The CountSync below still ticks whether
                // or not the download ran or succeeded.
                if (appDownloadInfo.AppDLProcessStep == AppDLProcessStep.Empty)
                {
                    this.ExecuteAPPXMLDownload(ref appDownloadInfo, latestType);
                }

                // Ticking regardless of the outcome keeps CurrentProcessCount in step with the
                // weights CountOfAppDLStep assigned to this item.
                this.CountSync();
            }

            // キャンセルボタン押下
            if (this.IsCanceling)
            {
                return false;
            }

            // 自己解凍圧縮XMLの解析は進捗Countに反映しない
            if (appDownloadInfo.AppDLProcessStep < AppDLProcessStep.FinishXMLParse)
            {
                if (appDownloadInfo.AppDLProcessStep == AppDLProcessStep.FinishXMLDL)
                {
                    // A failed parse leaves the item at FinishXMLDL. The download stage below then
                    // does nothing for it but still ticks.
                    this.ExecuteAPPXMLParse(ref appDownloadInfo, latestType);
                }
            }

            // キャンセルボタン押下
            if (this.IsCanceling)
            {
                return false;
            }

            if (appDownloadInfo.AppDLProcessStep < AppDLProcessStep.FinishModuleDL)
            {
                if (appDownloadInfo.AppDLProcessStep == AppDLProcessStep.FinishXMLParse)
                {
                    // Runs only after a successful parse in this run or an earlier one, when the
                    // module URL is known.
                    this.ExecuteAPPModuleDownload(ref appDownloadInfo, latestType);
                }
                // Counted for every item that started below FinishModuleDL. With the unzip tick
                // and the XML download tick, an item starting at Empty gives three in total.
                this.CountSync();
            }

            // キャンセルボタン押下
            if (this.IsCanceling)
            {
                return false;
            }

            if (appDownloadInfo.AppDLProcessStep < AppDLProcessStep.FinishModuleUnZip)
            {
                if (appDownloadInfo.AppDLProcessStep == AppDLProcessStep.FinishModuleDL)
                {
                    // Unzips the archive whose path the download stage stored, or the one kept
                    // from an earlier run.
                    this.ExecuteAPPModuleUnZip(ref appDownloadInfo, latestType);
                }
                // The last progress tick for this item. No stage after it is counted.
                this.CountSync();
            }

            // ｱﾌﾟﾘｺﾞｰﾙﾓｼﾞｭｰﾙ解凍済の場合
            if (appDownloadInfo.AppDLProcessStep == AppDLProcessStep.FinishModuleUnZip)
            {
                // 置き換え予定のパスとVerを保管
                // 自己解凍圧縮の実行ファイルのフルパス名 = →解凍済ﾌｫﾙﾀﾞのﾌﾙﾊﾟｽを格納する
                Selnevel.IJ.Common.Core.Storage.StorageFactory.GetSharedInstance<IAppDLFilePathInfo>().Add(new AppDLFilePathInfo(
                       appDownloadInfo.AppID,
                       appDownloadInfo.AppModuleUnZipFullPath,
                       appDownloadInfo.AppVer));

                // Reached both for items unzipped in this run and for items already unzipped
                // earlier, so each run records such items again above.
                ret = true;
            }

            return ret;
        }

        #region ﾌｪｰｽﾞ毎の処理メソッド

        /// <summary>
        /// ｱﾌﾟﾘｺﾞｰﾙﾓｼﾞｭｰﾙの自己解凍圧縮ﾓｼﾞｭｰﾙXML取得処理
        /// フルパス名格納先はmodelLatestXML 付帯情報もある
        /// </summary>
        /// <param name="appDownloadInfo">ｱﾌﾟﾘｺﾞｰﾙ一式毎の情報</param>
        /// <param name="latestType">最新情報種別</param>
        /// <returns>true:成功  false:失敗</returns>
        private bool ExecuteAPPXMLDownload(ref IAppDownloadInfo appDownloadInfo, LatestType latestType)
        {
            string srcFullPath;
            string dstFullPath;

            // The service resolves paths from the item and run type. DownloadAppModule ignores
            // this method's return value and judges the outcome by the item's step.
            if (!this.applicationDLProcessService.GetSrcDstForAppXML(appDownloadInfo, latestType, out srcFullPath, out dstFullPath))
            {
                return false;
            }
            // 自己解凍圧縮ﾓｼﾞｭｰﾙXMLの取得処理
            if (this.applicationDLProcessService.ExecuteObtainFile(srcFullPath, dstFullPath, proxyInfo))
            {
                // The item is updated through its reference, and the same step and path are then
                // written into the cached entry with this AppID.
                appDownloadInfo.AppXMLFullPath = dstFullPath;
                appDownloadInfo.AppDLProcessStep = AppDLProcessStep.FinishXMLDL;

                SaveAppProcessReuseInfo(latestType, appDownloadInfo.AppID, AppDLProcessStep.FinishXMLDL, dstFullPath);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ｱﾌﾟﾘｺﾞｰﾙﾓｼﾞｭｰﾙの自己解凍圧縮ﾓｼﾞｭｰﾙXML解析処理
        /// フルパス名格納先はmodelLatestXML 付帯情報もある
        /// </summary>
        /// <param name="appDownloadInfo">ｱﾌﾟﾘｺﾞｰﾙ一式毎の情報</param>
        /// <param name="latestType">最新情報種別</param>
        /// <returns>true:成功  false:失敗</returns>
        private bool ExecuteAPPXMLParse(ref IAppDownloadInfo appDownloadInfo, LatestType latestType)
        {
            // XMLを解析する
            ApplicationXMLInfo info;
            // Parses the XML whose path the download stage stored. A failure leaves the step at
            // FinishXMLDL.
            if (!this.applicationDLProcessService.ApplicationXMLParse(appDownloadInfo.AppXMLFullPath, out info))
            {
                return false;
            }
            // ｱﾌﾟﾘｺﾞｰﾙﾓｼﾞｭｰﾙのDL情報を取得
            string appModuleURL;
            string appVer;
            // 他プリンタ展開も行われるので、
            if (this.applicationDLProcessService.GetAppModuleDLInfo(info, out appModuleURL, out appVer))
            {
                // The version is kept on the item for the unzip record, but only the module URL is
                // written into the cached entry.
                appDownloadInfo.AppVer = appVer;
                appDownloadInfo.AppModuleURL = appModuleURL;
                appDownloadInfo.AppDLProcessStep = AppDLProcessStep.FinishXMLParse;

                SaveAppProcessReuseInfo(latestType, appDownloadInfo.AppID, AppDLProcessStep.FinishXMLParse, appModuleURL);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ｱﾌﾟﾘｺﾞｰﾙﾓｼﾞｭｰﾙのDL処理
        /// </summary>
        /// <param name="appDownloadInfo">ｱﾌﾟﾘｺﾞｰﾙ一式毎の情報</param>
        /// <param name="latestType">最新情報種別</param>
        /// <returns>true:成功  false:失敗</returns>
        private bool ExecuteAPPModuleDownload(ref IAppDownloadInfo appDownloadInfo, LatestType latestType)
        {
            string srcFullPath;
            string dstFullPath;

            // Uses the module URL set by the parse stage to work out where to download from and
            // where to save.
            if (!this.applicationDLProcessService.GetSrcDstForAppModule(appDownloadInfo, latestType, out srcFullPath, out dstFullPath))
            {
                return false;
            }

            // ｱﾌﾟﾘｺﾞｰﾙﾓｼﾞｭｰﾙのDL処理
            if (this.applicationDLProcessService.ExecuteObtainFile(srcFullPath, dstFullPath, proxyInfo))
            {
                // The archive path set here is what the unzip stage reads.
                appDownloadInfo.AppModuleFullPath = dstFullPath;
                appDownloadInfo.AppDLProcessStep = AppDLProcessStep.FinishModuleDL;

                // A download failure returns before this line, leaving the step at FinishXMLParse
                // so a later run downloads again.
                SaveAppProcessReuseInfo(latestType, appDownloadInfo.AppID, AppDLProcessStep.FinishModuleDL, dstFullPath);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ｱﾌﾟﾘｺﾞｰﾙﾓｼﾞｭｰﾙの解凍処理
        /// </summary>
        /// <param name="appDownloadInfo">ｱﾌﾟﾘｺﾞｰﾙ一式毎の情報</param>
        /// <param name="latestType">最新情報種別</param>
        /// <returns>true:成功  false:失敗</returns>
        private bool ExecuteAPPModuleUnZip(ref IAppDownloadInfo appDownloadInfo, LatestType latestType)
        {
            // ｱﾌﾟﾘｺﾞｰﾙﾓｼﾞｭｰﾙの解凍処理
            string unZipPath = this.applicationDLProcessService.ExecuteApplicationUnZip(appDownloadInfo.AppModuleFullPath);

            // A null path means unzipping failed. The step stays at FinishModuleDL, so a later run
            // retries from the downloaded file.
            if (unZipPath != null)
            {
                // DownloadAppModule publishes this unzip folder, not the archive path, to shared
                // storage.
                appDownloadInfo.AppModuleUnZipFullPath = unZipPath;
                appDownloadInfo.AppDLProcessStep = AppDLProcessStep.FinishModuleUnZip;

                SaveAppProcessReuseInfo(latestType, appDownloadInfo.AppID, AppDLProcessStep.FinishModuleUnZip, unZipPath);
            }
            else
            {
                return false;
            }
            return true;
        }
        #endregion        

        /// <summary>
        /// 処理の進行度
        /// </summary>
        private void CountSync()
        {
            // 排他制御
            lock (this.countSyncObject)
            {
                // The increment reads and writes through the property; the lock keeps concurrent
                // workers from losing increments.
                this.CurrentProcessCount++;
            }
        }

        /// <summary>
        /// 処理の進行度
        /// </summary>
        /// <param name="latestType">最新情報種別</param>
        /// <param name="targetAppID">対象製品の製品Code</param>
        /// <param name="appDLProcessStep">ｱﾌﾟﾘｺﾞｰﾙ一式毎の処理Step</param>
        /// <param name="source">処理に必要な情報</param>
        private static void SaveAppProcessReuseInfo(LatestType latestType, string targetAppID, AppDLProcessStep appDLProcessStep, string source)
        {
            // Both branches replace this empty list. For model runs the entry of the last stored
            // printer is indexed directly, and DownloadLatestXML adds that entry before any stage
            // runs.
            var target = new List<IAppDownloadInfo>();
            if (latestType == LatestType.Common)
            {
                target = CommonReuseDLInfo.AppDownloadList;
            }
            else
            {
                var printer = Selnevel.IJ.Common.Core.Storage.StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
                target = ModelReuseDLInfo[printer.DeviceID].AppDownloadList;
            }
            

            // Only the first entry with a matching AppID is updated; when none matches, nothing
            // changes.
            foreach (var info in target)
            {
                if (targetAppID == info.AppID)
                {
                    // The step is written first and then only the one field that belongs to that
                    // step; the other fields keep their values.
                    info.AppDLProcessStep = appDLProcessStep;
                    switch (appDLProcessStep)
                    {
                        case AppDLProcessStep.FinishXMLDL:
                            info.AppXMLFullPath = source;
                            break;
                        case AppDLProcessStep.FinishXMLParse:
                            info.AppModuleURL = source;
                            break;
                        case AppDLProcessStep.FinishModuleDL:
                            info.AppModuleFullPath = source;
                            break;
                        case AppDLProcessStep.FinishModuleUnZip:
                            info.AppModuleUnZipFullPath = source;
                            break;
                    }
                    // Stops after the first match, so any duplicate AppID entries later in the
                    // list are left untouched.
                    return;
                }
            }
        }

        /// <summary>
        /// ApplicationDLProcessServiceのﾌﾟﾛﾊﾟﾃｨ変更通知を自UseCaseに通す
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void Service_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Senders that are not an application download service are ignored.
            var target = sender as IApplicationDLProcessService;
            if (target != null)
            {
                // Relays the service's downloaded byte count so listeners of this instance follow
                // the transfer.
                if (e.PropertyName == "AlreadyDownloadSize")
                {
                    this.AlreadyDownloadSize = target.AlreadyDownloadSize;
                }
                if (e.PropertyName == "DLSizeDecisionCount")
                {
                    // Publishes the total only when sizes are decided for exactly as many
                    // downloads as CountOfAppDLStep counted. For example, with totalDLProcessCount
                    // 4 the total appears at the fourth decision, and never if only three arrive.
                    if (target.DLSizeDecisionCount == this.totalDLProcessCount)
                    {
                        this.DlTotalFilesSize = target.DlTotalFilesSize;
                    }
                }
            }
        }
    }
    #endregion
}
