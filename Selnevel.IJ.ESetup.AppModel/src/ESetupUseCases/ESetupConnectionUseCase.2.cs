/*
 * Adapts a lower-level connection use case, passed to the constructor as an object and wrapped by
 * LoggerFactory, to the ESetup view layer. Most public methods forward to it and turn its
 * SearchResult, CLSProcessResult, CLSDisconnectResult or bool result into a ViewProcessResult.
 * Printers the inner use case adds to its DetectedAllPrinters reach this class through a change
 * handler. The handler filters them (CLS printers with no connected NIC, ignored printers,
 * IPv6-addressed infrastructure printers, printers other than TargetPrinter) and deduplicates them
 * into this class's own DetectedAllPrinters. The chosen printer is passed on by replacing the
 * contents of the shared IPrinter storage, and the CLS steps read back the NIC and access point
 * stored by the induction checks.
 */
using System;
using System.Net;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Microsoft.Win32;
using Selnevel.IJ.Setup.Core;
using Selnevel.IJ.Common.Core;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IXMLMaster;
using Selnevel.IJ.ESetup.AppModel.Properties;
using ICore_EP = Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.AppModel.ESetupObjects;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.AppModel.ESetupAppModels;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.IDAOs;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.AppModel.ESetupUseCases
{
    /// <summary>
    /// ESetupの接続用ユースケースの実装
    /// </summary>
    public sealed class ESetupConnectionUseCase : AppUseCaseBase, IESetupConnectionUseCase
    {
        #region フィールド

        /// <summary>
        /// 選択されたIF
        /// </summary>
        private ConnectAllIF selectedIF;

        /// <summary>
        /// セットアップの接続用ユースケース
        /// </summary>
        private readonly IConnectionUseCase connectionUseCase = null;

        /// <summary>
        /// 探索したプリンターの保有リスト
        /// </summary>
        private List<IESetupPrinter> AlreadyDetectedPrinterList { get; } = new List<IESetupPrinter>();

        /// <summary>
        /// 未対応のため探索から除外するプリンターのリスト
        /// </summary>
        private static List<IESetupPrinter> IgnoreUnsupportPrinterList { get; } = new List<IESetupPrinter>();

        /// <summary>
        /// プリンター名とシリアル番号の重複防止用、制限付きHashSet
        /// </summary>
        private readonly HashSet<IESetupPrinter> hs_PrinterList = new HashSet<IESetupPrinter>();

        /// <summary>
        /// 対象のプリンター
        /// </summary>
        private IESetupPrinter targetPrinter = null;

        #endregion フィールド

        #region プロパティ

        /// <summary>
        /// 探索した全プリンターの保有リスト
        /// </summary>
        public ObservableCollection<IESetupPrinter> DetectedAllPrinters { get; } = new ObservableCollection<IESetupPrinter>();

        /// <summary>
        /// IP探索情報
        /// </summary>
        public IESetupIPSearchInfo IPSearchInfo { get; } = new ESetupIPSearchInfo();

        /// <summary>
        /// 対象のプリンター
        /// </summary>
        public IESetupPrinter TargetPrinter
        {
            get => targetPrinter;
            set
            {
                targetPrinter = value;
                // Assigning null only clears the field, and the shared IPrinter storage keeps
                // whatever it held. A non-null printer replaces the whole storage content with
                // this single entry, so later steps that read the first or last stored printer see
                // it.
                if (targetPrinter != null)
                {
                    StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                    StorageFactory.GetSharedInstance<IPrinter>().Add(targetPrinter as IPrinter);
                }
            }
        }

        /// <summary>
        /// 接続前AP情報
        /// </summary>
        /// <remarks>
        /// CLS用のAP探索の前処理がスキップされた場合、探索処理をしてしまうのを防ぐため、
        /// nullでない場合はCLS用のAP探索処理をスキップする
        /// </remarks>
        public IESetupAccessPoint ApConnectedBeforeCls { get; set; }

        /// <summary>
        /// CLS用ユーザー選択情報
        /// </summary>
        public IESetupAccessPoint ApSelectedForCls { get; set; }

        /// <summary>
        /// 探索から除外するプリンター
        /// </summary>
        public IReadOnlyList<IESetupPrinter> IgnorePrinters => IgnoreUnsupportPrinterList.Concat(AlreadyDetectedPrinterList).ToList().AsReadOnly();

        /// <summary>
        /// CLS設定で使用したNICを取得または設定する
        /// </summary>
        public INic ExecuteClsNic { get; set; }

        /// <summary>
        /// プリンターから探索されたAP情報の一覧を取得する。
        /// </summary>
        public List<IESetupAccessPoint> ApsDetectedByPrinter
        {
            get
            {
                // Each read builds a new list of new ESetupAccessPoint wrappers around the inner
                // use case's access points. Two reads therefore never return the same objects, and
                // edits to the returned list do not reach the inner list.
                return connectionUseCase.ApsDetectedByPrinter.ConvertAll<IESetupAccessPoint>(ap => new ESetupAccessPoint(ap));
            }
        }

        /// <summary>
        /// WiFi接続済みNic数を取得
        /// </summary>
        public int CountConnectedWifiNic
        {
            get
            {
                // A NIC is counted only when all three flags are true at once. Enabled but
                // disconnected adapters contribute nothing.
                return connectionUseCase.AllNics.Count(n => n.IsEnabled && n.IsConnected && n.IsConnectedWlan);
            }
        }


        /// <summary>
        /// 選択されたIFを取得設定
        /// </summary>
        public ConnectAllIF SelectedIF
        {
            get
            {
                return selectedIF;
            }
            set
            {
                this.selectedIF = value;
            }
        }

        /// <summary>
        /// 最新のワイヤレスNICの状態
        /// </summary>
        public WifiNicState LatestWifiNicState
        {
            get
            {
                // The checks run from the strongest state to the weakest, so one connected Wi-Fi
                // adapter yields On_Connect even if another is disabled. Off_NoAdapter means there
                // is no NIC of type Wlan at all. Off is left for adapters that exist but are
                // neither connected nor enabled.
                if (connectionUseCase.AllNics.Exists(n => (n.NicType == NicType.Wlan) && n.IsConnected))
                {
                    return WifiNicState.On_Connect;
                }
                else if (connectionUseCase.AllNics.Exists(n => (n.NicType == NicType.Wlan) && n.IsEnabled))
                {
                    return WifiNicState.On_Disconnect;
                }
                else if (connectionUseCase.AllNics.Exists(n => (n.NicType == NicType.Wlan)) == false)
                {
                    return WifiNicState.Off_NoAdapter;
                }

                return WifiNicState.Off;
            }
        }

        /// <summary>
        /// 最新の有線NICの状態
        /// </summary>
        public WiredNicState LatestWiredNicState
        {
            get
            {
                // Same ordering as the Wi-Fi state, applied to NICs of type Lan; e.g. one Lan NIC
                // that is present but disabled gives Off, not Off_NoAdapter.
                if (connectionUseCase.AllNics.Exists(n => (n.NicType == NicType.Lan) && n.IsConnected))
                {
                    return WiredNicState.On_Connect;
                }
                else if (connectionUseCase.AllNics.Exists(n => (n.NicType == NicType.Lan) && n.IsEnabled))
                {
                    return WiredNicState.On_Disconnect;
                }
                else if (connectionUseCase.AllNics.Exists(n => (n.NicType == NicType.Lan)) == false)
                {
                    return WiredNicState.Off_NoAdapter;
                }

                return WiredNicState.Off;
            }
        }

        /// <summary>
        /// プリンターから目的の周波数での探索が行われたか否かを取得する
        /// </summary>
        public bool HasDetectedTargetApByPrinter
        {
            get
            {
                // Read straight from the inner use case on every access; nothing is cached in this
                // class.
                return connectionUseCase.HasDetectedTargetApByPrinter;
            }
        }

        /// <summary>
        /// 初期アクセスポイントとプリンターから探索したアクセスポイントの周波数が一致しているか否かを取得する
        /// </summary>
        public bool IsMismatchFrequency
        {
            get
            {
                return connectionUseCase.IsMismatchFrequency;
            }
        }

        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        /// インスタンスの生成
        /// </summary>
        /// <param name="useCase">セットアップの接続用ユースケース</param>
        public ESetupConnectionUseCase(object useCase)
            : base(useCase)
        {
            // If the argument is not an IConnectionUseCase, the field stays null and no event
            // handler is attached.
            this.connectionUseCase = this.UseCase as IConnectionUseCase;
            if (this.connectionUseCase != null)
            {
                // 保持のインスタンスとの結合
                this.connectionUseCase = LoggerFactory.CreateAutoLogger<IConnectionUseCase>(this.connectionUseCase);
                // The handler is attached to the collection exposed by the logging wrapper. Apart
                // from Clear calls, this handler is the only place this class's
                // DetectedAllPrinters gains entries.
                this.connectionUseCase.DetectedAllPrinters.CollectionChanged += this.DetectedAllPrinters_CollectionChanged;
            }
        }

        #endregion コンストラクタ

        #region パブリックメソッド

        /// <summary>
        ///  利用可能なNICを検索し、保持する
        /// </summary>
        public void CheckNicState()
        {
            this.connectionUseCase.CheckNicState();
        }

        /// <summary>
        /// パスワードの形式が適正かどうかを取得する
        /// </summary>
        /// <param name="eSetupAp">アクセスポイント</param>
        /// <param name="apPassword">アクセスポイントの認証用パスワード</param>
        /// <returns></returns>
        public bool CheckPasswordFormat(IESetupAccessPoint eSetupAp, string apPassword)
        {
            // The authentication type is taken from the access point wrapped by eSetupAp; the
            // format check itself is done by the inner use case.
            var auth = (eSetupAp?.GetAccessPoint() as IAccessPoint).Authentication;
            return this.connectionUseCase.CheckPasswordFormat(auth, apPassword);
        }

        /// <summary>
        /// CLS設定のための AP 接続を行い、AP 探索を行う。
        /// </summary>
        /// <returns></returns>
        public ViewProcessResult ConnectAndApSearchByPrinter()
        {
            // Fails without calling the inner use case unless a target printer is set and was
            // detected in CLS mode.
            if (this.TargetPrinter is null || this.TargetPrinter?.IsDetectedAsClsPrinter == false)
            {
                CrossModelHandler.TraceLog("TargetPrinter is null or not ClsMode");
                return ViewProcessResult.CommonFailed;
            }

            var clsPrinter = this.TargetPrinter.ClsPrinter as IClsPrinter;
            // ExecuteClsNic and ApConnectedBeforeCls are passed as stored, so they must first be
            // set, either by an IsInductionToCLS check returning CanExecute or through their
            // setters. A null ApConnectedBeforeCls is passed on as a null access point.
            return ConvertToViewProcessResult(this.connectionUseCase.ConnectAndApSearchByPrinter(this.ExecuteClsNic, this.ApConnectedBeforeCls?.GetAccessPoint() as IAccessPoint, clsPrinter));
        }

        /// <summary>
        /// パスワードチェックにおける AP 接続を行う。
        /// </summary>
        /// <param name="eSetupAp">アクセスポイント</param>
        /// <param name="apPassword">アクセスポイントの認証用パスワード</param>
        /// <returns></returns>
        public ViewProcessResult ConnectApForPasswordCheck(IESetupAccessPoint eSetupAp, string apPassword)
        {
            // Both arguments are validated before any connection attempt. A null access point or
            // an empty password throws instead of returning CommonFailed.
            if (eSetupAp is null)
            {
                throw new ArgumentNullException(nameof(eSetupAp));
            }

            if (string.IsNullOrEmpty(apPassword))
            {
                throw new ArgumentException($"IsNullOrEmpty({nameof(apPassword)})", nameof(apPassword));
            }

            var accessPoint = eSetupAp.GetAccessPoint() as IAccessPoint;

            return ConvertToViewProcessResult(this.connectionUseCase.ConnectApForPasswordCheck(accessPoint, apPassword));
        }

        /// <summary>
        /// 一時 AP から本来接続していた AP へ切断を行う。
        /// </summary>
        /// <returns></returns>
        public ViewProcessResult DisconnectClsAndReconnectAp()
        {
            return ConvertToViewProcessResult(this.connectionUseCase.DisconnectClsAndReconnectAp());
        }

        /// <summary>
        /// AP及びプリンターの探索を行う。
        /// </summary>
        /// <param name="cancelToken">探索キャンセルトークン</param>
        /// <returns></returns>
        public ViewProcessResult SearchAllPrintersAndAps(CancellationTokenSource cancelToken)
        {
            // Found printers are not returned here. Any printer the inner use case adds to its
            // DetectedAllPrinters during the search passes through
            // DetectedAllPrinters_CollectionChanged and its filters.
            return ConvertToViewProcessResult(this.connectionUseCase.SearchAllPrintersAndAps(cancelToken));
        }

        /// <summary>
        /// プリンターを探索する。
        /// </summary>
        /// <param name="cancelToken">探索キャンセルトークン</param>
        /// <returns></returns>
        public ViewProcessResult SearchClsPrintersAndAps(CancellationTokenSource cancelToken)
        {
            return ConvertToViewProcessResult(this.connectionUseCase.SearchClsPrintersAndAps(cancelToken));
        }

        /// <summary>
        /// SSID を指定して周波数探索を行う。
        /// </summary>
        /// <param name="eSetupAp">アクセスポイント</param>
        /// <returns></returns>
        public ViewProcessResult SearchSelectedSsid(IESetupAccessPoint eSetupAp)
        {
            if (eSetupAp is null)
            {
                throw new ArgumentNullException(nameof(eSetupAp));
            }

            // The null check means a missing selection throws rather than returning CommonFailed.
            var accessPoint = eSetupAp.GetAccessPoint() as IAccessPoint;
            return ConvertToViewProcessResult(this.connectionUseCase.SearchSelectedSsid(accessPoint));
        }

        /// <summary>
        /// ターゲットのUSBプリンターを検索する
        /// </summary>
        /// <returns></returns>
        public ViewProcessResult SearchTargetUsbPrinter()
        {
            // ターゲットプリンターがあればそれを利用し、なければUSB探索の結果から取ってくる
            var target = this.TargetPrinter as IPrinter;

            // With a target set, the inner call receives it by ref and may replace it with the
            // printer it actually found, and that replacement is what gets stored.
            if (target != null)
            {
                if (this.connectionUseCase.SearchTargetUsbPrinter(ref target))
                {
                    StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                    StorageFactory.GetSharedInstance<IPrinter>().Add(target);
                    return ViewProcessResult.CommonSuccess;
                }
            }
            else
            {
                // Without a target, a full USB search runs first so that DetectedAllPrinters holds
                // fresh USB candidates.
                if (this.connectionUseCase.SearchUsbPrinters() == SearchResult.Success)
                {
                    // The first USB-connected, supported entry of the filtered DetectedAllPrinters
                    // is used. An entry without a UsbPrinter, or with one that is not an
                    // IUsbPrinter, ends in failure.
                    var targetUsb = this.DetectedAllPrinters.FirstOrDefault(mp => mp.IsUsbConnected && !mp.IsUnsupported)?.UsbPrinter as IUsbPrinter;
                    if (targetUsb != null)
                    {
                        StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                        StorageFactory.GetSharedInstance<IPrinter>().Add(targetUsb);
                        return ViewProcessResult.CommonSuccess;
                    }
                }
            }

            // Reached when the search fails or no usable USB printer is found; the shared storage
            // is then left unchanged.
            return ViewProcessResult.CommonFailed;
        }

        /// <summary>
        /// cls設定後のワイヤレスLANプリンターの検索を行う
        /// </summary>
        /// <returns></returns>
        public ViewProcessResult SearchTargetWifiLanPrinterAfterCLS()
        {
            // Requires TargetPrinter to be set. Its CLS sub-printer is passed by ref so the inner
            // search can swap in the printer found after CLS, and only a successful search
            // replaces the shared storage.
            var clsPrinter = this.TargetPrinter.ClsPrinter as IPrinter;
            var result = this.connectionUseCase.SearchTargetWifiLanPrinterAfterCLS(ref clsPrinter);
            if (result)
            {
                StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>().Add(clsPrinter);
            }

            return ConvertToViewProcessResult(result);
        }

        /// <summary>
        /// 有線LAN接続したプリンタの検索を行う
        /// </summary>
        /// <returns></returns>
        public ViewProcessResult CheckTargetNetworkPrinterConnection()
        {
            // The printer to check is the target's sub-printer for SelectedIF. With no target, or
            // no sub-printer for that interface, the check fails before any search.
            var printer = this.ExtractTargetPrinterForConnectionCheckByIF();

            if (printer == null)
            {
                return ViewProcessResult.CommonFailed;
            }

            // The search uses the IP address held by the selected sub-printer. The out argument
            // then overwrites printer with the one found at that address, and that printer is
            // stored on success.
            var result = this.connectionUseCase.SearchPrinterByIpAddress((printer as IInfraPrinter).IPAddress, out printer);

            if (result)
            {
                StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>().Add(printer);
            }

            return ConvertToViewProcessResult(result);
        }

        /// <summary>
        /// IPアドレスで指定されたプリンターを探索する
        /// </summary>
        /// <param name="iPSearchInfo">検索情報</param>
        /// <returns></returns>
        public ViewProcessResult SearchTargetPrinterByIpAddress(IESetupIPSearchInfo iPSearchInfo)
        {
            // DetectedAllPrinters is emptied before the argument is checked, so a call that throws
            // or fails still leaves it empty. hs_PrinterList is not cleared here.
            this.DetectedAllPrinters.Clear();

            // A search type of None is treated like a null argument and throws
            // ArgumentNullException.
            if (iPSearchInfo == null || iPSearchInfo.IpSearchType == IPSearchType.None)
            {
                throw new ArgumentNullException(nameof(iPSearchInfo));
            }

            IPAddress ipaddr;
            if (iPSearchInfo.IpSearchType != IPSearchType.Hostname)
            {
                if (!IPAddress.TryParse(iPSearchInfo.Address, out ipaddr))
                {
                    return ViewProcessResult.CommonFailed;
                }

                if (ipaddr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && iPSearchInfo.IpSearchType != IPSearchType.IPv4)
                {
                    return ViewProcessResult.CommonFailed;
                }

                if (ipaddr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 && iPSearchInfo.IpSearchType != IPSearchType.IPv6)
                {
                    return ViewProcessResult.CommonFailed;
                }
            }

            bool result;
            IPrinter printer;
            if (iPSearchInfo.IpSearchType == IPSearchType.Hostname)
            {
                // Host names go to the inner use case unparsed, and resolving them is left to it.
                result = this.connectionUseCase.SearchPrinterByHostName(iPSearchInfo.Address, out printer);
            }
            else
            {
                // Parse cannot fail here, because TryParse already accepted the same string above.
                result = this.connectionUseCase.SearchPrinterByIpAddress(IPAddress.Parse(iPSearchInfo.Address), out printer);
            }

            // A printer that answers on an IPv6 address is rejected even when the search itself
            // succeeded.
            if (!result || this.IsIPv6UnSupportPrinter(printer))
            {
                return ViewProcessResult.CommonFailed;
            }

            // When a target is already chosen, the printer found at the address must be the same
            // printer as the target; a different device at that address gives CommonFailed.
            if (this.TargetPrinter is IPrinter && !(this.TargetPrinter as IPrinter).IsSamePrinter(printer))
            {
                return ViewProcessResult.CommonFailed;
            }

            // Only a search that passed every check replaces the shared storage.
            StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
            StorageFactory.GetSharedInstance<IPrinter>().Add(printer);

            return ViewProcessResult.CommonSuccess;
        }

        /// <summary>
        /// USB 探索を行う。
        /// </summary>
        /// <returns></returns>
        public ViewProcessResult SearchUsbPrinters()
        {
            return ConvertToViewProcessResult(this.connectionUseCase.SearchUsbPrinters());
        }

        /// <summary>
        /// APを指定しないプリンター探索を行う。
        /// </summary>
        /// <param name="cancelToken">探索キャンセルトークン</param>
        /// <returns></returns>
        public ViewProcessResult SearchWifiLanPrinters(CancellationTokenSource cancelToken)
        {
            // The Wi-Fi and wired LAN searches differ only in the inner method they call. Both
            // hand the caller's token source through for cancellation.
            return ConvertToViewProcessResult(this.connectionUseCase.SearchWifiLanPrinters(cancelToken));
        }

        /// <summary>
        /// APを指定しないプリンター探索を行う。
        /// </summary>
        /// <param name="cancelToken">探索キャンセルトークン</param>
        /// <returns></returns>
        public ViewProcessResult SearchWiredLanPrinters(CancellationTokenSource cancelToken)
        {
            return ConvertToViewProcessResult(this.connectionUseCase.SearchWiredLanPrinters(cancelToken));
        }

        /// <summary>
        /// 設定情報をプリンターへ送信する。
        /// </summary>
        /// <returns></returns>
        /// <remarks>設定情報転送に失敗した場合でも、cls設定の完了状態にしておく</remarks>
        public ViewProcessResult SendApInfoToPrinter()
        {
            // A null ApSelectedForCls is passed as a null access point.
            CLSProcessResult result = this.connectionUseCase.SendApInfoToPrinter(this.ApSelectedForCls?.GetAccessPoint() as IAccessPoint);
            // Disconnecting and reconnecting happen whatever the send result was, and their own
            // result is discarded. The method's outcome reflects only the send step, where only
            // SendWlanInfoSuccess counts as success.
            this.connectionUseCase.DisconnectClsAndReconnectAp();
            return result == CLSProcessResult.SendWlanInfoSuccess ? ViewProcessResult.CommonSuccess : ViewProcessResult.CommonFailed;
        }

        /// <summary>
        /// WiFiNicの初期接続状態をチェックする。
        /// </summary>
        /// <returns></returns>
        public bool ClsConnectionCheck()
        {
            return this.connectionUseCase.ClsConnectionCheck();
        }

        /// <summary>
        /// 対象のプリンターにClsに成功したか失敗したかをセットする。
        /// </summary>
        /// <param name="isClsSuccess"></param>
        public void SetClsSuccessOrFailureToTarget(bool isClsSuccess)
        {
            // Without a target the flag is dropped and nothing else changes.
            if (this.targetPrinter == null)
            {
                return;
            }

            targetPrinter.IsClsSuccess = isClsSuccess;
        }

        /// <summary>
        /// 選択したデフォルトブラウザを使ってWebページを開く。
        /// </summary>
        /// <param name="viewModelName"></param>
        public void OpenWebViaBrowser(string viewModelName)
        {
            // The page address comes from ESetupWebManualProcessor for the given view model name;
            // opening it is left to the inner use case.
            connectionUseCase.OpenWebManual(ESetupWebManualProcessor.GetManualUrl(viewModelName));
        }

        /// <summary>
        /// 探索から除外するプリンター情報の追加
        /// </summary>
        /// <param name="printer">除外対象とするプリンター情報</param>
        public void SetIgnorePrinters(IESetupPrinter printer)
        {
            // A null printer is ignored.
            if (printer == null)
            {
                return;
            }

            if (printer.IsUnsupported)
            {
                // Unsupported printers go to the static list, which every instance of this class
                // shares and which nothing in this class empties.
                IgnoreUnsupportPrinterList.Add(printer);
                return;
            }

            // Other printers go to the per-instance list. Both lists affect only printers reported
            // later, through IsIgnoreDuplicates in the change handler; entries already in
            // DetectedAllPrinters stay.
            this.AlreadyDetectedPrinterList.Add(printer);
        }

        /// <summary>
        /// 探索対象プリンターのIFサポート情報を設定する。
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult SetIFSupportInfoOfTargetPrinter()
        {
            //UseCase層での対象プリンタ対応可能接続IFリスト。
            this.targetPrinter?.SupportIFPriorityList.Clear();
            // MasterSetupInfo取得処理
            IMSetupInfo mSetupInfo = StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>().ListAllAsReadOnly()?.FirstOrDefault()?.MSetupInfo;
            // Only the first stored latest XML info is read. When it or the target is missing, the
            // list stays cleared and the method returns CommonFailed.
            if (this.targetPrinter != null && mSetupInfo != null)
            {
                // ESetupのViewModel層の対応可能接続IFリスト。
                var higherLocalIF = SupportIF.None;
                var higherNetworkIF = SupportIF.None;
                var higherUsbIF = SupportIF.None;

                // MasterSetupの対象プリンタのIFリストを取得
                foreach (IStepInfo stepInfo in mSetupInfo.StepList)
                {
                    // In this method step 1003 sets WiFi, 1004 sets Wired and 1005 sets USB, and
                    // the ORDER parameter picks the slot the interface takes. A later step with
                    // the same ORDER overwrites an earlier one, so one interface can drop out of
                    // the result.
                    switch (stepInfo.StepNumber)
                    {
                        case "1003":
                            switch (stepInfo.Parameter)
                            {
                                case XMLValueDef.Parameter.NONE:
                                    break;
                                case XMLValueDef.Parameter.ORDER1:
                                    higherLocalIF = SupportIF.WiFi;
                                    break;
                                case XMLValueDef.Parameter.ORDER2:
                                    higherNetworkIF = SupportIF.WiFi;
                                    break;
                                case XMLValueDef.Parameter.ORDER3:
                                    higherUsbIF = SupportIF.WiFi;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "1004":
                            switch (stepInfo.Parameter)
                            {
                                case XMLValueDef.Parameter.NONE:
                                    break;
                                case XMLValueDef.Parameter.ORDER1:
                                    higherLocalIF = SupportIF.Wired;
                                    break;
                                case XMLValueDef.Parameter.ORDER2:
                                    higherNetworkIF = SupportIF.Wired;
                                    break;
                                case XMLValueDef.Parameter.ORDER3:
                                    higherUsbIF = SupportIF.Wired;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "1005":
                            switch (stepInfo.Parameter)
                            {
                                case XMLValueDef.Parameter.NONE:
                                    break;
                                case XMLValueDef.Parameter.ORDER1:
                                    higherLocalIF = SupportIF.USB;
                                    break;
                                case XMLValueDef.Parameter.ORDER2:
                                    higherNetworkIF = SupportIF.USB;
                                    break;
                                case XMLValueDef.Parameter.ORDER3:
                                    higherUsbIF = SupportIF.USB;
                                    break;
                                default:
                                    break;
                            }
                            break;
                    }
                }
                // Slots are appended in ORDER1, ORDER2, ORDER3 order and empty slots are skipped.
                // For example, 1003 at ORDER2, 1004 at ORDER1 and 1005 at NONE give the list
                // Wired, WiFi.
                if (higherLocalIF != SupportIF.None)
                {
                    this.targetPrinter.SupportIFPriorityList.Add(higherLocalIF);
                }
                if (higherNetworkIF != SupportIF.None)
                {
                    this.targetPrinter.SupportIFPriorityList.Add(higherNetworkIF);
                }
                if (higherUsbIF != SupportIF.None)
                {
                    this.targetPrinter.SupportIFPriorityList.Add(higherUsbIF);
                }
            }
            // With a null target the lifted comparison null > 0 is false, so the result is
            // CommonFailed.
            if (this.targetPrinter?.SupportIFPriorityList.Count > 0)
            {
                return ViewProcessResult.CommonSuccess;
            }
            return ViewProcessResult.CommonFailed;
        }

        /// <summary>
        /// 探索対象プリンターのWifi接続IFサポート情報を設定する
        /// </summary>
        public void SetWifiIFSupportInfoOfTargetPrinter()
        {
            // UseCase層での対象プリンタ対応可能接続IFリスト。
            this.targetPrinter?.SupportWifiPriorityList.Clear();
            // Step定義XML情報取得処理
            IMSetupInfo mSetupInfo = StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>().ListAllAsReadOnly()?.FirstOrDefault()?.MSetupInfo;
            // As in the interface method, a missing XML info or target leaves the Wi-Fi list
            // cleared; no result is returned, so callers read SupportWifiPriorityList to see the
            // outcome.
            if (this.targetPrinter != null && mSetupInfo != null)
            {
                // ESetupのViewModel層の対応可能接続IFリスト。
                var higherWifiIF = SupportWifiIF.None;
                var wifiWpsIF = SupportWifiIF.None;
                // MasterSetupの対象プリンタのIFリストを取得
                foreach (IStepInfo stepInfo in mSetupInfo.StepList)
                {
                    switch (stepInfo.StepNumber)
                    {
                        // APモード
                        case "1004":
                            // Any ORDER value on step 1004 marks AP support, so its position does
                            // not matter here. Step 1006 adds WPS only with SUPPORT, and other
                            // steps are ignored.
                            switch (stepInfo.Parameter)
                            {
                                case XMLValueDef.Parameter.ORDER1:
                                case XMLValueDef.Parameter.ORDER2:
                                case XMLValueDef.Parameter.ORDER3:
                                    higherWifiIF = SupportWifiIF.AP;
                                    break;
                                case XMLValueDef.Parameter.NONE:
                                default:
                                    break;
                            }
                            break;
                        case "1006":
                            switch (stepInfo.Parameter)
                            {
                                case XMLValueDef.Parameter.SUPPORT:
                                    wifiWpsIF = SupportWifiIF.WPS;
                                    break;
                                case XMLValueDef.Parameter.NONE:
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }
                // WPS is listed only after AP and only when AP is present. For example, 1004 at
                // ORDER3 plus 1006 SUPPORT gives AP, WPS, while 1006 SUPPORT alone leaves the list
                // empty.
                if (higherWifiIF != SupportWifiIF.None)
                {
                    this.targetPrinter.SupportWifiPriorityList.Add(higherWifiIF);
                    if (wifiWpsIF != SupportWifiIF.None)
                    {
                        this.targetPrinter.SupportWifiPriorityList.Add(wifiWpsIF);
                    }
                }
            }
        }

        /// <summary>
        /// 指定したプリンターを探索する
        /// </summary>
        /// <returns></returns>
        public IESetupPrinter DetectSpecificClsPrinter(CancellationTokenSource cancelToken)
        {
            // Runs the CLS search first and then picks from DetectedAllPrinters as it stands after
            // the search. A failed or cancelled search returns null without looking.
            if (this.connectionUseCase.SearchClsPrintersAndAps(cancelToken) != SearchResult.Success)
            {
                return null;
            }

            // 接続対象を探す
            if (this.TargetPrinter == null)
            {
                // ターゲット未設定の場合は、最初に見つかったCLSモードのプリンターを返す
                return this.DetectedAllPrinters.FirstOrDefault(mp => mp.IsDetectedAsClsPrinter && !mp.IsUnsupported);
            }
            else
            {
                // CLS設定したデバイスと接続クラスが同じプリンタで、CLSモードであること。
                return this.DetectedAllPrinters.FirstOrDefault(
                    mp => (mp.IsDetectedAsClsPrinter && !mp.IsUnsupported) && mp.IsSamePrinter(this.TargetPrinter));
            }
        }

        /// <summary>
        /// 未対応プリンターも含めて指定したプリンターを探索する
        /// </summary>
        /// <returns>未対応プリンターは IsUnsupported が true で返却</returns>
        public IESetupPrinter DetectSpecificClsPrinterWithUnsupport(CancellationTokenSource cancelToken)
        {
            // Supported CLS printers take priority. The search runs only once, inside
            // DetectSpecificClsPrinter.
            var target = this.DetectSpecificClsPrinter(cancelToken);
            if (target != null)
            {
                return target;
            }

            // Only when no supported match exists is the first unsupported CLS-mode printer
            // returned. This fallback ignores TargetPrinter and still scans the list after a
            // failed search.
            return this.DetectedAllPrinters.FirstOrDefault(mp => mp.IsDetectedAsClsPrinter && mp.IsUnsupported);
        }

        /// <summary>
        /// ターゲットプリンターとして USB プリンターを設定する
        /// </summary>
        /// <returns></returns>
        public bool SetTargetPrinterAsUsb()
        {
            // Requires TargetPrinter to be set. Returns false when the target has no USB
            // sub-printer, leaving the shared storage untouched.
            var usbPrinter = this.TargetPrinter.UsbPrinter as IUsbPrinter;
            if (usbPrinter != null)
            {
                StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>().Add(usbPrinter);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 自動CLS設定可否判定結果を取得
        /// </summary>
        /// <returns>自動CLS設定可否判定結果</returns>
        public AppCLSInductionResult IsInductionToCLSBeforeSelectIF()
        {
            INic executableNic;
            IAccessPoint connectedAp;
            // Only a CanExecute result stores the chosen NIC and the currently connected access
            // point for the later CLS steps. Other results leave the earlier stored values in
            // place, and a null connected AP sets ApConnectedBeforeCls to null.
            CLSInductionResult result = this.connectionUseCase.CheckExecutableAutoCLS(out executableNic, out connectedAp);

            if (result == CLSInductionResult.CanExecute)
            {
                this.ExecuteClsNic = executableNic;
                this.ApConnectedBeforeCls = connectedAp != null ? new ESetupAccessPoint(connectedAp) : null;
            }
            return ConvertToMsCLSInductionResult(result);
        }

        /// <summary>
        /// マニュアルCLS設定可否判定結果を取得
        /// </summary>
        /// <returns>マニュアルCLS設定可否判定結果</returns>
        public AppCLSInductionResult IsInductionToCLSAfterSelectIF()
        {
            INic executableNic;
            IAccessPoint connectedAp;
            // Same storing rule as the automatic check, but the decision comes from the inner
            // manual CLS check.
            CLSInductionResult result = this.connectionUseCase.CheckExecutableManualCLS(out executableNic, out connectedAp);
            if (result == CLSInductionResult.CanExecute)
            {
                this.ExecuteClsNic = executableNic;
                this.ApConnectedBeforeCls = connectedAp != null ? new ESetupAccessPoint(connectedAp) : null;
            }
            return ConvertToMsCLSInductionResult(result);
        }

        /// <summary>
        /// 使用不可のプロダクト情報が見つかるかどうかをチェックする
        /// </summary>
        /// <param name="deviceID">デバイスID</param>
        /// <returns>存在する場合true</returns>
        public bool IsBlockProductExisted(string deviceID = null)
        {
            // Without an argument, the device ID of the last printer in the shared IPrinter
            // storage is used.
            if (deviceID == null)
            {
                deviceID = ((IReadOnlyStorage<IPrinter>)StorageFactory.GetSharedInstance<IPrinter>()).ListAllAsReadOnly().LastOrDefault()?.DeviceID;
            }
            // The device is looked up in the first device info entry, in the residence whose ID
            // equals AppModelSettings.Market after both are lower-cased invariantly, by an exact
            // ModelName match with the device ID.
            ICore_EP.IEPDevice epDevice = StorageFactory.GetSharedInstanceAsReadOnly<ICore_EP.IESetupDeviceInfo>().ListAllAsReadOnly()?.FirstOrDefault()?.Residences?.
                Where(d => d.ResidenceId.ToLowerInvariant() == AppModelSettings.Market.ToLowerInvariant())?.
                FirstOrDefault()?.DeviceList?.
                Where(d => d.ModelName == deviceID)?.
                FirstOrDefault();
            // No matching device, or an empty block list, means nothing can block.
            if (epDevice == null || epDevice.BlockProductList.Count == 0)
            {
                return false;
            }

            // On a 64-bit OS the 64-bit registry view is opened, so the uninstall key is read
            // without 32-bit redirection.
            RegistryView view = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
            string registKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            string[] productList = null;
            // Any exception while reading the subkey names returns false. This includes a missing
            // key, where OpenSubKey leaves key null.
            try
            {
                using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                using (RegistryKey key = hklm.OpenSubKey(registKey))
                {
                    productList = key.GetSubKeyNames();
                }
            }
            catch
            {
                return false;
            }

            if (productList == null)
            {
                return false;
            }

            // A block entry applies only if its ProductGuid equals the name of an uninstall subkey
            // exactly, compared case-sensitively. An empty UnblockVersion blocks every installed
            // version; otherwise IsBlockVer compares versions. The first applying entry returns
            // true.
            foreach (ICore_EP.IEPBlockProduct bp in epDevice.BlockProductList)
            {
                if (productList.Contains(bp.ProductGuid))
                {
                    if (string.IsNullOrEmpty(bp.UnblockVersion))
                    {
                        return true;
                    }

                    string productRegKeyName = registKey + "\\" + bp.ProductGuid;
                    if (this.IsBlockVer(bp.UnblockVersion, productRegKeyName, view))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 現在位置情報設定がブロックされているかどうかを判定する
        /// </summary>
        /// <returns>ブロックならtrue。それ以外はfalse</returns>
        public bool IsDeniedLocationService()
        {
            // With no inner use case this reports false instead of throwing.
            return this.connectionUseCase?.IsDeniedLocationService() ?? false;
        }

        /// <summary>
        /// 現在位置情報設定の設定ページを開く
        /// </summary>
        public void OpenLocationService()
        {
            // With no inner use case this does nothing.
            this.connectionUseCase?.OpenLocationService();
        }

        /// <summary>
        /// ログインユーザーが管理者権限を持っているかを確認する
        /// </summary>
        /// <returns>管理者ならtrue</returns>
        public bool IsAdminAccount()
        {
            if (AppModelSettings.LoginUserAccount == AccountType.Admin)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// EP PDLドライバー選択初期情報を初期化する
        /// </summary>
        /// <param name="isShowDialog"></param>
        public void InitSelectDriverInfo(bool isShowDialog)
        {
            // The storage is emptied first, so it holds exactly one driver selection entry
            // afterwards.
            StorageFactory.GetSharedInstance<ICore_EP.IESelectDriverInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<ICore_EP.IESelectDriverInfo>().
                Add(new EPSelectDriverInfo(isShowDialog));
        }

        /// <summary>
        /// EP PDLドライバー選択ダイアログが表示可能か
        /// </summary>
        /// <returns>表示可能ならTrue</returns>
        public bool IsAvailablePDLSelection()
        {
            // プリンターがインフラプリンタであるかを判定
            if (StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly()?.FirstOrDefault() is IInfraPrinter)
            {
                string deviceId = string.Empty;
                // The device ID comes from the target when one is set, otherwise from the first
                // stored printer. The infrastructure check above, however, always looks at the
                // stored printer.
                if (this.targetPrinter == null)
                {
                    deviceId = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly()?.FirstOrDefault()?.DeviceID;
                }
                else
                {
                    deviceId = this.targetPrinter.DeviceID;
                }

                // モデル情報を取得
                ICore_EP.IEPDevice epDevice = StorageFactory.GetSharedInstanceAsReadOnly<ICore_EP.IESetupDeviceInfo>().ListAllAsReadOnly()?.FirstOrDefault()?.Residences?.
                Where(d => d.ResidenceId.ToLowerInvariant() == AppModelSettings.Market.ToLowerInvariant())?.
                FirstOrDefault()?.DeviceList?.
                Where(d => d.ModelName == deviceId)?.
                FirstOrDefault();
                // MDLNAMEリストが2件以上存在するならTrue
                if (epDevice == null)
                {
                    return false;
                }
                // True only when the device lists two or more model names; with one name there is
                // nothing to choose between.
                return epDevice.MdlNameList.Count > 1;
            }
            return false;
        }
        #endregion パブリックメソッド

        #region プライベート メソッド

        /// <summary>
        /// ブロック対象のバージョンかを判定する
        /// </summary>
        /// <param name="unblockVer">アンブロック条件</param>
        /// <param name="keyname">チェック対象のレジストリキー</param>
        /// <param name="registryView">対象プロダクトのビュー</param>
        /// <returns>ブロック対象はTrue</returns>
        private bool IsBlockVer(string unblockVer, string keyname, RegistryView registryView)
        {
            Version unblockVersion;
            try
            {
                // An unblock version that System.Version cannot parse, for example a single number
                // or an empty string, makes the entry block nothing.
                unblockVersion = new Version(unblockVer);
            }
            catch
            {
                return false;
            }

            Version productVersion;

            try
            {
                string str;
                using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
                using (RegistryKey key = hklm.OpenSubKey(keyname))
                {
                    // A missing key, a missing value or a non-string value each lead to a
                    // non-format exception below, which counts as not blocked.
                    str = (string)key.GetValue("Version");
                }

                productVersion = new Version(str);
            }
            catch (FormatException)
            {
                // A value with dots but a non-numeric part, for example "1.x", raises
                // FormatException and counts as blocked.
                return true;
            }
            catch
            {
                return false;
            }

            // Blocked only when the installed version is lower. With unblock "2.1.0", installed
            // "2.0.5" gives true and "2.2" gives false. Installed "2.1" also gives true, because
            // its missing build part compares below 0.
            return productVersion.CompareTo(unblockVersion) < 0;
        }

        /// <summary>
        /// Search 結果の列挙型をView用列挙型に変換する。
        /// </summary>
        /// <param name="searchResult">Search結果</param>
        /// <returns>View用列挙型に変換した結果</returns>
        private static ViewProcessResult ConvertToViewProcessResult(SearchResult searchResult)
        {
            // Among these converters, only this SearchResult overload can produce CommonCancel;
            // unknown values fall to CommonFailed.
            switch (searchResult)
            {
                case SearchResult.Success:
                    return ViewProcessResult.CommonSuccess;
                case SearchResult.Failed:
                    return ViewProcessResult.CommonFailed;
                case SearchResult.Cancel:
                    return ViewProcessResult.CommonCancel;
                default:
                    return ViewProcessResult.CommonFailed;
            }
        }

        /// <summary>
        /// CLSProcessResult の列挙型をView用列挙型に変換する。
        /// </summary>
        /// <param name="clsResult">CLSProcessResult</param>
        /// <returns>View用列挙型に変換した結果</returns>
        private static ViewProcessResult ConvertToViewProcessResult(CLSProcessResult clsResult)
        {
            switch (clsResult)
            {
                // Both reconnect and send successes count as success; every other CLSProcessResult
                // maps to CommonFailed.
                case CLSProcessResult.ReconnectApSuccess:
                case CLSProcessResult.SendWlanInfoSuccess:
                    return ViewProcessResult.CommonSuccess;
                default:
                    return ViewProcessResult.CommonFailed;
            }
        }

        /// <summary>
        /// CLSDisconnectResult の列挙型をView用列挙型に変換する。
        /// </summary>
        /// <param name="disconnectResult">CLSDisconnectResult</param>
        /// <returns>View用列挙型に変換した結果</returns>
        private static ViewProcessResult ConvertToViewProcessResult(CLSDisconnectResult disconnectResult)
        {
            switch (disconnectResult)
            {
                // Both disconnect and reconnect successes count as success; Fail and any other
                // value map to CommonFailed.
                case CLSDisconnectResult.Fail:
                    return ViewProcessResult.CommonFailed;
                case CLSDisconnectResult.DisconnectApSuccess:
                case CLSDisconnectResult.ReconnectApSuccess:
                    return ViewProcessResult.CommonSuccess;
                default:
                    return ViewProcessResult.CommonFailed;
            }
        }

        /// <summary>
        /// bool型の処理結果をView用列挙型に変換する。
        /// </summary>
        /// <param name="isSuccess">処理結果</param>
        /// <returns>View用列挙型に変換した結果</returns>
        private static ViewProcessResult ConvertToViewProcessResult(bool isSuccess)
        {
            return isSuccess ? ViewProcessResult.CommonSuccess : ViewProcessResult.CommonFailed;
        }

        /// <summary>
        /// CLSInductionResult をView用列挙型に変換する。
        /// </summary>
        /// <param name="inductionResult">自動CLS設定可否判定結果</param>
        /// <returns>自動CLS設定可否判定結果(変換後)</returns>
        private static AppCLSInductionResult ConvertToMsCLSInductionResult(CLSInductionResult inductionResult)
        {
            switch (inductionResult)
            {
                // The three known values map by name; any other value becomes NoApp.
                case CLSInductionResult.CanExecute:
                    return AppCLSInductionResult.CanExecute;
                case CLSInductionResult.NeedSelect:
                    return AppCLSInductionResult.NeedSelect;
                case CLSInductionResult.NoNeith:
                    return AppCLSInductionResult.NoNeith;
                default:
                    return AppCLSInductionResult.NoApp;
            }
        }

        /// <summary>
        /// ターゲットプリンターを探索するためのメソッド
        /// </summary>
        /// <param name="printer">探索したプリンター情報</param>
        /// <param name="filter">プリンター情報に対する条件</param>
        /// <returns>検索結果</returns>
        private delegate bool SearchTargetFunc(ref IPrinter printer, Predicate<IInfraPrinter> filter = null);

        /// <summary>
        /// ターゲットのネットワークプリンターを検索する内部メソッド
        /// </summary>
        private bool SearchTargetNWPrinter(SearchTargetFunc searchFunc)
        {
            IPrinter printer = this.TargetPrinter != null ?
                this.TargetPrinter as IPrinter : StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly()?.FirstOrDefault() ?? throw new NullReferenceException("Storage<IPrinter>が空です");
            var result = searchFunc.Invoke(ref printer);
            if (result)
            {
                StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>().Add(printer);
            }

            return result;
        }

        /// <summary>
        ///  接続確認用プリンターの決定を行います
        /// </summary>
        ///<returns>プリンター情報</returns>
        private IPrinter ExtractTargetPrinterForConnectionCheckByIF()
        {
            // The null check reads the field and the switch reads the property, which return the
            // same object.
            if (targetPrinter == null)
            {
                return null;
            }

            // SelectedIF picks the sub-printer. A missing sub-printer, or any SelectedIF value
            // other than Wifi, Wired or Direct, gives null.
            switch (SelectedIF)
            {
                case ConnectAllIF.Wifi:

                    if (TargetPrinter.WifiInfraPrinter != null)
                    {
                        return TargetPrinter.WifiInfraPrinter as IPrinter;
                    }

                    break;
                case ConnectAllIF.Wired:

                    if (TargetPrinter.WiredInfraPrinter != null)
                    {
                        return TargetPrinter.WiredInfraPrinter as IPrinter;
                    }

                    break;

                case ConnectAllIF.Direct:

                    if (TargetPrinter.DirectPrinter != null)
                    {
                        return TargetPrinter.DirectPrinter as IPrinter;
                    }

                    break;

                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// 除外すべきプリンタか確認する
        /// </summary>
        /// <param name="printer">プリンター情報</param>
        /// <returns>除外するならTrue</returns>
        private bool IsIgnorePrinter(IPrinter printer)
        {
            // CLS-mode printers are checked first and duplicates of ignored printers second;
            // either one is enough to drop the printer.
            if (this.IsIgnoreClsPrinter(printer))
            {
                return true;
            }

            return this.IsIgnoreDuplicates(printer);
        }

        /// <summary>
        /// 重複しているプリンタ除外するか確認する
        /// </summary>
        /// <param name="printer">プリンター情報</param>
        /// <returns>除外するならTrue</returns>
        private bool IsIgnoreDuplicates(IPrinter printer)
        {
            // IgnorePrinters builds a fresh combined list on each access, so the count and the
            // loop each read a snapshot. Matching uses IsSamePrinter of each ignored entry, not
            // reference equality.
            if (this.IgnorePrinters.Count == 0)
            {
                return false;
            }

            foreach (var igPrinter in IgnorePrinters)
            {
                if (((IPrinter)igPrinter).IsSamePrinter(printer))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// CLSプリンタが除外するかを動的判定する
        /// </summary>
        /// <param name="printer">探索したプリンタ情報</param>
        /// <returns>CLSプリンタで、有線・無線ともに未接続ならtrue</returns>
        private bool IsIgnoreClsPrinter(IPrinter printer)
        {
            // A CLS printer is dropped only while neither the Wi-Fi nor the wired state is
            // On_Connect; once either one is connected, it is kept. Both states are recomputed
            // from the NIC list on every call.
            return printer is IClsPrinter && this.LatestWifiNicState != WifiNicState.On_Connect && this.LatestWiredNicState != WiredNicState.On_Connect;
        }

        /// <summary>
        /// IPv6未対応で非対象となるプリンタかの判定
        /// </summary>
        /// <param name="printer">判定対象のプリンタ情報</param>
        /// <returns>true：IPv6アドレスで検出されたインフラプリンタ、false：それ以外</returns>
        private bool IsIPv6UnSupportPrinter(IPrinter printer)
        {
            if (printer is IInfraPrinter infraPrinter)
            {
                // Only infrastructure printers with an IPv6 address are rejected; a null address
                // or any other printer type passes.
                if (infraPrinter.IPAddress?.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion プライベート メソッド

        /// <summary>
        /// プリンター名とシリアル番号の重複しない、HashSetの変更
        /// </summary>
        private void DetectedAllPrinters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Reset are handled; Remove, Replace and Move events change nothing here.
            if (NotifyCollectionChangedAction.Add.Equals(e.Action))
            {
                foreach (var addItems in e.NewItems)
                {
                    var printer = addItems as IPrinter;
                    // Items that are not IPrinter are skipped, and the loop continues with the
                    // next item.
                    if (printer == null)
                    {
                        continue;
                    }

                    // An ignored or IPv6 printer ends the handler with return, so items after it
                    // in the same event's NewItems are not processed.
                    if (this.IsIgnorePrinter(printer) || this.IsIPv6UnSupportPrinter(printer))
                    {
                        return;
                    }

                    IESetupPrinter target = ESetupPrinter.CreateOrUpdate(printer);

                    // With a target chosen, a printer that is not the same as the target also ends
                    // the handler for the rest of this event.
                    if (this.TargetPrinter != null && !this.TargetPrinter.IsSamePrinter(target))
                    {
                        return;
                    }

                    // Only items the set accepts as new are appended, so DetectedAllPrinters never
                    // gains an entry that the set treats as equal to one it already holds.
                    if (this.hs_PrinterList.Add(target))
                    {
                        this.DetectedAllPrinters.Add(target);
                    }
                }
            }
            else if (NotifyCollectionChangedAction.Reset.Equals(e.Action))
            {
                // A reset of the inner collection clears the set, the public list and
                // ESetupPrinter's inner printers together, so the next round of results starts
                // from empty.
                this.hs_PrinterList.Clear();
                this.DetectedAllPrinters.Clear();
                ESetupPrinter.ClearInnerPrinters();
            }
        }
    }
}
