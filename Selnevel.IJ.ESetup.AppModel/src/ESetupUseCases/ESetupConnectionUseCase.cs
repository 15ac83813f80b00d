/*
 * Adapts a lower-level connection use case to the setup screens. It forwards printer, access point
 * and CLS operations to that use case and converts its result enums into ViewProcessResult values.
 * Printers reported by the lower use case arrive through a collection-changed handler, which drops
 * ignored, IPv6, non-target and duplicate printers and wraps the rest into DetectedAllPrinters.
 * The shared IPrinter storage serves as the single current-printer slot: the TargetPrinter setter
 * and every successful search empty it and add exactly one printer, and the web manual, PDL and
 * block-product checks read that printer back. The CLS induction checks must run before
 * ConnectAndApSearchByPrinter, because they store the NIC and the earlier access point it uses.
 */
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.AppModel.ESetupAppModels;
using Selnevel.IJ.ESetup.AppModel.ESetupObjects;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Threading;

using AppCLSInductionResult = Selnevel.IJ.ESetup.ViewModel.Properties.AppCLSInductionResult;
using AppConnectAllIF = Selnevel.IJ.ESetup.ViewModel.Properties.ConnectAllIF;
using CLSInductionResult = Selnevel.IJ.Setup.Core.Properties.CLSInductionResult;

namespace Selnevel.IJ.ESetup.AppModel.ESetupUseCases
{
    /// <summary>
    /// eSetupアプリケーションのユースケース（プリンタ接続）クラス
    /// </summary>
    public sealed class ESetupConnectionUseCase : AppUseCaseBase, IESetupConnectionUseCase, IESetupCommonAction
    {
        #region フィールド

        /// <summary>
        /// CLS実行時にチェックAF後のIF選択
        /// </summary>
        private AppConnectAllIF selectedIF;

        /// <summary>
        /// eSetup側が使用する接続/検索ユースケース
        /// </summary>
        private readonly IConnectionUseCase connectionUseCase;

        /// <summary>
        /// ターゲットプリンタ
        /// </summary>
        private IESetupPrinter targetPrinter;
        #endregion

        /// <summary>
        /// Clsで使用したプリンタ
        /// （CLS-プリンタ再検索で使用）
        /// </summary>
        private readonly HashSet<IESetupPrinter> hs_PrinterList = new();

