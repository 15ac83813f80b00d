/*
 * Drives a cableless printer setup from the PC side. It lists network adapters, scans nearby
 * access points and sorts each into a printer or a plain AP, then connects the PC straight to the
 * chosen printer's network. From there it has the printer scan for APs and sends it the
 * infrastructure settings before moving the PC back to a normal AP. Three native wrappers from the
 * constructor's list do the work: the interface wrapper for adapter, scan and connect calls, the
 * setup wrapper for talking to the printer, and the API wrapper for adapter state, internet and
 * location-service checks. Scan results are pushed through the callback properties rather than
 * returned, so those callbacks must be set before scanning. InitializeCls stores the adapter, the
 * earlier AP and the target printer that most later calls read, and ConnectClsPrinter then stores
 * the printer address used by every later printer query.
 */
using Selnevel.EP.Setup.Core.Factories;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace Selnevel.EP.Setup.Core.Services
{
    /// <summary>
    /// Cablelessセットアップに関するサービスを提供します。
    /// </summary>
    public class EPCablelessSetupService : Selnevel.IJ.Common.Core.ModelBase.ServiceBase, ICablelessSetupService
    {
        //==================================================
        //　定数定義
        //==================================================
        #region 定数
        private static readonly int DOT11MODE_INFRA = 4;
        /// <summary>
        /// DHCP_ON and IPV6_ON are written, together with DOT11MODE_INFRA, into every infra info
        /// that SetSendInfraInfo prepares for the printer.
        /// </summary>
        private static readonly int DHCP_ON = 1;
        private static readonly int IPV6_ON = 1;
        /// <summary>
        /// ConvertToInfraAuthentication returns this for any authentication it does not map, and
        /// SetSendInfraInfo reports failure when it sees it, so nothing is sent.
        /// </summary>
        private const int AUTH_UNKNOWN = -1;
        private const int AUTH_NONE = 3;
        private const int AUTH_WPA2MIX_PSK = 11;
        private const int AUTH_WPA3_SAE = 15;
        private const int AUTH_WPA2_WPA3MIX_PSK = 17;
        /// <summary>
        /// Character limits for the passkey fields written in SetSendInfraInfo. A WPA/WPA2 password
        /// of 65 or more characters is cut to its first 65, and a WPA3-SAE one of 256 or more is
        /// cut to its first 256.
        /// </summary>
        private const int CNWIDSS_WPA2_PASS_SIZE = 65;
        private const int CNWIDSS_WPA3_PASS_SIZE = 256;
        #endregion 定数

        //==================================================
        //　メンバ変数定義
        //==================================================
        #region メンバ変数

        /// <summary>
        /// WIDIをラップしたオブジェクト。
        /// </summary>
        private readonly ICnwidifWrapper cnwidifWrapper;

        /// <summary>
        /// WIDSをラップしたオブジェクト。
        /// </summary>
        private readonly ICnwidssWrapper cnwidssWrapper;

        /// <summary>
        /// WWAPIをラップしたオブジェクト。
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// プリンターがサポートしている周波数。
        /// </summary>
        private SupportFrequencyBand frequencyOfPrinter = SupportFrequencyBand.Empty;
        #endregion メンバ変数

        //==================================================
        //　プロパティ定義
        //==================================================
        #region プロパティ
        /// <summary>
        /// 操作対象のClsプリンター情報を取得・設定します。
        /// </summary>
        public IClsPrinter TargetClsPrinter { get; set; }

        /// <summary>
        /// Cls検索のコールバック処理を取得・設定します。
        /// </summary>
        public Action<IPrinter> SearchClsCallBackAction { get; set; }

        /// <summary>
        /// NIC情報取得のコールバック処理を取得・設定します。
        /// </summary>
        public Action<INic> GetNicInfoCallBackAction { get; set; }

        /// <summary>
        /// SSID検索のコールバック処理を取得・設定します。
        /// </summary>
        public Action<IAccessPoint> SearchApCallBackAction { get; set; }

        /// <summary>
        /// プリンターによるAP検索のコールバック処理を取得・設定します。
        /// </summary>
        public Action<IAccessPoint> SearchApByPrinterCallBackAction { get; set; }

        /// <summary>
        /// プリンターがサポートしている周波数を返却します
        /// </summary>
        public SupportFrequencyBand FrequencyOfPrinter
        {
            get
            {
                // The band is read from the printer only while the cached value is Empty. Once a
                // defined band is stored it is reused until InitializeCls sets another printer. A
                // failed GetInfo or an undefined band value leaves it Empty, so the next access asks
                // the printer again.
                if (frequencyOfPrinter == SupportFrequencyBand.Empty)
                {
                    // Reading the band needs TargetClsPrinter set, because its address and MAC are
                    // passed to GetInfo. When ExecuteClsNic is unset, adapter index 0 is passed.
                    if (cnwidssWrapper != null)
                    {
                        // InstallerSystem上がっているプリンターだと Band2_4GHz となる
                        // Cls非サポート機でも Band2_4GHz となる
                        // Cls復旧時に正確な周波数を使用したいので、CLS対応機であることをチェックしてから周波数を取得する
                        if (cnwidssWrapper.GetInfo(TargetClsPrinter.IPv4AddressStr, TargetClsPrinter.MacAddress, ExecuteClsNic?.NicIndex ?? 0, out ICnwidssSetupProtocolInfo protocolInfo) == CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
                        {
                            if (Enum.IsDefined(typeof(SupportFrequencyBand), protocolInfo.Dot11InfraSupportFrequencyBand))
                            {
                                frequencyOfPrinter = (SupportFrequencyBand)protocolInfo.Dot11InfraSupportFrequencyBand;
                            }
                        }
                    }
                }

                return frequencyOfPrinter;
            }
        }

        // ◆[C#特有対応]各メソッドの引数で対象のAPやPCが色々とかわる（CLS接続前のAP、CLSプリンター前提のAP、ユーザーが選択したAP）ので、フィールドで管理してゆきルまでを極力さける。

        /// <summary>
        /// CLS接続前のAP情報を取得・設定します。
        /// </summary>
        public IAccessPoint ApConnectedBeforeCls { get; set; }

        /// <summary>
        /// CLS設定用に選択されたAP情報を取得・設定します。
        /// </summary>
        public IAccessPoint ApSelectedForCls { get; set; }

        /// <summary>
        /// CLS設定のターゲットとなるAP情報を取得します。
        /// </summary>
        /// <remarks>
        /// ApSelectedが設定されていればその情報を。未設定ならApConnectedBeforeClsの情報を返却します。
        /// </remarks>
        public IAccessPoint TargetClsAp
        {
            get
            {
                // The selected AP wins. When none is selected, as right after InitializeCls, the
                // AP the PC used before CLS is the target. The result is null when neither is set.
                return ApSelectedForCls ?? ApConnectedBeforeCls ?? null;
            }
        }

        /// <summary>
        /// CLS接続に使用するNic情報を取得します。
        /// ここで取得するNicは、NIC情報画面で選択されたEthernetアダプタか、
        /// Cls接続前に接続していたNicとして渡されたWifiアダプタのいずれか。
        /// </summary>
        private INic ExecuteClsNic { get; set; }

        /// <summary>
        /// WIDSの拡張APサーチが利用可能化を。
        /// </summary>
        private bool? IsSupportApSearchWithParams { get; set; }
        #endregion プロパティ

        /// <summary>
        /// Each wrapper field takes the first object in the list that implements its interface,
        /// wrapped by LoggerFactory.CreateAutoLogger. When the list holds no such object the lookup
        /// yields null, which is why many methods test the wrapper fields before using them.
        /// </summary>
        public EPCablelessSetupService(System.Collections.Generic.IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            this.cnwidifWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwidifWrapper) as ICnwidifWrapper);
            this.cnwidssWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwidssWrapper) as ICnwidssWrapper);
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        #region ICablelessSetupServiceのメソッド群
        /// <summary>
        /// CLSプリンターとAP情報を検索し、更新したACS情報を利用元に返却します。
        /// </summary>
        public bool SearchClsAndAps()
        {
            // GetAllNics also reports each adapter through GetNicInfoCallBackAction, so the UI
            // receives the adapter list even when the search below is skipped.
            IEnumerable<INic> nicList = this.GetAllNics();

            // 有効な無線LANのNicがない場合、CLS検索の準備ができないので検索しない。
            if (!nicList.ToList().Exists(n => n.NicType == NicType.Wifi && n.IsEnabled))
            {
                return false;
            }

            // APとClsプリンターは無線LANのNicで検索する。
            this.SearchAllApAndClsPrinters(nicList);
            // True only means a search was run. Found APs and printers reach the caller through
            // SearchApCallBackAction and SearchClsCallBackAction, not through this value.
            return true;
        }

        /// <summary>
        /// 有効なNIC情報を一覧で取得します。
        /// </summary>
        public IEnumerable<INic> GetAllNics()
        {
            var nicList = new List<INic>();

            // WIDIが上手く置けなければ、取得不可とする。
            if (this.cnwidifWrapper == null)
            {
                return nicList;
            }

            // When the interface wrapper returns no list, the method returns an empty list without
            // consulting the API wrapper.
            this.cnwidifWrapper.GetIfInfo(out List<ICnwidifIfInfo> cnwidifIfInfoList);
            if (cnwidifIfInfoList != null)
            {
                // CnwwApi情報を取得して、WIDIから取得できない情報を補う
                this.cnwwapiWrapper.CnwwapiGetAdaptersInfo(out List<ICnwwapiNicInfo> cnwwapiNicInfoList);

                foreach (var cnwidifIfInfo in cnwidifIfInfoList)
                {
                    // Only wired adapters get a connection state here. It is looked up in the API
                    // wrapper's list by matching NicIndex to IfIndex, and when several entries
                    // match, the last one wins. Wireless adapters are passed false.
                    bool isConnect = false;

                    // WIDIでは有線かどうかを判別できないので、CnwwApiで取得した情報を利用する
                    if (cnwidifIfInfo.IsWlan == false)
                    {
                        if (cnwwapiNicInfoList != null)
                        {
                            foreach (var cnwwapiNicInfo in cnwwapiNicInfoList)
                            {
                                if (cnwwapiNicInfo.NicIndex == cnwidifIfInfo.IfIndex)
                                {
                                    isConnect = cnwwapiNicInfo.IsConnect;
                                }
                            }
                        }
                    }

                    var nic = NicFactory.CreateNic(cnwidifIfInfo, isConnect);
                    // The callback runs before the null check, so it receives every result of
                    // NicFactory.CreateNic, null included, and it must be set before this method
                    // runs. Only non-null adapters go into the returned list.
                    this.GetNicInfoCallBackAction.Invoke(nic); // UI表示用
                    if (nic != null)
                    {
                        nicList.Add(nic);
                    }
                }
            }

            return nicList;
        }

        /// <summary>
        /// 引数に与えられたAp情報にて、周波数帯が機器の対応周波数帯と異なるか判定します
        /// </summary>
        /// <returns>
        /// true: 不一致
        /// false: ２周波共有対応 OR apListがnull OR APの周波数が不明 OR 周波数帯が機器の対応周波数帯と同じ
        /// </returns>
        public bool IsMismatchFrequency(List<IAccessPoint> apList)
        {
            if (apList == null)
            {
                // どちらにしろnullのならSSID入力画面で弾く
                CrossModelHandler.TraceLog("apList is null");
                return false;
            }

            // Returns false at the first AP whose band suits the printer, so true means every AP
            // failed IsMatchFrequency. Example: the printer supports only 2.4 GHz and the APs are
            // 5 GHz then 2.4 GHz; the second matches, so the result is false. An empty list never
            // enters the loop and gives true.
            foreach (var ap in apList)
            {
                if (this.IsMatchFrequency(ap.Frequency))
                {
                    // 一つでも周波数帯が機器の対応周波数帯と同じなら不一致画面にもっていかない
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// ターゲットとなるClsとの接続処理をWidss経由で実行します。
        /// </summary>
        public bool ConnectClsPrinter()
        {
            // ExecuteClsNic and TargetClsPrinter come from InitializeCls, so that call must come
            // first.
            if (ExecuteClsNic == null || TargetClsPrinter == null || cnwidssWrapper == null)
            {
                CrossModelHandler.TraceLog("Required Property is null");
                return false;
            }

            CnwidssError result;
            string ipAddress;
            // The adapter's DHCP state picks which connect call runs. Both join the adapter at
            // NicIndex to the printer's SSID with its MAC and return an address string.
            if (ExecuteClsNic.IsDhcpEnable)
            {
                // IPアドレスが保持されている状態でCLS接続でIPアドレスが変わらない
                result = cnwidssWrapper.ConnectCLSWithoutDhcpChange((int)ExecuteClsNic.NicIndex, ((IAccessPoint)TargetClsPrinter).Ssid, TargetClsPrinter.MacAddress, out ipAddress);
            }
            else
            {
                // NicがDHCPが無効なStatic状態だと、[-17]が戻る。
                // おそらく、APのDHCPで払い出される形でのIPならOKで、Configで設定されている値だとNGだと思われ。
                result = cnwidssWrapper.ConnectCLS((int)ExecuteClsNic.NicIndex, ((IAccessPoint)TargetClsPrinter).Ssid, TargetClsPrinter.MacAddress, out ipAddress);
                if(result == CnwidssError.CNWIDSS_ERROR_CODE_ENABLE_DHCP)
                {
                    // This DHCP-related error is only logged; it still counts as an ordinary
                    // failure below.
                    CrossModelHandler.TraceLog("ConnectCLS cannot be changed dhcp settings");
                }
            }

            // On any failure the stored printer address is left unchanged.
            if (result != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            // ConnectCLSの引数と戻り値の型（string型）を合わせるために文字列がアドレスと仮定して処理
            this.TargetClsPrinter.IPv4AddressStr = ipAddress;

            // The stored address is passed by FrequencyOfPrinter, SendInfraInfoToPrinter,
            // ApSearchWithParams and GetApSearchResult, so from here on they talk to the printer
            // at its new address.
            return true;
        }

        /// <summary>
        /// フィールド情報を初期化します。
        /// </summary>
        public bool InitializeCls(INic executeClsNic, IAccessPoint apConnectedBeforeCls, IClsPrinter clsPrinter)
        {
            // Only the adapter is required. A null AP or printer is stored as given.
            if(executeClsNic == null)
            {
                CrossModelHandler.TraceLog("executeClsNic is null");
                return false;
            }
            // モデル層から渡されるフィールド情報を設定
            this.ExecuteClsNic = executeClsNic;
            this.ApConnectedBeforeCls = apConnectedBeforeCls;
            this.TargetClsPrinter = clsPrinter;
            // Clearing the cached band makes the next FrequencyOfPrinter read ask the new printer.
            // IsSupportApSearchWithParams is not reset, so a value recorded by ApSearchWithParams
            // for an earlier printer stays in effect.
            this.frequencyOfPrinter = SupportFrequencyBand.Empty;

            // Cls実行前(初期化時)は選択されたApは存在しないものとする
            this.ApSelectedForCls = null;

            return true;
        }

        /// <summary>
        /// インターネットアクセスの有無を判定します。
        /// </summary>
        public bool IsInternetEnabled()
        {
            // Without the API wrapper the answer is false, the same as having no internet access.
            if (this.cnwwapiWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwwapiWrapper is null");
                return false;
            }

            return this.cnwwapiWrapper.CnwwapiIsInternetEnabled();
        }

        /// <summary>
        /// APの個別検索を実行します。
        /// </summary>
        public CLSApSearchResult DesignatedAPSearch(IAccessPoint targetAp)
        {
            // Checks run in this order: null target, then a printer already known not to support
            // parameterized search, then a band mismatch. A null support flag means the search was
            // never tried, and it does not block the search.
            if (targetAp == null)
            {
                CrossModelHandler.TraceLog("targetAp is null");
                return CLSApSearchResult.Failed;
            }
            else if (this.IsSupportApSearchWithParams == false)
            {
                return CLSApSearchResult.NotSupportSearchWithParams;
            }
            else if (!this.IsMatchFrequency(targetAp.Frequency))
            {
                return CLSApSearchResult.NotSupportFrequency;
            }

            // Runs a printer-side search for this one SSID and channel. A
            // NotSupportSearchWithParams or Failed result is passed back unchanged.
            var result = this.ApSearchWithParams(targetAp);
            if (result != CLSApSearchResult.Success)
            {
                return result;
            }

            // After a successful search, the printer's result list is read and usable APs are
            // pushed through SearchApByPrinterCallBackAction. Success is returned only when that
            // read also succeeds.
            return this.GetApSearchResult() ? CLSApSearchResult.Success : CLSApSearchResult.Failed;
        }

        /// <summary>
        /// APの全体検索を実行します。
        /// </summary>
        public bool FullApSearch()
        {
            // バーチャル対策
            if (this.IsSupportApSearchWithParams != false)
            {
                // A null target searches all SSIDs. Only Failed stops here;
                // NotSupportSearchWithParams still falls through to reading the printer's current
                // result list. Once the printer is known not to support the search, this step is
                // skipped and only the list is read.
                if (this.ApSearchWithParams(null) == CLSApSearchResult.Failed)
                {
                    return false;
                }
            }

            return this.GetApSearchResult();
        }

        /// <summary>
        /// CLS用AP情報の送信を実行します。
        /// </summary>
        public CLSProcessResult SendInfraInfoToPrinter(IAccessPoint targetAp, IAccessPoint detectApByPrinter)
        {
            if (targetAp == null)
            {
                CrossModelHandler.TraceLog("targetAp is null");
                return CLSProcessResult.CommunicationFailed;
            }
            if (detectApByPrinter == null)
            {
                CrossModelHandler.TraceLog("detectApByPrinter is null");
                return CLSProcessResult.CommunicationFailed;
            }
            if (cnwidssWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidssWrapper is null");
                return CLSProcessResult.CommunicationFailed;
            }
            // The printer's current infra settings are read first and then edited by
            // SetSendInfraInfo, so every field it does not touch is written back with the value
            // the printer already had. TargetClsPrinter must be set.
            if (cnwidssWrapper.GetInfo(TargetClsPrinter.IPv4AddressStr, TargetClsPrinter.MacAddress, ExecuteClsNic?.NicIndex ?? 0, out ICnwidssSetupInfraInfo infraInfo) != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS || infraInfo == null)
            {
                return CLSProcessResult.CommunicationFailed;
            }

            // Nothing is sent when the settings cannot be prepared.
            if (!this.SetSendInfraInfo(targetAp, detectApByPrinter, ref infraInfo))
            {
                return CLSProcessResult.CommunicationFailed;
            }

            // CLS時もcnwidss_default_timeoutでタイムアウトを実施
            if (cnwidssWrapper.SetInfo(TargetClsPrinter.IPv4AddressStr, TargetClsPrinter.MacAddress, 0, infraInfo, ExecuteClsNic?.NicIndex ?? 0) == CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return CLSProcessResult.SendApInfoSuccess;
            }
            else
            {
                return CLSProcessResult.CommunicationFailed;
            }
        }

        /// <summary>
        /// PCのAPを一時的にCLSと同じSSIDに繋ぎ変えます
        /// </summary>
        /// <returns></returns>
        public CLSChangePCSsidResult ChangePCSsidToSelectedTemporary()
        {
            // This method and ChangePCSsidToSelected both connect the adapter to the selected AP,
            // using the password from GetPassword. They differ only in the isTemporary flag handed
            // on to ConnectAp, which is true here.
            if (this.ApSelectedForCls == null)
            {
                return CLSChangePCSsidResult.ConnectSelectedApFailed;
            }

            if (!this.DisconnectAndConnectApWithDhcpAssign(this.ApSelectedForCls?.Ssid, GetPassword(this.ApSelectedForCls), true))
            {
                return CLSChangePCSsidResult.ConnectSelectedApFailed;
            }

            return CLSChangePCSsidResult.ConnectSelectedApSuccess;
        }


        /// <summary>
        /// PCを選択したSSIDへ再接続します
        /// </summary>
        /// <returns></returns>
        public CLSReconnectPCSsidResult ChangePCSsidToSelected()
        {
            // Same steps as ChangePCSsidToSelectedTemporary, but the connection is made with
            // isTemporary false.
            if (this.ApSelectedForCls == null)
            {
                return CLSReconnectPCSsidResult.ReConnectSelectedApFailed;
            }

            // 新しいSSIDへ再接続
            if (!this.DisconnectAndConnectApWithDhcpAssign(this.ApSelectedForCls?.Ssid, GetPassword(this.ApSelectedForCls), false))
            {
                return CLSReconnectPCSsidResult.ReConnectSelectedApFailed;
            }

            return CLSReconnectPCSsidResult.ReConnectSelectedApSuccess;
        }

        /// <summary>
        /// PC接続のSSIDをCLS前に接続していたSSIDに戻します。
        /// </summary>
        public bool ReturnPCSsidToOriginal()
        {
            if (this.cnwidifWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidifWrapper is null");
                return false;
            }

            if (this.ExecuteClsNic == null)
            {
                CrossModelHandler.TraceLog("ExecuteClsNic is null");
                return false;
            }

            // With no earlier AP the adapter is just disconnected, and the method still reports
            // true.
            if (this.ApConnectedBeforeCls == null)
            {
                // 常時DHCPは関係なく、もともと何にも接続していない場合復帰できない。
                this.cnwidifWrapper.DisconnectAp(this.ExecuteClsNic.NicIndex);
                return true;
            }

            // The earlier AP's saved profile key is used as the password, and null is passed when
            // it has no profile. The connection is not temporary.
            if (!this.DisconnectAndConnectApWithDhcpAssign(this.ApConnectedBeforeCls?.Ssid, this.ApConnectedBeforeCls?.Profile?.Dot11Key))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// PC接続のAPをCLSプリンター接続しているAPと同一にします。
        /// </summary>
        public bool ConnectApToCLSPrinter()
        {
            // PCの接続先が既にCLSプリンターAPと同一だったら処理は不要
            if (this.ApConnectionCheck(this.TargetClsPrinter))
            {
                // ApConnectionCheck compares SSIDs only, across every adapter. The printer's BSSID
                // is not compared at this step.
                return true;
            }

            // プリンター側で、Profileの保存がされていて、DHCPで動いている前提
            if (!this.DisconnectAndConnectApWithDhcpAssign(((IAccessPoint)this.TargetClsPrinter)?.Ssid, null, true, this.TargetClsPrinter?.MacAddress))
            {
                // The connect above uses a null password, is temporary and passes the printer's
                // MAC. On failure the PC goes back to its pre-CLS AP, or is disconnected when
                // there was none, before false is returned.
                this.DisconnectOrReconnectApBeforeClsIfExist();
                return false;
            }

            return true;
        }

        /// <summary>
        /// CLS接続を切断し、AP接続に復帰を試みます。
        /// </summary>
        public CLSDisconnectResult DisconnectClsAndReconnectAp()
        {
            CnwidssError result;

            if (this.cnwidssWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidssWrapper is null");
                return CLSDisconnectResult.DiconnectionFailed;
            }


            // When ExecuteClsNic is unset, the pattern test is false and the plain DisConnectCLS
            // path runs.
            if (this.ExecuteClsNic?.IsDhcpEnable is true)
            {
                // IPアドレスが保持されている状態でCLS切断でIPアドレスが変わらない
                result = this.cnwidssWrapper.DisConnectCLSWithoutDhcpChange(clsConnectInfo: null);
            }
            else
            {
                result = this.cnwidssWrapper.DisConnectCLS(clsConnectInfo: null);
                if(result == CnwidssError.CNWIDSS_ERROR_CODE_ENABLE_DHCP)
                {
                    CrossModelHandler.TraceLog("DisConnectCLS cannot be reset dhcp settings");
                }
            }

            // 切断試行時にエラーだった場合、切断後にDHCP運用してプロファイルが同じならもともと接続していたかもしれないので、そのままAP復帰を試みる
            if (result != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS && this.ApConnectedBeforeCls != null)
            {
                // Outcomes: an error with an earlier AP gives ReconnectApFailed, and no earlier AP
                // gives DisconnectionSuccess whether or not the disconnect worked. Success with an
                // earlier AP gives ReconnectApSuccess. No AP connect call is made in this method.
                return CLSDisconnectResult.ReconnectApFailed;
            }

            // 既接続のAPが無い場合はSTA状態での待機として扱う
            if (this.ApConnectedBeforeCls == null)
            {
                return CLSDisconnectResult.DisconnectionSuccess;
            }

            return CLSDisconnectResult.ReconnectApSuccess;
        }

        /// <summary>
        /// 指定したAPへのSSIDが存在するかを検索し判定します。
        /// </summary>
        public bool SearchTargetAp(IAccessPoint accessPoint)
        {
            if (accessPoint == null)
            {
                CrossModelHandler.TraceLog("accessPoint is null");
                return false;
            }
            if (this.cnwidifWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidifWrapper is null");
                return false;
            }

            // パソコンが提供できる最新のAP情報を取得
            var widssNicList = this.GetAllNics();
            // GetAllNics rescans the adapters and fires GetNicInfoCallBackAction for each. Every
            // adapter, wired ones included, is asked for APs with this SSID, and the first AP on
            // any adapter whose band suits the printer returns true.
            foreach (var nic in widssNicList)
            {
                this.cnwidifWrapper.GetApInfo(nic.NicIndex, accessPoint.Ssid, out List<ICnwidifApInfo> apInfoList);
                if (apInfoList != null)
                {
                    foreach (var apInfo in apInfoList)
                    {
                        // Only scan data and the adapter are given to the factory here; no profile
                        // or setup NIC info is matched. A null result reaches IsMatchFrequency as
                        // a null band and counts as no match.
                        var detectAp = AccessPointFactory.CreateAccessPoint(apInfo, null, null, nic);

                        // 周波数チェック
                        if (this.IsMatchFrequency(detectAp?.Frequency))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// CLSプリンターの接続先としてPC側が正しいか判定します。
        /// </summary>
        public bool ClsConnectionCheck()
        {
            // CLS復帰に特別必要というわけでもないので、接続先全部チェックまではしない。
            return this.ApConnectionCheck(this.TargetClsPrinter);
        }

        /// <summary>
        /// CLSプリンターの存在を利用元（モデル層）に返却します。
        /// </summary>
        public bool ClsExistenceCheck()
        {
            if (this.cnwidifWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidifWrapper is null");
                return false;
            }

            int result;

            // Scans ExecuteClsNic for the printer's SSID. Both ExecuteClsNic and TargetClsPrinter
            // must be set, because they are used here without checks. A return value of zero or
            // less counts as nothing found.
            result = this.cnwidifWrapper.GetApInfo(this.ExecuteClsNic.NicIndex, ((IAccessPoint)this.TargetClsPrinter).Ssid, out List<ICnwidifApInfo> apInfoList);
            if (apInfoList != null && result > 0)
            {
                foreach (var apInfo in apInfoList)
                {
                    var ap = AccessPointFactory.CreateAccessPoint(apInfo, null, null, this.ExecuteClsNic);
                    // The printer counts as present only when a scanned AP's MAC string equals the
                    // printer's exactly. This plain string equality is case-sensitive.
                    if (ap.MacAddress == this.TargetClsPrinter.MacAddress)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// パスワード有りAPへの接続確認を行います。
        /// </summary>
        public bool ConnectApForPasswordCheck(IAccessPoint accessPoint, string apPassword)
        {
            if (accessPoint == null)
            {
                CrossModelHandler.TraceLog("accessPoint is null");
                return false;
            }
            if (string.IsNullOrEmpty(apPassword))
            {
                CrossModelHandler.TraceLog("apPassword is null or empty");
                return false;
            }

            // Moves the PC to the AP as a temporary connection. Then, whatever the result,
            // ConnectApToCLSPrinter sends it back to the printer's network. The value returned is
            // only the AP connect result.
            var result = this.DisconnectAndConnectAPWithRetry(accessPoint.Ssid, apPassword, true);

            // 接続を戻す
            this.ConnectApToCLSPrinter();

            return result;
        }

        /// <summary>
        /// パスワードなし用の候補のパスワードを使い、AP接続確認を行います。
        /// </summary>
        public bool ConnectApForAutoPasswordCheck(IAccessPoint accessPoint, out string apPassword)
        {
            // apPassword stays null on every failure path.
            apPassword = null;

            if (accessPoint == null)
            {
                CrossModelHandler.TraceLog("accessPoint is null");
                return false;
            }

            // APのProfileから取得
            if (!this.GetCandidatePasswordForCls(accessPoint, out string password))
            {
                this.ReconnectApBeforeClsIfExist();  // 一件もProfileが無い場合や、該当なしならば想定。
                return false;
            }

            // 取得したパスワードでAP接続を試行
            if (!this.DisconnectAndConnectAPWithRetry(accessPoint.Ssid, password, true))
            {
                // A failed connect has already dropped the printer link, so the PC goes back to
                // the pre-CLS AP or is disconnected when there was none. The no-candidate path
                // above has not disconnected anything, so it only tries a reconnect to the earlier
                // AP.
                this.DisconnectOrReconnectApBeforeClsIfExist();
                return false;
            }

            // パスワード候補のAP接続に成功
            apPassword = password;

            // On success the PC stays connected to this AP, and the password that worked is handed
            // back.
            return true;
        }

        /// <summary>
        /// SSID/パスワードのフォーマットチェックを行います。
        /// </summary>
        public bool CheckPasswordFormat(ApPassAuthentication authentication, string apPassword)
        {
            if (string.IsNullOrEmpty(apPassword))
            {
                CrossModelHandler.TraceLog("apPassword is null or empty");
                return false;
            }

            // The personal WPA/WPA2 kinds and both enterprise kinds use the 8 to 64 character
            // rule, and WPA3-SAE uses 1 to 127. None and any other value throw ArgumentException,
            // so open networks must not be passed here.
            switch (authentication)
            {
                case ApPassAuthentication.WpaPsk:
                case ApPassAuthentication.Wpa2Psk:
                case ApPassAuthentication.WpaWpa2mixPsk:
                case ApPassAuthentication.Wpa2Wpa3mixPsk:
                    // WPA_PSK, WPA2_PSK, WPA2_PSK2, WPA3_TRANS, WPA2_WPA3MIX_PSK
                    return CheckWpaWpa2Wpa2Wpa3PasswordFormat(apPassword);
                case ApPassAuthentication.Wpa3Sae:
                    // WPA3_PSK, WPA3_PSK2, WPA3_PSK3 (AUTH_WPA3_SAE)
                    return CheckWpa3PasswordFormat(apPassword);
                case ApPassAuthentication.Wpa2Eap:
                case ApPassAuthentication.Wpa3Eap:
                    // WPA2_ENTERPRISE, WPA3_ENTERPRISE
                    return CheckWpaWpa2Wpa2Wpa3PasswordFormat(apPassword);
                default:
                    throw new ArgumentException("Invalid Authentication For [CheckPasswordFormat]", nameof(authentication));
            }
        }

        /// <summary>
        /// CLSモードで、Printer(指定の機器)からMacAddressを取得し、Clsが一致しているかチェックします。
        /// </summary>
        /// <param name="printer">対象の機器情報</param>
        /// <returns>
        /// true: Printerから取得したBssidがClsと一致。
        /// false: Printerから取得したBssidとClsが不一致。Printerから値の取得に失敗。
        /// </returns>
        public bool CheckClsModeMacAddressMatch(IInfraPrinter printer)
        {
            if (printer == null)
            {
                CrossModelHandler.TraceLog("printer is null or empty");
                return false;
            }

            CnwidssError tmpResult;
            ICnwidssSetupUserDot11SetupBssid tmpCnwidssUserDot11SetupBssid;

            // IPv4 is tried first, and a printer flagged as neither type throws ArgumentException.
            // The call uses this printer's own address rather than TargetClsPrinter's, and reads
            // the setup BSSID the printer reports.
            if (printer.IsIPv4Printer)
            {
                tmpResult = this.cnwidssWrapper.GetInfo(printer.IPAddressStr, printer.MacAddress, out tmpCnwidssUserDot11SetupBssid);
            }
            else if (printer.IsIPv6Printer)
            {
                tmpResult = this.cnwidssWrapper.GetInfoByIpv6(printer.IPAddressStr, printer.MacAddress, out tmpCnwidssUserDot11SetupBssid);
            }
            else
            {
                throw new ArgumentException("IP種類が未定義の場合はエラー", nameof(printer));
            }

            // A failed read returns false. Otherwise both the reported BSSID and the target's MAC
            // are upper-cased with the current culture before comparing, so letter case in the MAC
            // text does not matter.
            if (tmpResult != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            // 取得したBssidとClsのMacAddressを比較
            if (tmpCnwidssUserDot11SetupBssid?.Dot11SetupBssidStr?.ToUpper(CultureInfo.CurrentCulture) == this.TargetClsPrinter?.MacAddress?.ToUpper(CultureInfo.CurrentCulture))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 位置サービス(LocationService)有効化画面を表示します。
        /// </summary>
        public void OpenLocationService()
        {
            // Passes CoreConstants.LocationServiceScheme to Process.Start. The returned process is
            // not kept or checked.
            Process.Start(CoreConstants.LocationServiceScheme);
        }

        /// <summary>
        /// プロセス単位で位置サービス拒否状態かを返却します。
        /// </summary>
        public bool IsDeniedLocationService()
        {
            // A missing API wrapper reads as not denied.
            if (this.cnwwapiWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwwapiWrapper is null");
                return false;
            }

            return this.cnwwapiWrapper.CnwwapiIsDeniedLocationService();
        }

        /// <summary>
        /// 他のプロセスで位置サービス状態が拒否されているかどうか判定する。
        /// </summary>
        /// <returns>
        /// true: 他動作プロセスが拒否状態
        /// false: それ以外
        /// </returns>
        public bool IsDeniedLocationServiceForOtherProcess()
        {
            // As above, a missing API wrapper reads as not denied for other processes.
            if (this.cnwwapiWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwwapiWrapper is null");
                return false;
            }

            return this.cnwwapiWrapper.CnwwapiIsDeniedLocationServiceForOtherProcess();
        }

        #endregion ICablelessSetupServiceのメソッド群

        #region 内部メソッド
        //意味のある関数単位で切り分け
        //CLS内部メソッドと、CLSで使わないゆっくり検索で使用するメソッドも存在する。

        /// <summary>
        /// IP状態をふまえた（Staticの場合、再Aquireなしに再発行まで待つ）AP切り替え。
        /// </summary>
        private bool DisconnectAndConnectApWithDhcpAssign(string ssid, string password, bool isTemporary = false, string macAdress = null)
        {
            // Two steps, each able to fail: the retrying disconnect and connect on ExecuteClsNic,
            // then, for a DHCP adapter, obtaining a fresh IPv4 lease. The lease step runs only
            // after a successful connect.
            if (string.IsNullOrEmpty(ssid))
            {
                CrossModelHandler.TraceLog("ssid is null or empty");
                return false;
            }

            // ◆[C#特有対応]切断と再接続の試行を、接続するパソコン側のAPを変更時の接続だけ力技で３回ループして試すことに。
            if (!this.DisconnectAndConnectAPWithRetry(ssid, password, isTemporary, macAdress))
            {
                return false;
            }

            if (!this.IsSuccessWaitDhcpAssigningIfDhcpEnv())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// wpa_wpa2 Wps_wpa2 Wpa2_wpa3Mixのパスワードフォーマット(チェック範囲)チェック
        ///  APのヘルプ仕様：ASCIIは8～64文字（RADIUSは8～255文字）
        /// </summary>
        private bool CheckWpaWpa2Wpa2Wpa3PasswordFormat(string apPassword)
        {
            if (string.IsNullOrEmpty(apPassword))
            {
                CrossModelHandler.TraceLog("apPassword is null or empty");
                return false;
            }

            // Example: 7 characters fails, 8 to 63 characters pass with any content, and 65 fails.
            // Exactly 64 passes only when every character is a hex digit.
            if (apPassword.Length < 8 || apPassword.Length > 64)
            {
                return false;
            }

            if (apPassword.Length == 64)
            {
                // 64バイトの場合はHexチェック
                foreach (char c in apPassword)
                {
                    if (!Uri.IsHexDigit(c))
                    {
                        return false; // 文字列が64バイトのHEX文字列ではない場合はエラー
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// WPA3-SAEのパスワードフォーマット(チェック範囲)チェック
        ///  APのヘルプ仕様：UTF-8は1～127文字
        /// </summary>
        private bool CheckWpa3PasswordFormat(string apPassword)
        {
            if (string.IsNullOrEmpty(apPassword))
            {
                CrossModelHandler.TraceLog("apPassword is null or empty");
                return false;
            }

            // Only the length is checked: 1 to 127 characters pass and a 128-character password
            // fails. The lower bound never triggers here, because empty input was rejected above.
            if (apPassword.Length < 1 || apPassword.Length > 127)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 利用元から返却されたNicリストに対してClsプリンターとAP情報を検索し、更新したACS情報を利用元に返却します。
        /// </summary>
        /// <param name="nicList"></param>
        private void SearchAllApAndClsPrinters(IEnumerable<INic> nicList)
        {
            if (nicList == null)
            {
                CrossModelHandler.TraceLog("nicList is null");
                return;
            }
            if (this.cnwidssWrapper == null || this.cnwidifWrapper == null)
            {
                CrossModelHandler.TraceLog("Required Property is null");
                return;
            }

            // 重複判断なので順番の強い保証が必要なので、リストが良い。
            var apList = new List<IAccessPoint>();

            // Profiles are enumerated with the admin-only call first, and when that returns false
            // the other enumeration fills the list instead. The list may still be null, which the
            // null-conditional lookups below allow for.
            var tempResult = this.cnwidssWrapper.EnumProfileInfoForAdminOnly(out List<ICnwidssSetupProfileInfo> profileInfos);
            if (!tempResult)
            {
                this.cnwidssWrapper.EnumProfileInfoWithoutPassword(out profileInfos);
            }
            CrossModelHandler.TraceLog($"tmpResult is {tempResult}");
            CrossModelHandler.TraceLog($"profileInfosCount is {profileInfos?.Count}");

            // アクセスした時間帯で、表示できるアクセスポイントは変わる。
            this.cnwidssWrapper.EnumNicInfo(out List<ICnwidssSetupNicInfo> nicInfos);

            // スキャンを待つ時間（10秒）
            this.cnwidifWrapper.SetTimeout(10000, CnwidifTimeoutCode.CNWIDIF_TIMEOUT_CODE_SCANAP);

            foreach (var nic in nicList)
            {
                // Only Wi-Fi NICs are scanned for CLS printers and APs.
                if (nic.NicType != NicType.Wifi)
                {
                    continue;
                }

                // An empty SSID asks for every visible AP on this adapter, within the 10-second
                // scan timeout set above.
                this.cnwidifWrapper.GetApInfo(nic.NicIndex, string.Empty, out List<ICnwidifApInfo> apInfoList);

                if(apInfoList == null || apInfoList.Count <= 0)
                {
                    continue;
                }

                foreach (var apInfo in apInfoList)
                {
                    // APs are de-duplicated by BSSID across all adapters, so an AP seen by two
                    // Wi-Fi adapters is built only from the first adapter that reports it.
                    if (apList.Exists(a => a.MacAddress == apInfo.BssidStr))
                    {
                        continue;
                    }

                    // Profile and setup NIC info are matched to the AP by SSID, first match only.
                    // Two BSSIDs sharing one SSID therefore get the same profile.
                    IAccessPoint ap = AccessPointFactory.CreateAccessPoint(apInfo,
                                                                           profileInfos?.FirstOrDefault(p => p.Dot11Ssid == apInfo.SsidStr),
                                                                           nicInfos?.FirstOrDefault(p => p.Dot11Ssid == apInfo.SsidStr),
                                                                           nic);
                    if (ap == null)
                    {
                        continue;
                    }

                    // IsConnected is set when any adapter's current SSID equals this AP's SSID;
                    // BSSIDs are not compared.
                    ap.IsConnected = nicList.ToList().Exists(n => ap.Ssid == n.ConnectSsid);

                    apList.Add(ap);

                    // プリンターかどうか判別
                    IPrinter printer = EPPrinterFactory.CreateClsPrinter(ap, GetSupportDeviceIDList());
                    // EPPrinterFactory.CreateClsPrinter decides from the AP and the supported
                    // model names whether it is a printer, and the model list is read from storage
                    // again for each AP. Each AP goes to exactly one of the two callbacks, so both
                    // must be set.
                    if (printer == null)
                    {
                        this.SearchApCallBackAction.Invoke(ap);
                    }
                    else
                    {
                        // UI表示用
                        this.SearchClsCallBackAction.Invoke(printer);
                    }
                }
            }
        }

        /// <summary>
        /// CLS情報における周波数の同一性の正誤を調べます
        /// </summary>
        /// <param name="frequency">AP自身が対応している周波数</param>
        /// <returns>true: 正 false: 誤</returns>
        private bool IsMatchFrequency(WifiFrequencyBand? frequency)
        {
            // APが取得した情報に周波数が存在していないならば周波数満たさないと判断してアラート出力
            if (frequency == null)
            {
                return false;
            }

            // この周波数でなければCLSの送信ができない周波数
            switch (this.FrequencyOfPrinter)
            {
                // FrequencyOfPrinter may query the printer on first use. Example: a _24GHz printer
                // with a _5GHz AP gives false, and a _24_5GHz printer accepts either band. Empty
                // or any other printer band falls through to false, so while the band cannot be
                // read every AP is a mismatch.
                case SupportFrequencyBand._24_5GHz:
                        return frequency == WifiFrequencyBand._24GHz || frequency == WifiFrequencyBand._5GHz;
                case SupportFrequencyBand._24GHz:
                        return frequency == WifiFrequencyBand._24GHz;
                case SupportFrequencyBand._5GHz:
                        return frequency == WifiFrequencyBand._5GHz;
            }

            return false;
        }

        /// <summary>
        /// 送信するインフラ情報をフィールドに保持しセットアップを実行します。
        /// </summary>
        private bool SetSendInfraInfo(IAccessPoint targetAp, IAccessPoint detectApByPrinter, ref ICnwidssSetupInfraInfo infraInfo)
        {
            // パソコンのプロファイルからAuthentication変換
            if (infraInfo == null)
            {
                CrossModelHandler.TraceLog("infraInfo is null");
                return false;
            }

            // Fixed values go in first: infrastructure mode, DHCP on and IPv6 on. The SSID comes
            // from the AP the user targeted.
            infraInfo.Dot11Mode = DOT11MODE_INFRA;
            infraInfo.DhcpState = DHCP_ON;
            infraInfo.Ipv6State = IPV6_ON;
            infraInfo.Dot11InfraSsid = targetAp.Ssid;

            // プリンターから受け取ったパラメータを保存
            infraInfo.Dot11InfraAuthentication = this.ConvertToInfraAuthentication(detectApByPrinter.Authentication);
            infraInfo.Dot11InfraEncryption = detectApByPrinter.Encryption;
            infraInfo.Dot11InfraChannel = (int)detectApByPrinter.Channel;
            // Authentication, encryption and channel come from the AP as the printer saw it, while
            // SSID and password come from targetAp. A conversion to AUTH_UNKNOWN stops here after
            // these fields are already written into infraInfo; the caller returns without calling
            // SetInfo.
            if (infraInfo.Dot11InfraAuthentication == AUTH_UNKNOWN)
            {
                return false;
            }

            // パソコンの入力済みパスワードを保存
            string password = GetPassword(targetAp);
            // Every kind except AUTH_NONE needs a password. GetPassword tries the saved profile
            // key before the typed password.
            if (string.IsNullOrEmpty(password) && infraInfo.Dot11InfraAuthentication != AUTH_NONE)
            {
                return false;
            }

            // Only three converted values pass. The two PSK values fill the short passkey field
            // and SAE fills the 255 field. Example: a 70-character password under AUTH_WPA2MIX_PSK
            // is cut to its first 65 characters, while a 64-character one is kept whole.
            switch (infraInfo.Dot11InfraAuthentication)
            {
                case AUTH_WPA2MIX_PSK:
                case AUTH_WPA2_WPA3MIX_PSK:
                    // WPA_PSK, WPA2_PSK, WPA2_PSK2, WPA3_TRANS, WPA2_WPA3MIX_PSK
                    // Passkeyは64バイトまで使えるがパスフレーズは63バイトまで対応記載がある。
                    infraInfo.Dot11InfraWpaPasskey = password.Length < CNWIDSS_WPA2_PASS_SIZE ? password : password.Substring(0, CNWIDSS_WPA2_PASS_SIZE);
                    break;
                case AUTH_WPA3_SAE:
                    // WPA3_SAE,
                    infraInfo.Dot11InfraWpaPasskey255 = password.Length < CNWIDSS_WPA3_PASS_SIZE ? password : password.Substring(0, CNWIDSS_WPA3_PASS_SIZE);
                    break;
                // No passkey is set for AUTH_NONE; the passkey fields keep whatever GetInfo
                // returned.
                case AUTH_NONE:
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// ネットワークが不安定な場合に備えて、切断、接続を３回程繰り返し試行します。
        /// </summary>
        private bool DisconnectAndConnectAPWithRetry(string ssid, string password, bool isTemporary = false, string macAdress = null)
        {
            if (this.cnwidifWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidifWrapper is null");
                return false;
            }

            if (this.ExecuteClsNic == null)
            {
                CrossModelHandler.TraceLog("ExecuteClsNic is null");
                return false;
            }
            
            if (string.IsNullOrEmpty(ssid))
            {
                CrossModelHandler.TraceLog("ssid is null or empty");
                return false;
            }

            // ◆[C#特有対応]いったん切断
            this.cnwidifWrapper.DisconnectAp(this.ExecuteClsNic.NicIndex);

            // ◆[C#特有対応]切断と再接続の試行を、接続するパソコン側のAPを変更時の接続だけ力技で３回ループして試すことに。
            for (var i = 0; i < 3; ++i)
            {
                // DisconenctAp、ConnectApを連発ではファームが間に合わず、対処で間にウェイト入里
                Thread.Sleep(2000);

                // Timing: one disconnect, then up to three attempts, each after a 2000 ms pause. A
                // full failure waits at least 6 seconds plus three ConnectAp calls, and success on
                // the first attempt returns after about 2 seconds plus that call. The MAC, when
                // given, is passed to ConnectAp with the SSID.
                var result = this.cnwidifWrapper.ConnectAp(this.ExecuteClsNic.NicIndex, ssid, macAdress, password, isTemporary);
                if (result == CnwidifError.CNWIDIF_ERROR_CODE_SUCCESS)
                {
                    return true;
                }

                // Each failed attempt is logged with its error code before the next try.
                CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "ConnectAp is Error: {0}.", result.ToString()));
            }

            return false;
        }

        /// <summary>
        /// DHCP運用されているパソコンの場合、以下を実施し成功していたらOKであることを伝えます
        ///  ・DhcpV4LeaseObtainの実行
        ///  ・Dhcpのstatus未設定でのCLSを開始だと、再取得待ち状態になっていて正常に終了しない
        /// </summary>
        private bool IsSuccessWaitDhcpAssigningIfDhcpEnv()
        {
            if (this.ExecuteClsNic == null)
            {
                CrossModelHandler.TraceLog("ExecuteClsNic is null");
                return false;
            }

            // A static adapter passes at once, and a DHCP adapter passes only when
            // DhcpV4LeaseObtain succeeds on its index. The wrapper is used unchecked here because
            // the only caller reaches this step after DisconnectAndConnectAPWithRetry has
            // confirmed it is set.
            if (this.ExecuteClsNic.IsDhcpEnable && this.cnwidifWrapper.DhcpV4LeaseObtain(this.ExecuteClsNic.NicIndex) != CnwidifError.CNWIDIF_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// 選択されたAPの取得対象を、プロファイルパスワードと入力パスワードの順に取得します。
        /// </summary>
        private static string GetPassword(IAccessPoint targetAp)
        {
            // Order: saved profile key, then typed password, then null, with empty strings treated
            // as missing. A profile key that is present wins over a typed password.
            var profilePassword = targetAp?.Profile?.Dot11Key;
            if (!string.IsNullOrEmpty(profilePassword))
            {
                return profilePassword;
            }

            var inputPassword = targetAp?.EnteredPassword;
            if (!string.IsNullOrEmpty(inputPassword))
            {
                return inputPassword;
            }

            return null;
        }

        /// <summary>
        /// AP認証有無をインフラモードでの値(int)にコンバートします。
        /// </summary>
        private int ConvertToInfraAuthentication(ApPassAuthentication authentication)
        {
            if (authentication == ApPassAuthentication.None)
            {
                // AUTH_NONEも一致なので残っているが、ApPassAuthenticationによって判別が可能
                return AUTH_NONE;
            }

            // WPA, WPA2 and their personal mixes map to AUTH_WPA2MIX_PSK. The enterprise kinds map
            // to the WPA2/WPA3 mixed PSK value, so SetSendInfraInfo sends them in the 65-character
            // passkey field. Anything else becomes AUTH_UNKNOWN.
            switch (authentication)
            {
                case ApPassAuthentication.None:
                    return AUTH_NONE;
                case ApPassAuthentication.WpaPsk:
                case ApPassAuthentication.Wpa2Psk:
                case ApPassAuthentication.WpaWpa2mixPsk:
                case ApPassAuthentication.Wpa2Wpa3mixPsk:
                    // プリンター側にWPA3/WPA2-Mix系が存在する場合、WPA3で通信が行われることになるので、WPA2/mixを指定しない様に変更（プリンターでは上記の認証チェック無し）
                    return AUTH_WPA2MIX_PSK;
                case ApPassAuthentication.Wpa3Sae:
                    // WPA3 personal (the printer's WPA3 PSK variants) maps to the SAE value and
                    // therefore uses the 256-character passkey field.
                    return AUTH_WPA3_SAE;
                case ApPassAuthentication.Wpa2Eap:
                case ApPassAuthentication.Wpa3Eap:
                    // プリンター側にWPA3-Enterprise系が存在する場合、WPA3で通信が行われることになるので、WPA2/mixを指定しない様に変更（プリンターでは上記の認証チェック無し）
                        return AUTH_WPA2_WPA3MIX_PSK;
                default:
                    return AUTH_UNKNOWN;
            }
        }

        /// <summary>
        /// add_freq_flagとssidに指定の有無により、AP検索を実行し、実行可能かメソッドの戻り値に反映し実施できたかを返却します。
        /// </summary>
        private CLSApSearchResult ApSearchWithParams(IAccessPoint targetAp)
        {
            if (this.cnwidssWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidssWrapper is null");
                return CLSApSearchResult.Failed;
            }

            // The target's SSID and channel are sent, both null for a full search. The printer's
            // band goes along too, so this call may first query the printer through
            // FrequencyOfPrinter. TargetClsPrinter must be set.
            CnwidssError result = this.cnwidssWrapper.ApSearchExecuteWithParams(this.TargetClsPrinter.IPv4AddressStr, this.TargetClsPrinter.MacAddress, targetAp?.Ssid, null, (int?)targetAp?.Channel, this.FrequencyOfPrinter, this.ExecuteClsNic?.NicIndex ?? 0);
            // These two errors mark the printer as not supporting parameterized search, so later
            // DesignatedAPSearch calls return NotSupportSearchWithParams without asking. Any other
            // result marks it as supported.
            if (result == CnwidssError.CNWIDSS_ERROR_CODE_PARAM || result == CnwidssError.CNWIDSS_ERROR_CODE_NO_SUPPORT)
            {
                this.IsSupportApSearchWithParams = false;
                return CLSApSearchResult.NotSupportSearchWithParams;
            }

            this.IsSupportApSearchWithParams = true;

            // Only success gives Success. Any other error becomes Failed, which FullApSearch
            // treats as a reason to stop.
            return result == CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS ? CLSApSearchResult.Success : CLSApSearchResult.Failed;
        }


        /// <summary>
        /// AP検索情報を取得し、必要な加工を加え利用元に返します。
        /// </summary>
        private bool GetApSearchResult()
        {
            if (this.cnwidssWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidssWrapper is null");
                return false;
            }

            // Two reads from the printer: first the info that holds the result count, then that
            // many result entries. Example: a count of 3 asks for 3 entries. A negative or missing
            // count stops with false, while 0 still asks for an empty list.
            var tmpResult = this.cnwidssWrapper.GetInfo(this.TargetClsPrinter.IPv4AddressStr, this.TargetClsPrinter.MacAddress, this.ExecuteClsNic?.NicIndex ?? 0, out ICnwidssSetupApSearchInfo apSearchInfo);
            if (tmpResult != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            int? count = apSearchInfo?.Dot11APSearchcanResultCount;
            if (count == null || count < 0)
            {
                return false;
            }

            tmpResult = this.cnwidssWrapper.GetApSearchInfoList(this.TargetClsPrinter.IPv4AddressStr, this.TargetClsPrinter.MacAddress, (uint)count.Value, this.ExecuteClsNic?.NicIndex ?? 0, out List<ICnwidssSetupApSearchResultInfo> apSearchResultInfoList);

            if (tmpResult != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            if (apSearchResultInfoList == null)
            {
                return false;
            }

            // Each entry becomes an AP, and only those IsUsableAP accepts reach
            // SearchApByPrinterCallBackAction, which must be set. True means the list was read,
            // even if no AP passed the filter.
            foreach (var info in apSearchResultInfoList)
            {
                IAccessPoint apInfoForCLS = AccessPointFactory.CreateAccessPoint(info);

                //UI表示用の情報更新
                if (this.IsUsableAP(apInfoForCLS))
                {
                    this.SearchApByPrinterCallBackAction.Invoke(apInfoForCLS);
                }
            }

            return true;
        }

        /// <summary>
        /// 指定のAPにおいてCLS設定が可能なAPか判定します。
        /// </summary>
        private bool IsUsableAP(IAccessPoint ap)
        {
            //APに表示して良いか否かの
            if (ap == null || ap.Encryption == 5)
            {
                return false;
            }

            // Besides the encryption value 5 rejected above, open APs are hidden when the target
            // printer's DeviceID is in this list. Other printers are shown every non-null AP that
            // passes that check.
            var noAuthNotSupportedList = new List<string>()
            {
                "MF280 Series",
                "LBP171_172",
                "MF755C II",
                "MF751C II/753C II",
                "MF750C II Series",
                "LBP672C II",
                "LBP671C II",
                "LBP674C II",
                "LBP673C II",
                "MF660C Series",
                "LBP646C",
                "LBP647C",
                "LBP646C",
                "MF460 II Series",
                "LBP245 II/246 II/248 II",
                "LBP247 II",
                "LBP242 II/243 II"
            };
            // TargetClsPrinter is cast to IPrinter to read DeviceID, so it must be set and must
            // implement that interface.
            if (noAuthNotSupportedList.Contains(((IPrinter)this.TargetClsPrinter).DeviceID))
            {
                // パスワードなしのCLS未対応機の場合はパスワード有りのみ表示
                if (ap.Authentication == ApPassAuthentication.None)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// パスワード無し用の候補のパスワードを返却します。
        /// </summary>
        private bool GetCandidatePasswordForCls(IAccessPoint accessPoint, out string password)
        {
            password = null;

            if (accessPoint == null)
            {
                CrossModelHandler.TraceLog("accessPoint is null");
                return false;
            }
            if (this.cnwidssWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidssWrapper is null");
                return false;
            }

            // Only the admin-only enumeration is used here. When it returns false there is no
            // fallback and no candidate.
            if (!this.cnwidssWrapper.EnumProfileInfoForAdminOnly(out List<ICnwidssSetupProfileInfo> profileInfos))
            {
                return false;
            }

            // 該当profile有無チェック
            ICnwidssSetupProfileInfo targetProfile = profileInfos.FirstOrDefault(p => p.Dot11Ssid == accessPoint.Ssid) ?? profileInfos.FirstOrDefault(p => p.Dot11Ssid == this.ApConnectedBeforeCls?.Ssid);
            // The profile for the requested SSID is tried first, then the profile of the AP used
            // before CLS. Example: the target SSID has no saved profile but the earlier AP has
            // one, so the earlier AP's key is offered. A profile with a null key gives false.
            if (targetProfile?.Dot11Key == null)
            {
                return false;
            }

            password = targetProfile?.Dot11Key;

            return true;
        }

        /// <summary>
        /// CLS前のAP接続に戻します
        /// </summary>
        private void ReconnectApBeforeClsIfExist()
        {
            // Differs from DisconnectOrReconnectApBeforeClsIfExist only here: with no earlier AP,
            // this one leaves the adapter as it is instead of disconnecting it.
            if (this.ApConnectedBeforeCls == null)
            {
                // 接続前のAPが無い場合は切断状態の復帰
                return;
            }

            // CLS復元チェック前のAPが存在する場合もう一度接続
            if (this.ApConnectionCheck(this.ApConnectedBeforeCls))
            {
                // 既に復元されていたら何もしない
                return;
            }

            // ちゃんと接続できるかはチェックしない
            this.DisconnectAndConnectApWithDhcpAssign(this.ApConnectedBeforeCls.Ssid, this.ApConnectedBeforeCls.Profile?.Dot11Key);
        }

        /// <summary>
        /// CLS前のAP接続に戻します
        /// (CLSの変わりにAP接続に戻す関数)
        /// </summary>
        private void DisconnectOrReconnectApBeforeClsIfExist()
        {
            // With no earlier AP the adapter is disconnected and left on no network. ExecuteClsNic
            // must be set for this.
            if (this.ApConnectedBeforeCls == null)
            {
                this.cnwidifWrapper.DisconnectAp(this.ExecuteClsNic.NicIndex);
                return;
            }

            // Already on the earlier SSID means there is nothing to do. Otherwise a reconnect with
            // its saved profile key is tried.
            if (this.ApConnectionCheck(this.ApConnectedBeforeCls))
            {
                return;
            }

            // ちゃんと接続できるかはチェックしない
            this.DisconnectAndConnectApWithDhcpAssign(this.ApConnectedBeforeCls.Ssid, this.ApConnectedBeforeCls.Profile?.Dot11Key);
        }

        /// <summary>
        /// PC接続のAPが指定のAPと一致しているかを判定します。
        /// </summary>
        private bool ApConnectionCheck(IAccessPoint accessPoint)
        {
            if (accessPoint == null)
            {
                CrossModelHandler.TraceLog("accessPoint is null");
                return false;
            }

            // Each call re-reads all adapters through GetAllNics, which also fires
            // GetNicInfoCallBackAction per adapter. Only the SSID is compared, and a match on any
            // adapter, wired or not, gives true.
            foreach (var nic in this.GetAllNics())
            {
                if (nic.ConnectSsid == accessPoint.Ssid)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the supported model names from the first device info record in shared read-only
        /// storage, using its first residence only. Any missing level gives an empty list rather
        /// than null.
        /// </summary>
        private static List<string> GetSupportDeviceIDList()
        {
            IESetupDeviceInfo availableDevices = StorageFactory.GetSharedInstanceAsReadOnly<IESetupDeviceInfo>().ListAllAsReadOnly().FirstOrDefault();
            List<string> applicationNames = availableDevices?.Residences?.FirstOrDefault()?.DeviceList?.Select(d => d.ModelName)?.ToList();
            return applicationNames ?? new List<string>();
        }
        #endregion 内部メソッド
    }
}