        #region コンストラクタ
        /// <summary>
        /// 依存ユースケースを用いてインスタンスを作成します。
        /// </summary>
        /// <param name="useCase"></param>
        public ESetupConnectionUseCase(object useCase)
            : base(useCase)
        {
            // The base class keeps the dependency in UseCase. The field is set and the event is
            // wired only when that dependency is an IConnectionUseCase; otherwise
            // connectionUseCase stays null.
            if (UseCase is IConnectionUseCase tmpUseCase)
            {
                // Every later call in this class goes through the logger-wrapped instance returned
                // here rather than through tmpUseCase directly.
                this.connectionUseCase = LoggerFactory.CreateAutoLogger<IConnectionUseCase>(tmpUseCase);
                // This subscription is what fills this class's DetectedAllPrinters. Each printer
                // the lower use case adds during a search passes through
                // DetectedAllPrinters_CollectionChanged, and a reset of the lower list also clears
                // this class's list.
                this.connectionUseCase.DetectedAllPrinters.CollectionChanged += this.DetectedAllPrinters_CollectionChanged;
            }
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// 検出された印刷エリア内のプリンタリストを取得
        /// </summary>
        public ObservableCollection<IESetupPrinter> DetectedAllPrinters { get; }
            = new();

        /// <summary>
        /// IP検索情報
        /// </summary>
        public IESetupIPSearchInfo IPSearchInfo { get; }
            = new ESetupIPSearchInfo();

        /// <summary>
        /// ターゲットプリンタ
        /// CLS検出・1021/1023のプリンタ検出で取得したプリンタをセットする
        /// return:ないならnull
        /// </summary>
        public IESetupPrinter TargetPrinter
        {
            get
            {
                return this.targetPrinter;
            }

            set
            {
                this.targetPrinter = value;

                // Assigning null only clears the field and leaves the shared storage as it was, so
                // a later read of the storage still returns the previous printer.
                if (this.targetPrinter != null)
                {
                    // Calling RemoveAll before Add keeps the shared IPrinter storage at exactly
                    // one entry, the current target. Several methods below read that entry with
                    // FirstOrDefault or LastOrDefault and rely on there being only one.
                    StorageFactory.GetSharedInstance<IPrinter>()
                        .RemoveAll();
                    StorageFactory.GetSharedInstance<IPrinter>()
                        .Add(this.targetPrinter as IPrinter);
                }
            }
        }

        /// <summary>
        /// AP Infra接続モードに遷移する直前に接続していた情報(3562)
        /// </summary>
        public IESetupAccessPoint ApConnectedBeforeCls { get; set; }

        /// <summary>
        /// Clsに使用するAPとして選択されたIF
        /// </summary>
        public IESetupAccessPoint ApSelectedForCls { get; set; }

        /// <summary>
        /// 無視対象プリンタ一覧
        /// [何もしない]を押したプリンタ
        /// 未対応プリンタ(→CHG-FCT-3727-320)
        /// </summary>
        private static System.Collections.Generic.List<IESetupPrinter> IgnoreUnsupportPrinterList { get; }
            = new();

        /// <summary>
        /// 無視対象プリンタ一覧
        /// [何もしない]を押したプリンタ
        /// 処理済みプリンタ除く
        /// </summary>
        private System.Collections.Generic.List<IESetupPrinter> AlreadyDetectedPrinterList { get; }
            = new();

        /// <summary>
        /// 無視対象プリンタ一覧
        /// [何もしない]を押したプリンタ
        /// 2つの一覧を合わせたもの
        /// </summary>
        public IReadOnlyList<IESetupPrinter> IgnorePrinters
            => IgnoreUnsupportPrinterList.Concat(AlreadyDetectedPrinterList).ToList().AsReadOnly();

        /// <summary>
        /// CLSで使用するまたはつなげているIF情報
        /// </summary>
        public INic ExecuteClsNic { get; set; }

        /// <summary>
        /// プリンタが見つけたすべてのAP
        /// リストが空であればApを一つも見つけていない
        /// </summary>
        public List<IESetupAccessPoint> ApsDetectedByPrinter
            => this.connectionUseCase.ApsDetectedByPrinter.ConvertAll<IESetupAccessPoint>(ap => new ESetupAccessPoint(ap));

        /// <summary>
        /// 接続しているWifiNic数を返す。
        /// （MLogicHandler.HasConnectWifiNic_Count）
        /// </summary>
        public int CountConnectedWifiNic
            => this.connectionUseCase.AllNics.Count(n => n.IsEnabled && n.IsConnected && n.IsConnectedWlan);

        /// <summary>
        /// （AIF→BIF→DIF）優先順位で選んだIF
        /// </summary>
        public AppConnectAllIF SelectedIF
        {
            get
            {
                return this.selectedIF;
            }
            set
            {
                // CheckTargetNetworkPrinterConnection reads this value to pick which interface
                // variant of the target to check, so it must be set before that call; a value of
                // Empty makes the check fail.
                this.selectedIF = value;
            }
        }

        /// <summary>
        /// 最新の無線NIC状態を返す
        /// </summary>
        public WifiNicState LatestWifiNicState
        {
            get
            {
                // The checks go from the strongest state to the weakest, so one connected wireless
                // adapter decides the result even when others are disabled. For example, one
                // disabled adapter and one enabled but unconnected adapter give Enable.
                if (this.connectionUseCase.AllNics
                    .Exists(n => n.NicType == NicType.Wifi && n.IsConnected))
                {
                    return WifiNicState.Connected;
                }

                if (this.connectionUseCase.AllNics
                    .Exists(n => n.NicType == NicType.Wifi && n.IsEnabled))
                {
                    return WifiNicState.Enable;
                }
                else if (!this.connectionUseCase.AllNics
                    .Exists(n => n.NicType == NicType.Wifi))
                {
                    return WifiNicState.NoNics;
                }

                // Reached when at least one wireless adapter is listed but none of them is
                // connected or enabled.
                return WifiNicState.Disable;
            }
        }

        /// <summary>
        /// 現行アプリ有線NIC状態フラグ
        /// 最新の有線NIC状態を返す
        /// </summary>
        public WiredNicState LatestWiredNicState
        {
            get
            {
                // Uses the same order as the wireless state, applied to wired adapters:
                // connected first, then enabled, then NoNics when none is listed, and Disable
                // otherwise.
                if (this.connectionUseCase.AllNics.Exists(n => n.NicType == NicType.Wired && n.IsConnected))
                {
                    return WiredNicState.Connected;
                }

                if (this.connectionUseCase.AllNics.Exists(n => n.NicType == NicType.Wired && n.IsEnabled))
                {
                    return WiredNicState.Enable;
                }
                else if (!this.connectionUseCase.AllNics.Exists(n => n.NicType == NicType.Wired))
                {
                    return WiredNicState.NoNics;
                }

                return WiredNicState.Disable;
            }
        }

        /// <summary>
        /// 対象プリンタが検出したAPに対象のAPが存在するか
        /// </summary>
        public bool HasDetectedTargetApByPrinter => this.connectionUseCase.HasDetectedTargetApByPrinter;

        /// <summary>
        /// 周波数の一致/不一致を判断する
        /// </summary>
        public bool IsMismatchFrequency => this.connectionUseCase.IsMismatchFrequency;

        /// <summary>
        /// Uluruからパラメータの IP 情報あるか
        /// </summary>
        public bool IsUluruIPSpecified
            => !string.IsNullOrEmpty(ESetupJsonHandler.JsonParamSearchedIP);

        /// <summary>
        /// Uluruから  ESP ダウンロードが可能なものか
        /// </summary>
        public bool IsUluruPESPDownload
        {
            get
            {
                // Any one of three conditions blocks the download: the agreement parameter is
                // absent from the JSON parameters, the user locale from those parameters is in the
                // unsupported-region list, or the executable's language ID is in the
                // unsupported-language list.
                if (!ESetupJsonHandler.JsonParamAnalysisAgreeExist
                    || AppModelDictionaries.ESPNotSupportRegionList.Contains(ESetupJsonHandler.JsonParamUserLocale)
                    || AppModelDictionaries.ESPNotSupportLangIDList.Contains(CommonAppModelSettings.ExeLangID)
                    )
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Ulurのパラメーターから、対応しているプロダクトタイプ化
        /// </summary>
        public bool IsUluruSearchedIPTypeSupport
            => ESetupJsonHandler.JsonParamSearchedIPTypeSupport;
        #endregion

        #region 汎用ロジック・メソッド

        /// <summary>
        /// Nic状態を更新する。
        /// （ML.E.UpdateNICState()）
        /// </summary>
        public void CheckNicState()
        {
            this.connectionUseCase.CheckNicState();
        }
        #endregion

        #region Onlineユースケースで使用するメソッド

        /// <summary>
        /// パスワードチェック可能な文字列かどうか
        /// </summary>
        /// <param name="eSetupAp">eSetupのアクセスポイントクラス</param>
        /// <param name="apPassword">接続パスワード</param>
        public bool CheckPasswordFormat(IESetupAccessPoint eSetupAp, string apPassword)
        {
            var ap = (eSetupAp?.GetAccessPoint() as IAccessPoint);
            var apAuth = ap.Authentication;
            // The allowed password format depends on the access point's authentication type, so
            // the password is checked against ap.Authentication rather than on its own.
            return this.connectionUseCase.CheckPasswordFormat(apAuth, apPassword);
        }

        /// <summary>
        /// CLSプリンタに接続し、プリンタ上のAP検索を行う。
        /// </summary>
        /// <returns>検索結果</returns>
        public ViewProcessResult ConnectAndApSearchByPrinter()
        {
            // Only a printer detected as a CLS printer can be used. A null target, or one whose
            // IsDetectedAsClsPrinter is false, ends with Failure before anything is sent.
            if (this.TargetPrinter is null || this.TargetPrinter?.IsDetectedAsClsPrinter == false)
            {
                CrossModelHandler.TraceLog("TargetPrinter is null or not ClsMode");
                return ViewProcessResult.Failure;
            }

            // ExecuteClsNic and ApConnectedBeforeCls are filled only by a successful
            // IsInductionToCLSBeforeSelectIF or IsInductionToCLSAfterSelectIF call, so one of
            // those must run first. ApConnectedBeforeCls may be null.
            var clsPrinter = this.TargetPrinter.ClsPrinter as IClsPrinter;
            return ConvertToViewProcessResult(this.connectionUseCase.ConnectAndApSearchByPrinter(
                this.ExecuteClsNic,
                this.ApConnectedBeforeCls?.GetAccessPoint() as IAccessPoint,
                clsPrinter));
        }

        /// <summary>
        /// 指定APへの疎通性を確認する。
        /// （2697, 3595）
        /// </summary>
        /// <param name="eSetupAp">eSetupのアクセスポイントクラス</param>
        /// <param name="apPassword">接続パスワード</param>
        /// <returns>接続結果</returns>
        public ViewProcessResult ConnectApForPasswordCheck(IESetupAccessPoint eSetupAp, string apPassword)
        {
            // Both arguments are required. A null access point throws ArgumentNullException, and a
            // null or empty password throws ArgumentException, before any connection attempt is
            // made.
            if (eSetupAp is null)
            {
                throw new ArgumentNullException(nameof(eSetupAp));
            }

            if (string.IsNullOrEmpty(apPassword))
            {
                throw new ArgumentException($"{nameof(string.IsNullOrEmpty)}({nameof(apPassword)})", nameof(apPassword));
            }

            var ap = eSetupAp.GetAccessPoint() as IAccessPoint;
            return ConvertToViewProcessResult(this.connectionUseCase.ConnectApForPasswordCheck(ap, apPassword));
        }

        /// <summary>
        /// 指定APへの接続を行う。
        /// （3835。Flag_senwaku_net () && F_CLS_APcopy ==0）
        /// </summary>
        /// <returns>接続結果</returns>
        public bool ConnectApToCLSPrinter() => this.connectionUseCase.ConnectApToCLSPrinter();

        /// <summary>
        /// Cls実行前のApに再接続する。
        /// また切断に成功した場合は対象クライアントのIPAddressをPrinterから除去する。
        /// </summary>
        /// <returns>接続結果</returns>
        public ViewProcessResult DisconnectClsAndReconnectAp()
        {
            return ConvertToViewProcessResult(this.connectionUseCase.DisconnectClsAndReconnectAp());
        }

        /// <summary>
        /// Clsなしでプリンタ検索を行い、
        /// 検索対象プリンタ上のAP検索を行う。
        /// _NetWorkSsidsearchView
        /// </summary>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>検索結果</returns>
        public ViewProcessResult SearchAllPrintersAndAps(CancellationTokenSource cancelToken)
        {
            // For a launch driven by the JSON parameters, the target is set before the search
            // starts. The collection-changed handler then keeps only detections that are the same
            // printer as that target.
            if (ESetupJsonHandler.IsLaunchFromUluru)
            {
                // Ulurのパラメーターで指定したIPから、ターゲットプリンターを設定 _Issue_#1160_visio_2022_01_24
                this.SetTargetPrinterForUluruFlow();
            }

            var setupResult = ConvertToViewProcessResult(this.connectionUseCase.SearchAllPrintersAndAps(cancelToken));

            // The count covers only printers that passed the filters in
            // DetectedAllPrinters_CollectionChanged, which can be fewer than the lower use case
            // found.
            CrossModelHandler.TraceLog($@"Detected Printer Count is {this.DetectedAllPrinters.Count}");

            return setupResult;
        }

        /// <summary>
        /// Clsありでプリンタ検索を行い、
        /// 検索対象プリンタ上のAP検索を行う。
        /// _NetWorkSsidsearchView
        /// </summary>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>検索結果</returns>
        public ViewProcessResult SearchClsPrintersAndAps(CancellationTokenSource cancelToken)
        {
            return ConvertToViewProcessResult(this.connectionUseCase.SearchClsPrintersAndAps(cancelToken));
        }

        /// <summary>
        /// 現在のBSSIDよって、選択状態なAPを探して情報更新
        /// (Flag_senwaku_net () && F_CLS_APcopy ==0)
        /// </summary>
        /// <param name="eSetupAp">eSetupのアクセスポイントクラス</param>
        /// <returns></returns>
        public ViewProcessResult SearchSelectedSsid(IESetupAccessPoint eSetupAp)
        {
            if (eSetupAp is null)
            {
                throw new ArgumentNullException($"{nameof(eSetupAp)}");
            }

            var ap = eSetupAp.GetAccessPoint() as IAccessPoint;
            return ConvertToViewProcessResult(this.connectionUseCase.SearchSelectedSsid(ap));
        }

        /// <summary>
        /// USBで接続しているターゲットプリンタをEテク用に作り直す。
        /// （検出済みであることが前提）
        /// （2404 MLogicOnline.AcquisitionTgerPrinterPhase）
        /// </summary>
        /// <returns>検索結果</returns>
        public ViewProcessResult SearchTargetUsbPrinter()
        {
            // There are two paths. With a target, the lower use case rebuilds it through the ref
            // argument. Without one, a fresh USB search runs and the first supported USB printer
            // is picked. Either way, success replaces the shared storage, but TargetPrinter itself
            // is not changed.
            var target = this.TargetPrinter as IPrinter;
            if (target is not null)
            {
                // （2405）
                if (this.connectionUseCase.SearchTargetUsbPrinter(ref target))
                {
                    StorageFactory.GetSharedInstance<IPrinter>()
                        .RemoveAll();
                    StorageFactory.GetSharedInstance<IPrinter>()
                        .Add(target);
                    return ViewProcessResult.Success;
                }
            }
            else
            {
                // （2403）ターゲットプリンタの取得（アプリ起動後に初めて取得する場合）
                if (this.connectionUseCase.SearchUsbPrinters() == SearchResult.Completed)
                {
                    // DetectedAllPrinters was filled by the collection-changed handler during
                    // SearchUsbPrinters. The first entry that is USB-connected and not unsupported
                    // wins. If there is no such entry, or its UsbPrinter is not an IUsbPrinter,
                    // the value is null and the method ends in Failure.
                    var firstIUsbPrinter = (this.DetectedAllPrinters?
                        .FirstOrDefault(mp => mp.IsUsbConnected && !mp.IsUnsupported))?.UsbPrinter as IUsbPrinter;
                    // ターゲットを保存
                    if (firstIUsbPrinter is not null)
                    {
                        StorageFactory.GetSharedInstance<IPrinter>()
                            .RemoveAll();
                        StorageFactory.GetSharedInstance<IPrinter>()
                            .Add(firstIUsbPrinter);
                        return ViewProcessResult.Success;
                    }
                }
            }

            // Reached when the rebuild returns false, the USB search does not succeed, or no
            // suitable USB printer was detected.
            return ViewProcessResult.Failure;
        }

        /// <summary>
        /// 選択されたWifi(インフラ)のターゲットプリンタを検索し直す。
        /// （3182 MLogicOnline.IPTPrinterSearchStep）
        /// </summary>
        /// <returns>検索結果</returns>
        public ViewProcessResult SearchTargetWifiLanPrinter()
        {
            // The target, or the stored printer when there is none, is searched again over
            // wireless LAN; the printer found then replaces the shared storage.
            return ConvertToViewProcessResult(this.SearchTargetNWPrinter(this.connectionUseCase.SearchTargetWifiLanPrinter));
        }

        /// <summary>
        /// 選択された有線LANのターゲットプリンタを検索し直す。
        /// （3182 MLogicOnline.IPTPrinterSearchStep）
        /// </summary>
        /// <returns>検索結果</returns>
        public ViewProcessResult SearchTargetWiredLanPrinter()
        {
            // Same as SearchTargetWifiLanPrinter, over wired LAN.
            return ConvertToViewProcessResult(this.SearchTargetNWPrinter(this.connectionUseCase.SearchTargetWiredLanPrinter));
        }

        /// <summary>
        /// CLS後に、Noneで検出したターゲットプリンタからIF優先順にターゲットプリンタを作り直す。
        /// （検出済みであることが前提）
        /// （2402 MLogicOnline.CLSTPrinterConvStep）
        /// </summary>
        /// <returns>検索結果</returns>
        public ViewProcessResult SearchTargetWifiLanPrinterAfterCLS()
        {
            // The search starts from the CLS variant of the current target. The ref argument
            // receives the printer chosen by interface priority, and that printer is stored on
            // success.
            var target = this.TargetPrinter.ClsPrinter as IPrinter;

            var result = this.connectionUseCase.SearchTargetWifiLanPrinterAfterCLS(ref target);
            if (result)
            {
                StorageFactory.GetSharedInstance<IPrinter>()
                    .RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>()
                    .Add(target);
            }

            // A false result from the lower search maps to Failure and leaves the shared storage
            // untouched.
            return ConvertToViewProcessResult(result);
        }

        /// <summary>
        /// ネットワーク経由で選択中のターゲットプリンタを接続チェックする
        /// </summary>
        /// <returns>検索結果</returns>
        public ViewProcessResult CheckTargetNetworkPrinterConnection()
        {
            // Picks the WiFi infra, wired infra or direct variant of the target according to
            // SelectedIF. Null means there is no target, no selected interface or no such variant,
            // and the check fails without searching.
            IPrinter target = this.ExtractTargetPrinterForConnectionCheckByIF();
            if (target is null)
            {
                return ViewProcessResult.Failure;
            }

            // The chosen variant's IP address is searched again. The out argument replaces target,
            // so on success the freshly found printer is stored, not the variant picked above.
            var result = this.connectionUseCase.SearchPrinterByIpAddress((target as IInfraPrinter).IPAddress, out target);
            if (result)
            {
                StorageFactory.GetSharedInstance<IPrinter>()
                    .RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>()
                    .Add(target);
            }

            return ConvertToViewProcessResult(result);
        }

        /// <summary>
        /// 入力されたIPAddressでターゲットプリンタを検索する。
        /// （2267 MLogicOnline.IPTPrinterSearchStep）
        /// </summary>
        /// <param name="iPSearchInfo">IP検索情報</param>
        /// <returns>検索結果</returns>
        public ViewProcessResult SearchTargetPrinterByIpAddress(IESetupIPSearchInfo iPSearchInfo)
        {
            // The detected list is emptied at the very start, before the argument checks, so any
            // failure or exception below leaves it empty.
            this.DetectedAllPrinters.Clear();

            if (iPSearchInfo is null)
            {
                throw new ArgumentNullException($"{nameof(iPSearchInfo)}");
            }

            // When the JSON parameters carry an IP, they take precedence over the caller's input.
            // The printer built from those parameters becomes the target, an unsupported one
            // fails, and iPSearchInfo is updated with that address as IPv4.
            if (this.IsUluruIPSpecified)
            {
                if (!this.IsUluruSearchedIPTypeSupport)
                {
                    // Ulurのパラメータで指定した IP で検索できるのが IPv4 のみ
                    return ViewProcessResult.Failure;
                }

                // Ulurのパラメーターで指定したIPから、ターゲットプリンターを設定 _Issue_#1160_visio_2022_01_24
                this.SetTargetPrinterForUluruFlow();
                if (this.TargetPrinter.IsUnsupported)
                {
                    // Ulurのパラメーターから作成したプリンターは未サポートの場合は検索失敗として処理する。
                    return ViewProcessResult.Failure;
                }

                iPSearchInfo.UpdateIPSearchInfo(ESetupJsonHandler.JsonParamSearchedIP, IPSearchType.IPv4);
            }

            // A search type of Empty cannot be searched, so it is rejected with an exception rather
            // than a Failure result.
            if (iPSearchInfo is not null
                && iPSearchInfo.IpSearchType == IPSearchType.Empty)
            {
                throw new ArgumentNullException($"{nameof(iPSearchInfo)}");
            }

            bool isSearchSuccess;
            IPrinter targetPrinter;
            // A host name goes straight to the lower use case. Any other type must first parse as
            // an IP address.
            if (iPSearchInfo.IpSearchType == IPSearchType.Hostname)
            {
                isSearchSuccess = this.connectionUseCase.SearchPrinterByHostName(iPSearchInfo.Address, out targetPrinter);
            }
            else
            {
                // The parsed address family must agree with the selected type. For example, a
                // dotted four-part IPv4 address entered with type IPv6 fails, as does an IPv6
                // address entered with type IPv4. Text that does not parse at all also fails.
                if (IPAddress.TryParse(iPSearchInfo.Address, out var addr))
                {
                    if (addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork
                        && iPSearchInfo.IpSearchType != IPSearchType.IPv4)
                    {
                        return ViewProcessResult.Failure;
                    }

                    if (addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6
                        && iPSearchInfo.IpSearchType != IPSearchType.IPv6)
                    {
                        return ViewProcessResult.Failure;
                    }
                }
                else
                {
                    return ViewProcessResult.Failure;
                }

                // Parse cannot throw here, because TryParse has already succeeded on the same
                // string.
                isSearchSuccess = this.connectionUseCase.SearchPrinterByIpAddress(IPAddress.Parse(iPSearchInfo.Address), out targetPrinter);
            }

            // A printer reached at an IPv6 address is treated as not found, the same filter that
            // is applied to detected printers.
            if (!isSearchSuccess
                || IsIPv6UnSupportPrinter(targetPrinter))
            {
                return ViewProcessResult.Failure;
            }

            // 検索結果が既にターゲットプリンタが設定している場合失敗扱いに
            if (this.TargetPrinter is IPrinter tPrinter)
            {
                if (!tPrinter.IsSamePrinter(targetPrinter))
                {
                    return ViewProcessResult.Failure;
                }
            }

            StorageFactory.GetSharedInstance<IPrinter>()
                .RemoveAll();
            StorageFactory.GetSharedInstance<IPrinter>()
                .Add(targetPrinter);

            // On success, the stored printer is the one found by address. This method assigns
            // TargetPrinter only in the parameter-driven branch above.
            return ViewProcessResult.Success;
        }

        /// <summary>
        /// USB接続で利用可能なプリンタ一覧を取得する。
        /// （2463 typeOnline.AcquisitionTgerPrinterUSBStep）
        /// </summary>
        /// <returns>検索結果</returns>
        public ViewProcessResult SearchUsbPrinters()
        {
            return ConvertToViewProcessResult(this.connectionUseCase.SearchUsbPrinters());
        }

        /// <summary>
        /// Wifi経由で利用可能なプリンタ一覧を取得する。
        /// （MLogicOnline.CLSTPrinterSearchStep）
        /// </summary>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>検索結果</returns>
        public ViewProcessResult SearchWifiLanPrinters(CancellationTokenSource cancelToken)
        {
            return ConvertToViewProcessResult(this.connectionUseCase.SearchWifiLanPrinters(cancelToken));
        }

        /// <summary>
        /// 有線接続で利用可能なプリンタ一覧を取得する。
        /// （MLogicOnline.CLSTPrinterSearchStep）
        /// </summary>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>検索結果</returns>
        public ViewProcessResult SearchWiredLanPrinters(CancellationTokenSource cancelToken)
        {
            return ConvertToViewProcessResult(this.connectionUseCase.SearchWiredLanPrinters(cancelToken));
        }

        /// <summary>
        /// 選択したAPの情報をプリンタに送信する。
        /// （1424）
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult SendApInfoToPrinter()
        {
            // The selected access point is sent first. The CLS connection is then dropped and the
            // previous access point restored, whatever the send returned. The disconnect outcome
            // is discarded, so the returned result reflects the send alone.
            var result = this.connectionUseCase.SendApInfoToPrinter(this.ApSelectedForCls?.GetAccessPoint() as IAccessPoint);
            this.connectionUseCase.DisconnectClsAndReconnectAp();
            return ConvertToViewProcessResult(result);
        }

        /// <summary>
        /// Cls時 自由配置側接続チェック
        /// </summary>
        /// <returns>接続チェック結果</returns>
        public bool ClsConnectionCheck() => this.connectionUseCase.ClsConnectionCheck();

        /// <summary>
        /// 検出中プリンターに対してCLS成功歩失敗フラグを立てる（EPF日本版アレンジ）
        /// </summary>
        /// <param name="isClsSuccess">指定値</param>
        public void SetClsSuccessOrFailureToTarget(bool isClsSuccess)
        {
            // Without a target there is nothing to flag, and the call does nothing.
            if (this.targetPrinter is null)
            {
                return;
            }

            this.targetPrinter.IsClsSuccess = isClsSuccess;
        }

        /// <summary>
        /// Web Manual を開く。
        /// （MLogic自体は、2057でOpenWebManual 、2232でOpenWebManualEsupport ）
        /// </summary>
        /// <param name="viewModelName">ViewModelの名前</param>
        public void OpenWebViaBrowser(string viewModelName)
        {
            // The manual URL is chosen from the view model name and the device ID of the first
            // stored printer. When the storage is empty, the device ID passed is null.
            var target = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault();
            this.connectionUseCase.OpenWebManual(ESetupWebManualProcessor.GetManualUrl(viewModelName, target?.DeviceID));
        }

        /// <summary>
        /// 何もしないで閉じたプリンタを無視対象に設定する。
        /// 未対応プリンタは別に保管する(→CHG-FCT-3727-320)
        /// </summary>
        /// <param name="printer">無視対象のプリンタ</param>
        public void SetIgnorePrinters(IESetupPrinter printer)
        {
            if (printer is null)
            {
                return;
            }

            // Unsupported printers go to the static list, which is shared by every instance and
            // lasts for the whole process; all others go to this instance's list. Both lists feed
            // IgnorePrinters, and no duplicate check is made when adding.
            if (printer.IsUnsupported)
            {
                IgnoreUnsupportPrinterList.Add(printer);
            }
            else
            {
                this.AlreadyDetectedPrinterList.Add(printer);
            }
        }

        /// <summary>
        /// 現在のターゲットプリンタのEINKのIF付加情報から
        /// サポートしているIF一覧を作成する。
        /// </summary>
        /// <returns></returns>
        public ViewProcessResult SetIFSupportInfoOfTargetPrinter()
        {
            this.targetPrinter?.SupportIFPriorityList.Clear();
            // The step list comes from the first ILatestXMLInfo in shared storage. When that entry
            // or its MSetupInfo is absent, no interface is added and the method reports Failure.
            var msetup = StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>()
                        .ListAllAsReadOnly().FirstOrDefault()?.MSetupInfo;
            if (this.targetPrinter is not null && msetup is not null)
            {
                SupportIF support1 = SupportIF.None;
                SupportIF support2 = SupportIF.None;
                SupportIF support3 = SupportIF.None;
                foreach (var step in msetup.StepList)
                {
                    // Step 1003 maps to Wireless, 1004 to Wired and 1005 to Usb. A
                    // parameter of ORDER1, ORDER2 or ORDER3 puts that interface into slot 1, 2 or
                    // 3. NONE and any other value leave the slots alone, and a later step writing
                    // the same slot overwrites an earlier one.
                    if (step.StepNumber == "1003")
                    {
                        switch (step.Parameter)
                        {
                            case "NONE":
                                break;

                            case "ORDER1":
                                support1 = SupportIF.Wireless;   // AIF
                                break;

                            case "ORDER2":
                                support2 = SupportIF.Wireless;   // AIF
                                break;
                            case "ORDER3":
                                support3 = SupportIF.Wireless;   // AIF
                                break;
                        }
                    }

                    if (step.StepNumber == "1004")
                    {
                        switch (step.Parameter)
                        {
                            case "NONE":
                                break;

                            case "ORDER1":
                                support1 = SupportIF.Wired;   // BIF
                                break;

                            case "ORDER2":
                                support2 = SupportIF.Wired;   // BIF
                                break;

                            case "ORDER3":
                                support3 = SupportIF.Wired;   // BIF
                                break;
                        }
                    }

                    if (step.StepNumber == "1005")
                    {
                        switch (step.Parameter)
                        {
                            case "NONE":
                                break;

                            case "ORDER1":
                                support1 = SupportIF.Usb;   // DIF
                                break;

                            case "ORDER2":
                                support2 = SupportIF.Usb;   // DIF
                                break;

                            case "ORDER3":
                                support3 = SupportIF.Usb;   // DIF
                                break;
                        }
                    }
                }

                // Empty slots are skipped, so the list keeps priority order with no gaps. For
                // example, 1003 ORDER2, 1004 ORDER1 and 1005 NONE produce Wired then
                // Wireless, and the method returns Success.
                if (support1 != SupportIF.None)
                {
                    this.targetPrinter.SupportIFPriorityList.Add(support1);
                }

                if (support2 != SupportIF.None)
                {
                    this.targetPrinter.SupportIFPriorityList.Add(support2);
                }

                if (support3 != SupportIF.None)
                {
                    this.targetPrinter.SupportIFPriorityList.Add(support3);
                }
            }

            // Success means at least one interface was found. A printer whose steps are all NONE
            // leaves the list empty and yields Failure.
            if (this.targetPrinter?.SupportIFPriorityList.Count > 0)
            {
                return ViewProcessResult.Success;
            }
            else
            {
                return ViewProcessResult.Failure;
            }
        }

        /// <summary>
        /// 現在のターゲットプリンタのEINKのIF付加情報から
        /// WiFiサポートしているIF一覧を作成する。
        /// </summary>
        public void SetWifiIFSupportInfoOfTargetPrinter()
        {
            this.targetPrinter?.SupportWifiPriorityList.Clear();
            var msetup = StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>()
                        .ListAllAsReadOnly().FirstOrDefault()?.MSetupInfo;
            if (this.targetPrinter is not null && msetup is not null)
            {
                SupportWifiIF support1 = SupportWifiIF.None;
                SupportWifiIF support2 = SupportWifiIF.None;
                foreach (var step in msetup.StepList)
                {
                    // 2.4GHz-> WPS対応,5GHz-> WPS対応はINFRAの優先順に影響されない
                    // それぞれWPS,非WPSと捉える
                    if (step.StepNumber == "1004")
                    {
                        // Any ORDER value on step 1004 marks Infra (WPS), because the slot number
                        // is not used here. Step 1006 matters only with SUPPORT, which selects
                        // Direct.
                        switch (step.Parameter)
                        {
                            case "ORDER1":
                            case "ORDER2":
                            case "ORDER3":
                                support1 = SupportWifiIF.Infra;
                                break;

                            case "NONE":
                                break;
                        }
                    }

                    // 即時設定限定
                    if (step.StepNumber == "1006")
                    {
                        switch (step.Parameter)
                        {
                            case "SUPPORT":
                                support2 = SupportWifiIF.Direct;
                                break;

                            case "NONE":
                                break;
                        }
                    }
                }

                // Direct is added only after Infra. With 1004 NONE and 1006 SUPPORT the list stays
                // empty; with 1004 ORDER3 and 1006 SUPPORT it becomes Infra then Direct.
                if (support1 != SupportWifiIF.None)
                {
                    this.targetPrinter.SupportWifiPriorityList.Add(support1);

                    if (support2 != SupportWifiIF.None)
                    {
                        this.targetPrinter.SupportWifiPriorityList.Add(support2);
                    }
                }
            }
        }

        /// <summary>
        /// 特定のCLSプリンタを検出する際にはこのメソッドを通じて検出したプリンタを保持
        /// </summary>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>CLS プリンタと、指定プリンタが対応している場合、メッセージ無しで処理継続へ</returns>
        public IESetupPrinter DetectSpecificClsPrinter(CancellationTokenSource cancelToken)
        {
            // ここでCLSプリンタは選ばれているのでその中から指定プリンタを検出
            if (this.connectionUseCase.SearchClsPrintersAndAps(cancelToken) != SearchResult.Completed)
            {
                // Cancel and Failure from the CLS search both give null, so a caller cannot tell
                // them apart from this result.
                return null;
            }

            // Matches are read from DetectedAllPrinters, which the search filled through the
            // collection-changed handler. Without a target, the first supported CLS printer is
            // returned. With a target, the printer must also be the same printer as the target.
            return this.TargetPrinter is null
                ? this.DetectedAllPrinters.FirstOrDefault(mp => mp.IsDetectedAsClsPrinter && !mp.IsUnsupported)
                : this.DetectedAllPrinters.FirstOrDefault(mp => mp.IsDetectedAsClsPrinter && !mp.IsUnsupported && mp.IsSamePrinter(this.targetPrinter));
        }

        /// <summary>
        /// 未対応プリンタ検出済み情報からCLS接続が可能か確認
        /// 接続可能であればそのプリンタオブジェクトを上げる
        /// </summary>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>CLS プリンタ</returns>
        public IESetupPrinter DetectSpecificClsPrinterWithUnsupport(CancellationTokenSource cancelToken)
        {
            // The strict search runs first. Only when it returns nothing is a CLS printer flagged
            // as unsupported accepted, and this fallback does not compare that printer with the
            // target.
            var detectedPrinter = this.DetectSpecificClsPrinter(cancelToken);
            if (detectedPrinter is not null)
            {
                return detectedPrinter;
            }

            // CLS判定で対応ネットワーク/V3以下が一致するものだけを検出していたせいで接続元検出がないことがある。
            return this.DetectedAllPrinters.FirstOrDefault(mp => mp.IsDetectedAsClsPrinter && mp.IsUnsupported);
        }

        /// <summary>
        /// ターゲットプリンタをIJNetworkからUSBに設定する。
        /// </summary>
        /// <returns>設定の成功・失敗</returns>
        public bool SetTargetPrinterAsUsb()
        {
            // Only the stored printer switches to the USB variant, and TargetPrinter keeps its own
            // object. False means the target has no IUsbPrinter.
            if (this.TargetPrinter.UsbPrinter is IUsbPrinter usbPrinter)
            {
                StorageFactory.GetSharedInstance<IPrinter>()
                    .RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>()
                    .Add(usbPrinter);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cls誘導条件
        /// 「事前OS判定」
        /// </summary>
        /// <returns>CLS誘導条件結果</returns>
        public AppCLSInductionResult IsInductionToCLSBeforeSelectIF()
        {
            // The lower use case fills nic and ap alongside the result. They are kept only for
            // Executable, so any other result leaves ExecuteClsNic and ApConnectedBeforeCls as
            // earlier calls set them.
            var result = this.connectionUseCase.CheckExecutableAutoCLS(out INic nic, out IAccessPoint ap);
            if (result == CLSInductionResult.Executable)
            {
                this.ExecuteClsNic = nic;
                // A null ap is stored as null rather than wrapped in ESetupAccessPoint.
                this.ApConnectedBeforeCls = ap is not null ? new ESetupAccessPoint(ap)
                    : null;
            }

            return ConvertToMsCLSInductionResult(result);
        }

        /// <summary>
        /// Cls誘導条件、「事後条件」
        /// AIFまたはBIFが使用できるか判定
        /// </summary>
        /// <returns>CLS誘導条件結果</returns>
        public AppCLSInductionResult IsInductionToCLSAfterSelectIF()
        {
            // Follows the same storing rule as the check before interface selection, but uses the
            // manual CLS check of the lower use case.
            var result = this.connectionUseCase.CheckExecutableManualCLS(out INic nic, out IAccessPoint ap);
            if (result == CLSInductionResult.Executable)
            {
                this.ExecuteClsNic = nic;
                this.ApConnectedBeforeCls = ap is not null ? new ESetupAccessPoint(ap) : null;
            }

            return ConvertToMsCLSInductionResult(result);
        }

        /// <summary>
        ///ブロックプロダクト化（EPFアレンジ）
        /// ブロックプロダクトを対処したPIJからのアップデートパターンがないかを判定
        /// </summary>
        /// <returns>
        ///true -> ブロックプロダクトを対処したPIJからのアップデートパターンが存在する
        ///false -> ブロックプロダクトを対処したPIJからのアップデートパターンが存在しない
        ///</returns>
        public bool IsBlockProductExisted(string deviceID = null)
        {
            // Without an argument, the device ID comes from the last printer in shared storage,
            // which normally holds only the current target. An empty storage gives a null device
            // ID.
            if (deviceID is null)
            {
                deviceID = ((IReadOnlyStorage<IPrinter>)StorageFactory.GetSharedInstance<IPrinter>())
                    .ListAllAsReadOnly()
                    .LastOrDefault()?
                    .DeviceID;
            }

            // The block entry is found in three steps: the first device info in storage, then its
            // residence whose ID equals the market setting ignoring case, then in it the device
            // whose model name equals deviceID. A missing level at any step gives null and so
            // false.
            var block = StorageFactory.GetSharedInstanceAsReadOnly<IESetupDeviceInfo>().ListAllAsReadOnly().FirstOrDefault()?
                    .Residences?
                    .Where(d => d.ResidenceId.ToLowerInvariant() == AppModelSettings.Market.ToLowerInvariant())
                    .FirstOrDefault()?
                    .DeviceList?
                    .Where(d => d.ModelName == deviceID)
                    .FirstOrDefault();

            if ((block is null)
                || (block.BlockProductList.Count == 0))
            {
                return false;
            }

            // OSのビット数に合わせたアンインストールのレジストリ情報を取得する
            var regkeyView = RegistryView.Registry64;
            // The view follows the bit count of the operating system, so on a 64-bit system the
            // 64-bit uninstall keys are read even from a 32-bit process.
            if (!Environment.Is64BitOperatingSystem)
            {
                regkeyView = RegistryView.Registry32;
            }

            string regkeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            string[] installedInfo = null;
            try
            {
                // Any failure opening the keys is caught and answered with false. This includes a
                // missing Uninstall subkey, which leaves regkey2 null.
                using (RegistryKey regkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, regkeyView))
                using (RegistryKey regkey2 = regkey.OpenSubKey(regkeyName))
                {
                    installedInfo = regkey2.GetSubKeyNames();
                }
            }
            catch
            {
                return false;
            }

            if (installedInfo is null)
            {
                return false;
            }

            // Each block product is matched by its GUID against the uninstall subkey names using
            // exact, case-sensitive string comparison. The first installed product that blocks
            // ends the search with true.
            foreach (var blockProduct in block.BlockProductList)
            {
                if (installedInfo.Contains(blockProduct.ProductGuid))
                {
                    // バージョン指定なし
                    if (string.IsNullOrEmpty(blockProduct.UnblockVersion))
                    {
                        // Without an unblock version, any installed copy of the product blocks
                        // setup.
                        return true;
                    }

                    // バージョン指定あり（キーを再作成）
                    string subkeyName = regkeyName + @"\" + blockProduct.ProductGuid;

                    // With an unblock version, the installed version stored under that product's
                    // own uninstall key decides, read through the same registry view.
                    if (this.IsBlockVer(blockProduct.UnblockVersion, subkeyName, regkeyView))
                    {
                        return true;
                    }
                }
            }

            // Reached when no listed product is installed, or when every installed one is at or
            // above its unblock version.
            return false;
        }

        /// <summary>
        /// 位置情報サービス拒否チェック。
        /// （1850）
        /// </summary>
        /// <returns>位置情報サービスが拒否されているか（CheckResult.Trueなら拒否されている）</returns>
        public bool IsDeniedLocationService() => this.connectionUseCase?.IsDeniedLocationService() ?? false;

        /// <summary>
        /// 位置情報サービスの設定ページを開く
        /// </summary>
        public void OpenLocationService() => this.connectionUseCase?.OpenLocationService();

        /// <summary>
        /// 管理者権限アカウントチェック.
        /// 管理者権限でログインのアカウントかをチェック
        /// </summary>
        /// <returns>結果</returns>
        public bool IsAdminAccount()
        {
            if (AppModelSettings.LoginUserAccount == AccountType.Admin)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// PDLが選択可能かどうかをチェックする。
        /// （V4_0_0_5アレンジ）
        /// （2071）
        /// </summary>
        /// <returns></returns>
        public bool IsAvailablePDLSelection()
        {
            // Only the first stored printer is examined, and selection is offered only when that
            // printer is an infra printer.
            var memoryPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault();

            // インフラ・ダイレクトを場合のみ、PDLを選択できるように設定
            if (memoryPrinter is IInfraPrinter)
            {
                string deviceId = string.Empty;
                // The device ID comes from the target printer when one is set, and otherwise from
                // the stored printer.
                if (this.targetPrinter is null)
                {
                    deviceId = memoryPrinter?.DeviceID;
                }
                else
                {
                    deviceId = this.targetPrinter.DeviceID;
                }

                // Uses the same market and model lookup as the block-product check. No matching
                // entry means no choice is offered.
                var block = StorageFactory.GetSharedInstanceAsReadOnly<IESetupDeviceInfo>().ListAllAsReadOnly().FirstOrDefault()?
                    .Residences?
                    .Where(d => d.ResidenceId.ToLowerInvariant() == AppModelSettings.Market.ToLowerInvariant())
                    .FirstOrDefault()?
                    .DeviceList?
                    .Where(d => d.ModelName == deviceId)
                    .FirstOrDefault();

                if (block is null)
                {
                    return false;
                }

                // More than one model name lets the user choose: two names give true, while one
                // name or none give false.
                return block.MdlNameList.Count > 1;
            }

            return false;
        }

        /// <summary>
        /// 対象プリンターが存在しようが、存在しなかろうが、USB やネットワークでプリンターを探しても見つからない場合にエラー終了とする場合に呼び出す
        /// </summary>
        public void ErrorExitAction()
        {
            // Only a launch driven by the JSON parameters records the SETUPFAIL result; otherwise
            // the method does nothing.
            if (ESetupJsonHandler.IsLaunchFromUluru)
            {
                ESetupJsonHandler.SetJsonParamResult(UluruResultType.SETUPFAIL);
            }
        }
        #endregion

        #region 拡張ロジック・メソッド
        #region プリパラ -> 接続ビュー共通メソッド

        /// <summary>
        /// アプリケーションにとってのブロック対象かを確認する。
        /// </summary>
        /// <param name="unblockVer">アンブロックバージョン</param>
        /// <param name="keyname">アンインストールキーのパス情報</param>
        /// <param name="registryView">32bitか64bitのキーか指定</param>
        /// <returns>指定バージョン以前は true を返す</returns>
        private bool IsBlockVer(string unblockVer, string keyname, RegistryView registryView)
        {
            Version unblockverInfo;
            try
            {
                // An unblock version that Version cannot parse disables the check for this
                // product, so that product is not reported as blocking.
                unblockverInfo = new Version(unblockVer);
            }
            catch
            {
                // 文字列からバージョン情報が作成できなかった場合はフィルタを無視
                return false;
            }

            Version checkverInfo;
            try
            {
                string checkverStr;
                using (RegistryKey regkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
                using (RegistryKey regkey2 = regkey.OpenSubKey(keyname))
                {
                    // The installed version is read from the Version value of the product's
                    // uninstall key.
                    checkverStr = (string)regkey2.GetValue("Version");
                }

                checkverInfo = new Version(checkverStr);
            }
            catch (FormatException)
            {
                /*
                 * バージョン情報があり、バージョンが
                 * ブロックバージョンのフォーマットに合致しなかった場合、
                 * ケアレスミス事例を踏まえ、アンブロック情報の見ないで
                 * ブロックリストプロダクトがインストールされていると判定
                 */
                return true;
            }
            catch
            {
                // Other failures end here with false: a missing key leaves regkey2 null, a missing
                // value leaves checkverStr null, and a value that is not a string fails the cast.
                return false;
            }

            // ブロック対象かを返す
            // || ブロック則となっているが、Version.ComoareTo()メソッドの結果 < で合っている。
            return checkverInfo.CompareTo(unblockverInfo) < 0;
        }

        /// <summary>
        /// 検索結果列挙型を返り値型に変換する
        /// （変換 MLogicHandler.Convert_MECtoVPR()）
        /// </summary>
        /// <param name="searchResult">検索結果列挙型</param>
        /// <returns>返り値タイプ</returns>
        private static ViewProcessResult ConvertToViewProcessResult(SearchResult searchResult)
        {
            // Completed, Error and Canceled map one to one. Any other search result counts as
            // Failure.
            switch (searchResult)
            {
                // MECtoVPR_LAN_LIST_ADD_MSG_PRINTER_LIST_ADD_SUCCESS
                case SearchResult.Completed:
                    return ViewProcessResult.Success;

                // MECtoVPR_LAN_LIST_ADD_MSG_PRINTER_LIST_FAILURE
                case SearchResult.Error:
                    return ViewProcessResult.Failure;

                // MECtoVPR_LAN_LIST_ADD_MSG_PRINTER_LIST_CANCEL
                case SearchResult.Canceled:
                    return ViewProcessResult.Cancel;

                // MECtoVPR_SENDON_LAN_LIST_ADDERR
                default:
                    return ViewProcessResult.Failure;
            }
        }

        /// <summary>
        /// CLS関連結果を返り値型に変換する
        /// （変換、 MLogicHandler.Convert_CTPtoVPR()）
        /// </summary>
        /// <param name="clsResult">CLS関連結果</param>
        /// <returns>返り値タイプ</returns>
        private static ViewProcessResult ConvertToViewProcessResult(CLSProcessResult clsResult)
        {
            // Both success values count as success: the AP search by the printer and the sending
            // of the AP information.
            // Every other CLS result is Failure.
            switch (clsResult)
            {
                // CTP_AP_SEND_SUCCESS, CTP_AP_SEND_WITHOUT_TCPIP4_SUCCESS
                case CLSProcessResult.ApSearchByPrinterSuccess:
                case CLSProcessResult.SendApInfoSuccess:
                    return ViewProcessResult.Success;

                // CTP_AP_SEND_FAILURE, CTP_AP_SEND_PASS_MISMATCH, CTP_WIFI2_AP_SEND_FAILURE 等
                default:
                    return ViewProcessResult.Failure;
            }
        }

        /// <summary>
        /// CLS切断結果結果を返り値型に変換する
        /// </summary>
        /// <param name="disconnectResult">CLS切断結果</param>
        /// <returns>返り値タイプ</returns>
        private static ViewProcessResult ConvertToViewProcessResult(CLSDisconnectResult disconnectResult)
        {
            switch (disconnectResult)
            {
                // Only the two success outcomes count as success. All other disconnect results
                // map to Failure.
                case CLSDisconnectResult.ReconnectApSuccess:
                case CLSDisconnectResult.DisconnectionSuccess:
                    return ViewProcessResult.Success;

                default:
                    return ViewProcessResult.Failure;
            }
        }

        /// <summary>
        /// 処理結果を返り値型に変換する
        /// </summary>
        /// <param name="isSuccess">処理結果</param>
        /// <returns>返り値タイプ</returns>
        private static ViewProcessResult ConvertToViewProcessResult(bool isSuccess)
        {
            // 処理結果が成功ならSuccess、失敗ならFailue
            return isSuccess ? ViewProcessResult.Success : ViewProcessResult.Failure;
        }

        /// <summary>
        /// CLS実行可否列挙型から誘起追加結果列挙型に変換する。
        /// </summary>
        /// <param name="inductionResult">CLS誘起結果</param>
        /// <returns>変換後の誘起結果</returns>
        private static AppCLSInductionResult ConvertToMsCLSInductionResult(CLSInductionResult inductionResult)
        {
            // Results with no counterpart in the view enum become Empty.
            switch (inductionResult)
            {
                case CLSInductionResult.Executable: return AppCLSInductionResult.Executable;
                case CLSInductionResult.Indeterminant: return AppCLSInductionResult.Indeterminant;
                case CLSInductionResult.NotExecutable: return AppCLSInductionResult.NotExecutable;
                default: return AppCLSInductionResult.Empty;
            }
        }

        /// <summary>
        /// 対象ネットワークプリンタの検索の共通処理。
        /// （2268・3182 MLogicOnline.IPTPrinterSearch.IPTPrinterSearchStep()）
        /// 対象プリンタが取れていないと処理はしない方針
        /// </summary>
        /// <param name="searchFunc">検索処理</param>
        /// <returns></returns>
        private bool SearchTargetNWPrinter(SearchTargetFunc searchFunc)
        {
            // 3182、2694で変数の初期化方法が異なる。
            // 3182は必ずTrargetが取れること前提で同じ基準プリンタで検索をしているが、
            // 2694はAPの再検索を行う前提でTargetが取れていなくても成功時に再設定することになる。
            IPrinter search1 = null;
            if (this.TargetPrinter is not null)
            {
                // LAUNCHから動作しいても，取得できたプリンタが対応機種ではなかった際は，何もせず検索結果Falseで返す
                if (ESetupJsonHandler.IsLaunchFromUluru
                    && this.TargetPrinter.IsUnsupported)
                {
                    return false;
                }

                search1 = this.TargetPrinter as IPrinter;
            }
            else
            {
                // ターゲットが存在しなかったら・・・
                search1 = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault();
                if (search1 is null)
                {
                    throw new NullReferenceException("Storage<IPrinter>が空です");
                }
            }

            var result = searchFunc(ref search1);

            if (result)
            {
                // （2311, 3209）共通
                StorageFactory.GetSharedInstance<IPrinter>()
                    .RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>()
                    .Add(search1);
            }

            return result;
        }

        /// <summary>
        /// アプリケーションではIFの区分けがあること考えられるため記載箇所を一番上に集約する。
        /// </summary>
        /// <returns>検索対象プリンタ</returns>
        private Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters.IPrinter ExtractTargetPrinterForConnectionCheckByIF()
        {
            // A null target, an unset SelectedIF or a missing variant all yield null, which
            // CheckTargetNetworkPrinterConnection turns into Failure.
            if (this.targetPrinter is null)
            {
                return null;
            }

            switch (this.SelectedIF)
            {
                case AppConnectAllIF.WifiInfra:
                    return this.TargetPrinter.WifiInfraPrinter == null
                        ? null : this.TargetPrinter.WifiInfraPrinter as IPrinter;

                case AppConnectAllIF.Wired:
                    return this.TargetPrinter.WiredInfraPrinter == null
                        ? null : this.TargetPrinter.WiredInfraPrinter as IPrinter;

                case AppConnectAllIF.WifiDirect:
                    return this.TargetPrinter.DirectPrinter == null
                        ? null : this.TargetPrinter.DirectPrinter as IPrinter;

                case AppConnectAllIF.Empty:
                default:
                    return null;
            }
        }

        /// <summary>
        /// 見つかったプリンタが追加されたときのイベント
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">イベント引数</param>
        private void DetectedAllPrinters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Reset are handled. Remove, Replace and Move events from the lower
            // collection leave DetectedAllPrinters unchanged, so it only grows until the next
            // reset.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var eachItem in e.NewItems)
                {
                    // Items that are not IPrinter are skipped. An accepted item must pass, in
                    // order, the ignore checks, the IPv6 filter, the target match and, for
                    // launches driven by the JSON parameters, the unsupported filter, before the
                    // duplicate check.
                    if (eachItem is IPrinter iPrinterObj)
                    {
                        if (this.IsIgnorePrinter(iPrinterObj))
                        {
                            // 無視対象のものはスキップ
                            break;
                        }

                        if (IsIPv6UnSupportPrinter(iPrinterObj))
                        {
                            break;
                        }

                        // ESetup用は作り直す
                        IESetupPrinter updatedPrinter = ESetupPrinter.CreateOrUpdate(iPrinterObj);

                        // ターゲットが取得されているかつ、取得されているデータと別のプリンタであれば除外する
                        if (this.TargetPrinter is not null && !this.TargetPrinter.IsSamePrinter(updatedPrinter))
                        {
                            break;
                        }

                        // Uluru経由で、対応機種ではないプリンターを検出したら検出しない（EPFアレンジ）
                        if (ESetupJsonHandler.IsLaunchFromUluru && updatedPrinter.IsUnsupported)
                        {
                            break;
                        }

                        // 同じプリンタは一度だけ追加する
                        if (this.hs_PrinterList.Add(updatedPrinter))
                        {
                            // HashSet.Add returns false when an equal printer is already held, so
                            // each printer reaches DetectedAllPrinters once until the next reset.
                            // Equality here is the printers' own equality.
                            this.DetectedAllPrinters.Add(updatedPrinter);
                        }
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A reset of the lower list clears the duplicate set and this list together and
                // calls ESetupPrinter.ClearInnerPrinters, so the next search starts from an empty
                // state.
                this.hs_PrinterList.Clear();
                this.DetectedAllPrinters.Clear();
                ESetupPrinter.ClearInnerPrinters();
            }
        }

        /// <summary>
        /// 無視対象のプリンターかを判定する。
        /// </summary>
        /// <param name="printer">検出したプリンター</param>
        /// <returns>無視するのかどうか</returns>
        private bool IsIgnorePrinter(Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters.IPrinter printer)
        {
            // 無視対象にCLSプリンタを追加するか
            if (this.IsIgnoreClsPrinter(printer))
            {
                // A CLS printer seen while no network adapter is connected is ignored before the
                // ignore lists are consulted.
                return true;
            }

            // 登録済プリンタは接続の追加処理を行わない
            return this.IsIgnoreDuplicates(printer);
        }

        /// <summary>
        /// 検出結果に対して、ループで処理する場合もあるため一つのメソッドで処理する。
        /// </summary>
        /// <param name="printer">オブジェクト</param>
        /// <returns>無視対象と一致した場合は true を返す。</returns>
        private bool IsIgnoreDuplicates(Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters.IPrinter printer)
        {
            // The comparison uses IsSamePrinter against both ignore lists. A printer therefore
            // counts as ignored when it is the same device as one already listed, even if it
            // arrives as a different object.
            if (this.IgnorePrinters.Count == 0)
            {
                return false;
            }

            foreach (var targetPrinter in this.IgnorePrinters)
            {
                if (((IPrinter)targetPrinter).IsSamePrinter(printer))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// CLSで検出したプリンタを除外するかを判定する。
        /// </summary>
        /// <param name="printer">検出したプリンタ</param>
        /// <returns>無視するなら True を返す。</returns>
        private bool IsIgnoreClsPrinter(Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters.IPrinter printer)
        {
            // For example, a CLS printer found while the wireless adapter is only enabled and no
            // wired adapter is connected is ignored. Once either adapter is connected, the printer
            // is kept.
            return printer is IClsPrinter
                // WifiNicが接続されていない場合で
                && this.LatestWifiNicState != WifiNicState.Connected
                // かつ、有線LANも接続されていない場合は無視対象
                && this.LatestWiredNicState != WiredNicState.Connected;
        }

        /// <summary>
        /// 本体の IP アドレスが IPv6 の場合、対象外とする（S1-12_メッセージ表示しない_2503-1007）
        /// </summary>
        /// <param name="printer">検出したプリンタ</param>
        /// <returns>対象外にするのかどうか</returns>
        private static bool IsIPv6UnSupportPrinter(Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters.IPrinter printer)
        {
            // Only infra printers are checked for an address here. USB and other printers, and an
            // infra printer with no address, are never excluded.
            if (printer is IInfraPrinter iPrinter)
            {
                if (iPrinter.IPAddress?.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Ulurから起動時に利用するターゲットプリンター設定
        /// </summary>
        private void SetTargetPrinterForUluruFlow()
        {
            // Ulurのパラメーターで指定したIPから、ターゲットプリンターを設定 _Issue_#1160_visio_2022_01_24
            var uluruPrinter = new ESetupUluruPrinter(ESetupJsonHandler.JsonParamDeviceID, ESetupJsonHandler.JsonParamSerial);
            // The printer is built only from the device ID and serial in the JSON parameters.
            // Assigning TargetPrinter also replaces the shared storage with this printer.
            var searchInfo = ESetupPrinter.CreateOrUpdate(uluruPrinter);
            this.TargetPrinter = searchInfo;
        }
        #endregion

        /// <summary>
        /// 検索対象プリンタで検索を行うデリゲート
        /// </summary>
        /// <param name="printer">検索対象プリンタ</param>
        /// <param name="filter">フィルタ</param>
        /// <returns>検索処理が成功のなら True を返す。</returns>
        private delegate bool SearchTargetFunc(ref IPrinter printer, Predicate<IInfraPrinter> filter = null);
        #endregion
    }
}
