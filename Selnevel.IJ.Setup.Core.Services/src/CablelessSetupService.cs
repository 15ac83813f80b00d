/*
 * Runs a printer's cableless (CLS) setup over Wi-Fi. It lists the PC's network interfaces and the
 * access points each wireless one can see, and sends each scan result through callbacks as either
 * a cableless-mode printer or an ordinary AP. It then joins the PC to the printer's own network,
 * has the printer scan for or accept infrastructure settings, and moves the PC between networks
 * with retries and an optional DHCP wait. Three native wrappers come from the injected list; one
 * that is absent stays null, and many methods log and return a failure value in that case.
 * InitializeCls stores the NIC, the AP the PC was on before, and the printer that the later steps
 * read, so it has to run first.
 */
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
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
namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Keeps state that lasts across calls for one setup run: the NIC in use, the AP the PC was on
    /// before, the AP picked for the printer, the target printer, a cached printer frequency band,
    /// and a three-state flag for whether the printer supports parameterised AP searches.
    /// </summary>
    public class CablelessSetupService : ServiceBase, ICablelessSetupService
    {
        /// <summary>
        /// AUTH_UNKNOWN is what ConvertToInfraAuthentication returns for an authentication type it
        /// has no code for; SetSendInfraInfo then refuses to build settings.
        /// </summary>
        private const int AUTH_UNKNOWN = -1;
        /// <summary>
        /// Authentication code for an open network; it is the only code for which SetSendInfraInfo
        /// accepts a missing password.
        /// </summary>
        private const int AUTH_NONE = 3;
        /// <summary>
        /// Code that every WPA, WPA2 and WPA3-mixed variant maps to; its passphrase goes into
        /// Dot11InfraWpaPasskey and is limited by CNWIDSS_WPA2_PASS_SIZE.
        /// </summary>
        private const int AUTH_WPA2MIX_PSK = 11;
        /// <summary>
        /// Code for the pure WPA3 variants; its passphrase goes into Dot11InfraWpaPasskey255 and is
        /// limited by CNWIDSS_WPA3_PASS_SIZE.
        /// </summary>
        private const int AUTH_WPA3_SAE = 15;
        /// <summary>
        /// Code for the WPA2/WPA3 mixed variants; it shares the WPA2 passkey field and its length
        /// limit.
        /// </summary>
        private const int AUTH_WPA2_WPA3MIX_PSK = 17;
        //パスフレーズ文字数
        private const int CNWIDSS_WPA2_PASS_SIZE = 65;
        /// <summary>
        /// SetSendInfraInfo keeps a password shorter than this limit as it is and cuts a longer one
        /// to the first 256 characters; the WPA2 limit above works the same way with 65.
        /// </summary>
        private const int CNWIDSS_WPA3_PASS_SIZE = 256;
        /// <summary>
        /// Each wrapper is null when the injected list holds no object of its interface, so methods
        /// that use one test it before calling.
        /// </summary>
        private readonly ICnwidifWrapper cnwidifWrapper;
        private readonly ICnwidssWrapper cnwidssWrapper;
        private readonly ICnwwapiWrapper cnwwapiWrapper;
        /// <summary>
        /// Backing field for FrequencyOfPrinter; Unknown means not fetched yet, and InitializeCls
        /// sets it back to Unknown so each run fetches it again.
        /// </summary>
        private SupportFrequencyBand frequencyOfPrinter = SupportFrequencyBand.Unknown;
        /// <summary>
        /// This value and the two below are written unchanged into every infrastructure settings
        /// block sent to the printer.
        /// </summary>
        private static readonly int DOT11MODE_INFRA = 4; //インフラストラクチャモード
        private static readonly int DHCP_ON = 1;  //DHCP ON
        private static readonly int IPV6_ON = 1;  //IPv6 ON

        public CablelessSetupService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // FirstOrDefault picks the first entry of each wrapper type. If the list has none, the
            // cast gives null, and that null is what the logging factory receives.
            this.cnwidifWrapper = Selnevel.IJ.Common.Utility.LoggerFactory.CreateAutoLogger<ICnwidifWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwidifWrapper) as ICnwidifWrapper);
            this.cnwidssWrapper = Selnevel.IJ.Common.Utility.LoggerFactory.CreateAutoLogger<ICnwidssWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwidssWrapper) as ICnwidssWrapper);
            this.cnwwapiWrapper = Selnevel.IJ.Common.Utility.LoggerFactory.CreateAutoLogger<ICnwwapiWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        /// <summary>
        /// Set by InitializeCls. Its IPv4 address and MAC address go into every printer query,
        /// ConnectClsPrinter replaces its IPv4 address, and the code casts it to IAccessPoint to
        /// read its SSID.
        /// </summary>
        public IClsPrinter TargetClsPrinter { get; set; }
        /// <summary>
        /// Called once for each scanned AP that PrinterFactory turns into a cableless printer. The
        /// invoke is unguarded, so this must be set before SearchClsAndAps runs.
        /// </summary>
        public Action<IPrinter> SearchClsCallBackAction { get; set; }
        /// <summary>
        /// Called for every NIC that GetAllNics builds, before the null filter, so it can receive
        /// null. Search, connection check and retry paths all go through GetAllNics, so it must be
        /// set before any of them.
        /// </summary>
        public Action<INic> GetNicInfoCallBackAction { get; set; }
        /// <summary>
        /// Called for each scanned AP that PrinterFactory does not treat as a printer.
        /// </summary>
        public Action<IAccessPoint> SearchApCallBackAction { get; set; }
        /// <summary>
        /// Called for each AP the printer reports in GetApSearchResult; it must be set before
        /// DesignatedAPSearch or FullApSearch can succeed.
        /// </summary>
        public Action<IAccessPoint> SearchApByPrinterCallBackAction { get; set; }
        public SupportFrequencyBand FrequencyOfPrinter
        {
            // Fetched lazily. While the cache is Unknown and the wrapper exists, each read asks
            // the printer again. The result is cached only when the call returns OK and the
            // reported number is a defined SupportFrequencyBand. Otherwise the cache stays Unknown
            // and the next read tries again. The query uses TargetClsPrinter, so a printer must
            // already be set.
            get
            {
                // プリンタ対応周波数帯未取得（Initial gettingかまたはProcessingInternalErrorでのgetting）とき
                if (this.frequencyOfPrinter == SupportFrequencyBand.Unknown && cnwidssWrapper != null)
                {
                    // プリンタ対応周波数帯情報を再取得する
                    if (cnwidssWrapper.GetInfo(this.TargetClsPrinter.IPv4AddressStr, this.TargetClsPrinter.MacAddress, this.ExecuteClsNic?.NicIndex ?? 0, out ICnwidssSetupProtocolInfo protocolInfo) == CnwidssError.OK && Enum.IsDefined(typeof(SupportFrequencyBand), protocolInfo.Dot11InfraSupportFrequencyBand))
                    {
                        // From here on, reads return the cached band without calling the printer.
                        this.frequencyOfPrinter = (SupportFrequencyBand)protocolInfo.Dot11InfraSupportFrequencyBand;
                        return this.frequencyOfPrinter;
                    }
                }
                return this.frequencyOfPrinter;
            }
        }
        public IAccessPoint ApConnectedBeforeCls { get; set; }
        public IAccessPoint ApSelectedForCls { get; set; }
        /// <summary>
        /// The AP picked for the printer wins; if none is picked, the AP the PC was on before is
        /// used; if neither is set, the result is null.
        /// </summary>
        public IAccessPoint TargetClsAp => this.ApSelectedForCls ?? this.ApConnectedBeforeCls ?? null;
        /// <summary>
        /// Set only through InitializeCls. Connect, disconnect and DHCP steps all act on this NIC's
        /// index.
        /// </summary>
        private INic ExecuteClsNic { get; set; }
        /// <summary>
        /// Null until ApSearchWithParams runs once. It becomes false when the printer reports an
        /// API or model version error, and true for any other result. A false value makes
        /// DesignatedAPSearch give up and FullApSearch skip the search step.
        /// </summary>
        private bool? IsSupportApSearchWithParams { get; set; }

        /// <summary>
        /// clsの判定を行います。
        /// </summary>
        /// <returns>判定結果</returns>
        /// <remarks>
        /// [NOTE!]
        /// clsの判定とAPの判定は同時に行う仕様のため、本APIによるclsの判定結果は保持し、
        /// SearchClsAndApsで継続して行うAPの判定結果と併せてcls Modelにて格納する
        /// </remarks>
        public bool SearchClsAndAps()
        {
            // GetAllNics fires GetNicInfoCallBackAction for each interface as a side effect. The
            // AP and printer scan runs only if at least one wireless NIC is enabled.
            var allNics = this.GetAllNics();
            // NIC有効チェック
            if (allNics.ToList().Exists(n => n.NicType == NicType.Wireless && n.IsEnabled))
            {
                SearchAllApAndClsPrinters(allNics);
                // Returns true as soon as the scan has been started, even if
                // SearchAllApAndClsPrinters returns early because of a missing wrapper.
                return true;
            }
            return false;
        }

        /// <summary>
        /// PC上のNIC情報を取得する
        /// </summary>
        /// <returns>PC上のNIC情報</returns>
        public IEnumerable<INic> GetAllNics()
        {
            // An empty list is returned when the interface wrapper is missing or reports no
            // interfaces.
            List<INic> returnList = new List<INic>();

            // プロパティの存在チェック
            if (this.cnwidifWrapper == null)
            {
                return returnList;
            }

            // 実装
            this.cnwidifWrapper.GetIfInfo(out List<ICnwidifIfInfo> ifInfoList);

            // Adapter data from the other wrapper is fetched only when interfaces exist; it
            // supplies the connection flag for wired interfaces.
            if (ifInfoList != null)
            {
                this.cnwwapiWrapper.CnwwapiGetAdaptersInfo(out List<ICnwwapiNicInfo> nicInfoList);

                foreach (var ifInfo in ifInfoList)
                {
                    bool isConnected = false;
                    // Wireless interfaces always pass isConnected as false. Only non-WLAN
                    // interfaces take the flag from the adapter with the same index.
                    if (ifInfo.IsWlan == false && nicInfoList != null)
                    {
                        foreach (var nicInfo in nicInfoList)
                        {
                            // There is no break, so if several adapters share the index, the last
                            // one's flag wins.
                            if (nicInfo.NicIndex == ifInfo.IfIndex)
                            {
                                isConnected = nicInfo.IsConnect;
                            }
                        }
                    }
                    var nic = NicFactory.CreateNic(ifInfo, isConnected);
                    // The callback runs before the null check, so it also sees interfaces that
                    // NicFactory turned into null, while the returned list leaves them out.
                    this.GetNicInfoCallBackAction.Invoke(nic);
                    if (nic != null)
                    {
                        returnList.Add(nic);
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// True when no AP in the list is on a band the printer supports. An empty list gives true
        /// because Any finds nothing, and a null list is logged and gives false. For example, a 5
        /// GHz-only printer with two 2.4 GHz APs gives true.
        /// </summary>
        public bool IsMismatchFrequency(List<IAccessPoint> apList)
        {
            if (apList == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("apList is null", "IsMismatchFrequency",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            return !apList.Any(ap => IsMatchFrequency(ap.Frequency));
        }

        /// <summary>
        /// clsの接続を行います。
        /// </summary>
        /// <returns></returns>
        public bool ConnectClsPrinter()
        {
            // NIC, printer and wrapper all come from InitializeCls and the constructor; if any of
            // them is missing, no connect is tried.
            if (ExecuteClsNic == null || this.TargetClsPrinter == null || this.cnwidssWrapper == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("Required Property is null", "ConnectClsPrinter",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            CnwidssError result;
            string setupPrinterIPv4Address;
            // A NIC that already uses DHCP gets the variant that leaves its DHCP settings alone.
            // Any other NIC goes through ConnectCLS, which may change them.
            if (this.ExecuteClsNic.IsDhcpEnable)
            {
                result = this.cnwidssWrapper.ConnectCLSWithoutDhcpChange((int)this.ExecuteClsNic.NicIndex,
                  ((IAccessPoint)this.TargetClsPrinter).Ssid,
                  this.TargetClsPrinter.MacAddress,
                  out setupPrinterIPv4Address);
            }
            else
            {
                result = this.cnwidssWrapper.ConnectCLS((int)this.ExecuteClsNic.NicIndex,
                     ((IAccessPoint)this.TargetClsPrinter).Ssid,
                     this.TargetClsPrinter.MacAddress,
                     out setupPrinterIPv4Address);
                // FILE_WRITE is only logged for diagnosis; because it is not OK, the method still
                // returns false below.
                if (result == CnwidssError.FILE_WRITE)
                {
                    Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("ConnectCLS cannot be changed dhcp settings", "ConnectClsPrinter",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                }
            }
            if (result != CnwidssError.OK)
            {
                return false;
            }
            // The printer's IPv4 address is replaced only after a successful connect, so later
            // GetInfo and SetInfo calls reach the address the printer has on its own network.
            this.TargetClsPrinter.IPv4AddressStr = setupPrinterIPv4Address;
            return true;
        }

        /// <summary>
        /// cls判定及び設定パラメータ取得の準備を行う
        /// </summary>
        /// <param name="executeClsNic">cls判定に使用するNic</param>
        /// <param name="apConnectedBeforeCls">cls判定開始前に接続していたAP</param>
        /// <param name="clsPrinter">cls処理対象プリンタ</param>
        /// <returns></returns>
        public bool InitializeCls(INic executeClsNic, IAccessPoint apConnectedBeforeCls, IClsPrinter clsPrinter)
        {
            // Only the NIC is required. A null previous AP means the PC was on no network, and
            // later restore steps then just disconnect.
            if (executeClsNic == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("executeClsNic is null", "InitializeCls",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            this.ExecuteClsNic = executeClsNic;
            this.ApConnectedBeforeCls = apConnectedBeforeCls;
            this.TargetClsPrinter = clsPrinter;
            // Clearing the cached band and the picked AP keeps values from an earlier run out of
            // this one.
            this.frequencyOfPrinter = SupportFrequencyBand.Unknown;
            this.ApSelectedForCls = null;
            return true;
        }

        /// <summary>
        /// 現在のPCがインターネットに接続可能か判定する
        /// </summary>
        /// <returns>判定結果</returns>
        public bool IsInternetEnabled()
        {
            // A missing wrapper is reported as no internet access rather than as an error.
            if (this.cnwwapiWrapper == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("cnwwapiWrapper is null", "IsInternetEnabled",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            return this.cnwwapiWrapper.CnwwapiIsInternetEnabled();
        }

        /// <summary>
        /// Checks run in this order: null AP gives NG; a printer already known not to support
        /// parameterised search gives NotSupport without asking it; an AP on a band the printer
        /// cannot use gives NotApFrequencyUnSuitable; only then does the printer search.
        /// </summary>
        public CLSApSearchResult DesignatedAPSearch(IAccessPoint targetAp)
        {
            if (targetAp == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("targetAp is null", "DesignatedAPSearch",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return CLSApSearchResult.NG;
            }
            // A null flag, meaning support is not yet known, does not equal false, so the first
            // call still tries the search.
            if (this.IsSupportApSearchWithParams == false)
            {
                return CLSApSearchResult.NotSupport;
            }
            if (this.IsMatchFrequency(targetAp.Frequency) == false)
            {
                return CLSApSearchResult.NotApFrequencyUnSuitable;
            }
            // 検索実行
            var result = this.ApSearchWithParams(targetAp);
            // NG and NotSupport from the search are passed through unchanged; NotSupport also sets
            // the flag that blocks later tries.
            if (result != CLSApSearchResult.OK)
            {
                return result;
            }
            // 結果取得
            return this.GetApSearchResult() ? CLSApSearchResult.OK : CLSApSearchResult.NG;
        }

        /// <summary>
        /// The null argument makes the printer search without an SSID or channel. Only an NG result
        /// stops the method; NotSupport, or a printer already known not to support this search,
        /// goes straight to reading whatever results the printer holds.
        /// </summary>
        public bool FullApSearch()
        {
            if (this.IsSupportApSearchWithParams != false && this.ApSearchWithParams(null) == CLSApSearchResult.NG)
            {
                return false;
            }
            return GetApSearchResult();
        }


        /// <summary>
        /// clsをAP情報に遷移させる為の設定値をプリンタに送信する
        /// </summary>
        /// <param name="targetAp">対象AP</param>
        /// <param name="detectApByPrinter">プリンタから取得したAPリスト結果</param>
        /// <returns>設定処理結果</returns>
        public CLSProcessResult SendInfraInfoToPrinter(IAccessPoint targetAp, IAccessPoint detectApByPrinter)
        {
            // Reads the printer's current infrastructure settings first, so fields that
            // SetSendInfraInfo does not touch are sent back with the printer's own values.
            if (targetAp == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("targetAp is null", "SendInfraInfoToPrinter",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return CLSProcessResult.NG;
            }
            if (detectApByPrinter == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("detectApByPrinter is null", "SendInfraInfoToPrinter",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return CLSProcessResult.NG;
            }
            if (this.cnwidssWrapper == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("cnwidssWrapper is null", "SendInfraInfoToPrinter",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return CLSProcessResult.NG;
            }
            // A missing NIC sends index 0. A failed read or an empty result stops the method
            // before anything is written.
            if (this.cnwidssWrapper.GetInfo(this.TargetClsPrinter.IPv4AddressStr, this.TargetClsPrinter.MacAddress, this.ExecuteClsNic?.NicIndex ?? 0, out ICnwidssSetupInfraInfo currentSetupInfo) != CnwidssError.OK
                || currentSetupInfo == null)
            {
                return CLSProcessResult.NG;
            }

            // 設定値を取得
            if (!this.SetSendInfraInfo(targetAp, detectApByPrinter, ref currentSetupInfo))
            {
                return CLSProcessResult.NG;
            }
            // The settings block edited by SetSendInfraInfo goes back to the printer. The literal
            // 0 comes before the block, and the NIC index is the last argument.
            if (this.cnwidssWrapper.SetInfo(this.TargetClsPrinter.IPv4AddressStr,
                this.TargetClsPrinter.MacAddress,
                0, currentSetupInfo,
                 this.ExecuteClsNic?.NicIndex ?? 0) == CnwidssError.OK)
            {
                return CLSProcessResult.OK;
            }
            // 設送信結果NGリターン
            return CLSProcessResult.NG;
        }

        /// <summary>
        /// CLSの取得経路でSSIDを仮変更する
        /// </summary>
        /// <returns>処理結果</returns>
        public CLSChangePCSsidResult ChangePCSsidToSelectedTemporary()
        {
            // Connects with the temporary flag set. The password comes from the picked AP's saved
            // profile key, or else from the password the user entered. DHCP is then awaited if the
            // NIC uses it.
            if (ApSelectedForCls == null)
            {
                return CLSChangePCSsidResult.InternalError;
            }
            if (!this.DisconnectAndConnectApWithDhcpAssign(ApSelectedForCls?.Ssid, GetPassword(ApSelectedForCls), true))
            {
                return CLSChangePCSsidResult.InternalError;
            }
            // ここまできたら正常終了
            return CLSChangePCSsidResult.OK;
        }

        /// <summary>
        /// PCのSSIDを変更後対象に再接続する
        /// </summary>
        /// <returns>処理結果</returns>
        public CLSReconnectPCSsidResult ChangePCSsidToSelected()
        {
            // Same path as the temporary variant except that isTemporary is false, so the
            // connection is requested as a normal one.
            if (ApSelectedForCls == null)
            {
                return CLSReconnectPCSsidResult.InternalError;
            }
            // 変更後ＳＳＩＤで接続する
            if (!this.DisconnectAndConnectApWithDhcpAssign(ApSelectedForCls?.Ssid, GetPassword(ApSelectedForCls), false))
            {
                return CLSReconnectPCSsidResult.InternalError;
            }
            // ここまできたら正常終了
            return CLSReconnectPCSsidResult.OK;
        }

        /// <summary>
        /// PCのSSIDをcls前の状態に戻す
        /// </summary>
        /// <returns>処理結果</returns>
        public bool ReturnPCSsidToOriginal()
        {
            // Both the wrapper and the NIC are needed, because even the disconnect-only path acts
            // on the NIC index.
            if (cnwidifWrapper == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("cnwidifWrapper is null", "ReturnPCSsidToOriginal",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }

            if (ExecuteClsNic == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("ExecuteClsNic is null", "ReturnPCSsidToOriginal",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            // With no previous AP, the PC is only disconnected, and that counts as success
            // whatever the disconnect does.
            if (this.ApConnectedBeforeCls == null)
            {
                // cls前にAP未接続の場合は切断する
                this.cnwidifWrapper.DisconnectAp(this.ExecuteClsNic.NicIndex);
                return true;
            }
            // Reconnects with the previous AP's saved profile key only; an entered password is not
            // used on this path.
            if (!this.DisconnectAndConnectApWithDhcpAssign(ApConnectedBeforeCls?.Ssid, ApConnectedBeforeCls?.Profile?.Dot11Key))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// clsのプリンタへAP経由で接続する
        /// </summary>
        /// <returns>処理結果</returns>
        public bool ConnectApToCLSPrinter()
        {
            // The SSID check runs across all interfaces, so if any NIC is already on the printer's
            // SSID, nothing is changed.
            if (ApConnectionCheck(TargetClsPrinter))
            {
                return true;
            }
            // Joins the printer's network by SSID with a null password, fixed to the printer's MAC
            // address as BSSID and flagged as temporary. On failure the PC goes back to its
            // earlier network or is disconnected.
            if (!this.DisconnectAndConnectApWithDhcpAssign(((IAccessPoint)TargetClsPrinter)?.Ssid, null, true, ((IAccessPoint)TargetClsPrinter)?.MacAddress))
            {
                this.DisconnectOrReconnectApBeforeClsIfExist();
                return false;
            }
            return true;
        }

        /// <summary>
        /// プリンタ接続を切断する
        /// cls許可かつ対象プリンタが検出出来ない場合のシーケンス
        /// </summary>
        /// <returns></returns>
        public CLSDisconnectResult DisconnectClsAndReconnectAp()
        {
            // The return code depends on the native result and on whether the PC was on an AP
            // before. Failure with a previous AP gives FailForReconnectApBeforeCls; no previous AP
            // gives OkForNonConnectionBeforeCls, whatever the result; OK with a previous AP gives
            // OkForReconnectApBeforeCls.
            if (this.cnwidssWrapper == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("cnwidssWrapper is null", "DisconnectClsAndReconnectAp",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return CLSDisconnectResult.InternalError;
            }
            CnwidssError result;
            // A missing NIC counts as non-DHCP and takes the DisConnectCLS path.
            if (this.ExecuteClsNic?.IsDhcpEnable == true)
            {
                result = this.cnwidssWrapper.DisConnectCLSWithoutDhcpChange(null);
            }
            else
            {
                result = this.cnwidssWrapper.DisConnectCLS(null);
                // FILE_WRITE is only logged here; it is not OK, so it feeds the result mapping
                // below like any other failure.
                if (result == CnwidssError.FILE_WRITE)
                {
                    Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("DisConnectCLS cannot be reset dhcp settings", "DisconnectClsAndReconnectAp",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                }
            }
            if (result != CnwidssError.OK && ApConnectedBeforeCls != null)
            {
                return CLSDisconnectResult.FailForReconnectApBeforeCls;
            }
            else if (ApConnectedBeforeCls == null)
            {
                return CLSDisconnectResult.OkForNonConnectionBeforeCls;
            }
            return CLSDisconnectResult.OkForReconnectApBeforeCls;
        }

        /// <summary>
        /// Scans every interface from GetAllNics, wired ones included, for the given SSID, and
        /// returns true at the first matching AP on a band the printer supports. If
        /// AccessPointFactory returns null, the frequency is null, which counts as no match.
        /// </summary>
        public bool SearchTargetAp(IAccessPoint accessPoint)
        {
            if (accessPoint == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("accessPoint is null", "SearchTargetAp",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            if (this.cnwidifWrapper == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("cnwidifWrapper is null", "SearchTargetAp",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            var nicList = GetAllNics();
            foreach (var nic in nicList)
            {
                cnwidifWrapper.GetApInfo(nic.NicIndex, accessPoint.Ssid, out List<ICnwidifApInfo> apInfoList);
                if (apInfoList != null)
                {
                    foreach (var apInfo in apInfoList)
                    {
                        var ap = AccessPointFactory.CreateAccessPoint(apInfo, null, null, nic);
                        if (IsMatchFrequency(ap?.Frequency) == true)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// プリンタがCLS可能な接続状態かを確認する
        /// </summary>
        /// <returns>判定結果</returns>
        /// <remarks>帯域のチェックは行われない</remarks>
        public bool ClsConnectionCheck()
        {
            // Only the SSID is compared, through ApConnectionCheck, so the printer's band and
            // BSSID are not checked here.
            return ApConnectionCheck(this.TargetClsPrinter);
        }

        /// <summary>
        /// プリンタのCLS設定がされているか
        /// </summary>
        /// <returns>判定結果</returns>
        public bool ClsExistenceCheck()
        {
            // Needs ExecuteClsNic and TargetClsPrinter from InitializeCls. The printer counts as
            // present only if a scan for its SSID returns a positive count and an entry whose MAC
            // equals the printer's MAC as an exact string.
            if (this.cnwidifWrapper == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("cnwidifWrapper is null", "ClsExistenceCheck",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            var ret = this.cnwidifWrapper.GetApInfo(this.ExecuteClsNic.NicIndex, ((IAccessPoint)this.TargetClsPrinter).Ssid, out List<ICnwidifApInfo> apInfoList);
            if (apInfoList != null && ret > 0)
            {
                foreach (var apInfo in apInfoList)
                {
                    var ap = AccessPointFactory.CreateAccessPoint(apInfo, null, null, this.ExecuteClsNic);
                    if (ap?.MacAddress == TargetClsPrinter.MacAddress)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 渡されたSSID、認証方式(Authentication)、WEPキーを使って、PCをSSIDに接続し、切断できることを確認する。
        /// </summary>
        /// <param name="accessPoint">接続先のAP</param>
        /// <param name="apPassword">入力されたWEPキー</param>
        /// <returns></returns>
        public bool ConnectApForPasswordCheck(IAccessPoint accessPoint, string apPassword)
        {
            // Checks a password by actually joining the AP with it as a temporary connection. On
            // failure the PC goes back to its earlier AP or is disconnected if it had none.
            if (accessPoint == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("accessPoint is null", "ConnectApForPasswordCheck",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            if (string.IsNullOrEmpty(apPassword))
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("apPassword is null or empty", "ConnectApForPasswordCheck",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            if (!this.DisconnectAndConnectAPWithRetry(accessPoint?.Ssid, apPassword, true))
            {
                this.DisconnectOrReconnectApBeforeClsIfExist();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The out value is null on every failure path and is set only after a successful connect
        /// with the candidate key.
        /// </summary>
        public bool ConnectApForAutoPasswordCheck(IAccessPoint accessPoint, out string apPassword)
        {
            apPassword = null;
            if (accessPoint == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("accessPoint is null", "ConnectApForAutoPasswordCheck",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            // No disconnect has happened yet on this path, so only a reconnect to the earlier AP
            // is tried, and the PC is not disconnected when there was none.
            if (!this.GetCandidatePasswordForCls(accessPoint, out string candidatePassword))
            {
                this.ReconnectApBeforeClsIfExist();
                return false;
            }
            if (!this.DisconnectAndConnectAPWithRetry(accessPoint?.Ssid, candidatePassword, true))
            {
                this.DisconnectOrReconnectApBeforeClsIfExist();
                return false;
            }
            apPassword = candidatePassword;
            return true;
        }

        /// <summary>
        /// An empty password is rejected first. WPA, WPA2 and the mixed variants take the 8-to-64
        /// rule, pure WPA3 variants take the 1-to-127 rule, and Open or any value not listed throws
        /// ArgumentException.
        /// </summary>
        public bool CheckPasswordFormat(ApPassAuthentication authentication, string apPassword)
        {
            if (string.IsNullOrEmpty(apPassword))
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("apPassword is null or empty", "CheckPasswordFormat",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            switch (authentication)
            {
                case ApPassAuthentication.Wpa:
                case ApPassAuthentication.Wpa2:
                case ApPassAuthentication.Wpa2Mix:
                case ApPassAuthentication.Wpa3Mix:
                case ApPassAuthentication.Wpa3PerformanceMix:
                case ApPassAuthentication.Wpa3EnterpriseMix:
                    return this.CheckWpaWpa2Wpa2Wpa3PasswordFormat(apPassword);
                case ApPassAuthentication.Wpa3:
                case ApPassAuthentication.Wpa3Performance:
                case ApPassAuthentication.Wpa3Enterprise:
                    return this.CheckWpa3PasswordFormat(apPassword);
                case ApPassAuthentication.Wpa2Wpa3Mix:
                case ApPassAuthentication.Wpa2Wpa3PerformanceMix:
                    return this.CheckWpaWpa2Wpa2Wpa3PasswordFormat(apPassword);
                default:
                    throw new ArgumentException("Invalid Authentication For [CheckPasswordFormat]", "authentication");
            }
        }

        /// <summary>
        /// Asks the printer, over IPv4 or IPv6 according to its type, which BSSID it is set to, and
        /// compares that with TargetClsPrinter's MAC without regard to case. A printer that is
        /// neither IPv4 nor IPv6 throws. If both values are null, the equality holds and the result
        /// is true.
        /// </summary>
        public bool CheckClsModeMacAddressMatch(IInfraPrinter printer)
        {
            if (printer == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("printer is null or empty", "CheckClsModeMacAddressMatch",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            CnwidssError retCnwidssError;
            ICnwidssSetupUserDot11SetupBssid ssidInfo;
            if (printer.IsIPv4Printer)
            {
                retCnwidssError = cnwidssWrapper.GetInfo(printer.IPAddressStr, printer.MacAddress, out ssidInfo);
            }
            else if (printer.IsIPv6Printer)
            {
                retCnwidssError = cnwidssWrapper.GetInfoByIpv6(printer.IPAddressStr, printer.MacAddress, out ssidInfo);
            }
            else
            {
                throw new ArgumentException("IP種類が未定義の場合はエラー", "printer");
            }

            if (retCnwidssError != CnwidssError.OK)
            {
                return false;
            }
            // Both sides are uppercased with the current culture before comparing, so "aa:bb" and
            // "AA:BB" match.
            if (ssidInfo?.Dot11SetupBssidStr?.ToUpper(CultureInfo.CurrentCulture) ==
                this.TargetClsPrinter?.MacAddress?.ToUpper(CultureInfo.CurrentCulture))
            {
                return true;
            }
            return false;
        }

        public void OpenLocationService()
        {
            // The scheme string is given to Process.Start, which opens it through the shell
            // instead of starting an executable.
            Process.Start(CoreConstants.LocationServiceScheme);
        }

        public bool IsDeniedLocationService()
        {
            // A missing wrapper counts as location access not denied.
            if (cnwwapiWrapper == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("cnwwapiWrapper is null", "IsDeniedLocationService",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            return cnwwapiWrapper.CnwwapiIsDeniedLocationService();
        }

        public bool IsDeniedLocationServiceForOtherProcess()
        {
            // Like IsDeniedLocationService, but asks about other processes; a missing wrapper
            // again gives false.
            if (cnwwapiWrapper == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("cnwwapiWrapper is null", "IsDeniedLocationServiceForOtherProcess",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            return cnwwapiWrapper.CnwwapiIsDeniedLocationServiceForOtherProcess();
        }

        /// <summary>
        /// APからDHCPでIPアサインできるか判定する
        /// </summary>
        /// <param name="ssid">接続先のSSID</param>
        /// <param name="macAdress">ターゲットアクセスポイント(プリンタ含む)のBSSID</param>
        /// <param name="isTemporary">一時的な接続か</param>
        /// <param name="password">password</param>
        /// <returns>処理結果</returns>
        private bool DisconnectAndConnectApWithDhcpAssign(string ssid, string password, bool isTemporary = false, string macAdress = null)
        {
            // Connects first and then waits for DHCP. Both must succeed, so a join that gets no
            // lease still returns false and the PC stays on that network.
            if (string.IsNullOrEmpty(ssid))
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("ssid is null or empty", "DisconnectAndConnectApWithDhcpAssign",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;

            }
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
        /// Allows 8 to 63 characters of any kind, or exactly 64 hexadecimal characters. For
        /// example, "abcdefg" (7 characters) fails, and a 64-character string containing "g" fails.
        /// </summary>
        private bool CheckWpaWpa2Wpa2Wpa3PasswordFormat(string apPassword)
        {
            if (string.IsNullOrEmpty(apPassword))
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("apPassword is null or empty", "CheckWpaWpa2Wpa2Wpa3PasswordFormat",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            if (apPassword.Length < 8 || apPassword.Length > 64)
            {
                return false;
            }
            //パスワードが64桁の場合は「0～9」、「A～F」、「a～f」の値で構成されていなければならない。
            if (apPassword.Length == 64)
            {
                // Uri.IsHexDigit accepts 0-9, A-F and a-f, which is the 64-character rule in the
                // comment above.
                foreach (char c in apPassword)
                {
                    if (!Uri.IsHexDigit(c))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Pure WPA3 passwords may be 1 to 127 characters of any kind, so a 100-character
        /// passphrase that would fail the WPA2 rule passes here.
        /// </summary>
        private bool CheckWpa3PasswordFormat(string apPassword)
        {
            if (string.IsNullOrEmpty(apPassword))
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("apPassword is null or empty", "CheckWpa3PasswordFormat",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            if (apPassword.Length < 1 || apPassword.Length > 127)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 全ＩＦに紐づく全ＳＳＩＤを検索し
        /// 検索結果からCLSプリンタをリストアップする
        /// </summary>
        /// <param name="nicList">PCのNIC判定</param>
        private void SearchAllApAndClsPrinters(IEnumerable<INic> nicList)
        {
            // Nothing is reported through the callbacks when the NIC list or either wrapper is
            // missing; the method just logs and returns.
            if (nicList == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("nicList is null", "SearchAllApAndClsPrinters",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return;
            }
            if (cnwidssWrapper == null || cnwidifWrapper == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("Required Property is null", "SearchAllApAndClsPrinters",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return;
            }

            var searchedApList = new List<IAccessPoint>();

            // プロファイル情報の取得
            var tmpResult = this.cnwidssWrapper.EnumProfileInfoForAdminOnly(out var profileInfos);
            if (!tmpResult)
            {
                // 管理者権限なしでのプロファイル情報の取得
                this.cnwidssWrapper.EnumProfileInfoWithoutPassword(out profileInfos);
            }
            
            Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog($"tmpResult is {tmpResult}", "SearchAllApAndClsPrinters", 
                "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
            Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog($"profileInfosCount is {profileInfos?.Count}", "SearchAllApAndClsPrinters", 
                "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");

            // プロトコル情報取得
            this.cnwidssWrapper.EnumNicInfo(out var nicInfos);
            // Sets 10000 as the GetApInfo timeout on the interface wrapper before scanning; it
            // stays in effect for later GetApInfo calls on that wrapper.
            this.cnwidifWrapper.SetTimeout(10000u, CnwidifTimeoutCode.GetApInfo);

            foreach (var nic in nicList)
            {
                if (nic.NicType != NicType.Wireless)
                {
                    continue;
                }
                // An empty SSID asks the interface for every AP in range instead of one network.
                this.cnwidifWrapper.GetApInfo(nic.NicIndex, string.Empty, out List<ICnwidifApInfo> apList);
                if (apList == null || apList.Count <= 0)
                {
                    continue;
                }
                foreach (var apInfo in apList)
                {
                    // Duplicates are dropped by comparing the scanned BSSID with the MacAddress of
                    // APs already kept. When two NICs see the same AP, the first NIC's copy is the
                    // one reported.
                    if (searchedApList.Exists(a => a.MacAddress == apInfo.BssidStr) == true)
                    {
                        continue;
                    }
                    // Saved profile and NIC protocol data are matched to the AP by SSID alone; if
                    // several APs share an SSID, they get the same profile.
                    var ap = AccessPointFactory.CreateAccessPoint(
                            apInfo,
                            profileInfos?.FirstOrDefault(p => p.Dot11Ssid == apInfo.SsidStr),
                            nicInfos?.FirstOrDefault(p => p.Dot11Ssid == apInfo.SsidStr),
                            nic
                    );
                    if (ap == null)
                    {
                        continue;
                    }
                    // The AP is marked connected if any interface's current SSID equals its SSID,
                    // not only the interface that scanned it.
                    ap.IsConnected = nicList.ToList().Exists(n => ap.Ssid == n.ConnectSsid);

                    searchedApList.Add(ap);

                    // PrinterFactory decides which callback fires: a non-null printer goes to
                    // SearchClsCallBackAction, anything else goes to SearchApCallBackAction as a
                    // plain AP.
                    var printer = PrinterFactory.CreateClsPrinter(ap);
                    if (printer == null)
                    {
                        this.SearchApCallBackAction.Invoke(ap);
                        continue;
                    }
                    this.SearchClsCallBackAction.Invoke(printer);
                }
            }
        }

        /// <summary>
        /// Reading FrequencyOfPrinter here may query the printer. A null frequency or an Unknown
        /// printer band gives false. For example, an IncludeAll printer accepts 2.4 GHz and 5 GHz,
        /// and a Band24GHzOnly printer rejects a 5 GHz AP.
        /// </summary>
        private bool IsMatchFrequency(WifiFrequencyBand? frequency)
        {
            if (!frequency.HasValue)
            {
                return false;
            }
            switch (this.FrequencyOfPrinter)
            {
                case SupportFrequencyBand.IncludeAll:
                    return frequency == WifiFrequencyBand.Band24GHz || frequency == WifiFrequencyBand.Band5GHz;
                case SupportFrequencyBand.Band24GHzOnly:
                    return frequency == WifiFrequencyBand.Band24GHz;
                case SupportFrequencyBand.Band5GHzOnly:
                    return frequency == WifiFrequencyBand.Band5GHz;
                default:
                    return false;
            }
        }

        /// <summary>
        /// cls Setup Infoを生成して設定する
        /// </summary>
        private bool SetSendInfraInfo(IAccessPoint targetAp, IAccessPoint detectApByPrinter, ref ICnwidssSetupInfraInfo infraInfo)
        {
            // The SSID comes from the AP the user chose, while authentication, encryption and
            // channel come from the same AP as the printer saw it. The block is edited in place;
            // fields set before a rejection stay set, but SendInfraInfoToPrinter sends nothing
            // when this returns false.
            if (infraInfo == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("infraInfo is null", "SetSendInfraInfo",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            infraInfo.Dot11Mode = DOT11MODE_INFRA;
            infraInfo.DhcpState = DHCP_ON;
            infraInfo.Ipv6State = IPV6_ON;
            infraInfo.Dot11InfraSsid = targetAp.Ssid;
            infraInfo.Dot11InfraAuthentication = ConvertToInfraAuthentication(detectApByPrinter.Authentication);
            infraInfo.Dot11InfraEncryption = detectApByPrinter.Encryption;
            infraInfo.Dot11InfraChannel = (int)detectApByPrinter.Channel;
            // An authentication type with no known code stops the settings here, before any
            // passphrase is written.
            if (infraInfo.Dot11InfraAuthentication == AUTH_UNKNOWN)
            {
                return false;
            }
            string password = GetPassword(targetAp);
            // Every authentication except AUTH_NONE needs a saved or entered password.
            if (string.IsNullOrEmpty(password) && infraInfo.Dot11InfraAuthentication != AUTH_NONE)
            {
                return false;
            }
            switch (infraInfo.Dot11InfraAuthentication)
            {
                case AUTH_WPA2MIX_PSK:
                case AUTH_WPA2_WPA3MIX_PSK:
                    // For example, a 70-character password is cut to its first 65 characters,
                    // while a 20-character one is kept whole.
                    infraInfo.Dot11InfraWpaPasskey = (password.Length < CNWIDSS_WPA2_PASS_SIZE) ? password : password.Substring(0, CNWIDSS_WPA2_PASS_SIZE);
                    break;
                case AUTH_WPA3_SAE:
                    infraInfo.Dot11InfraWpaPasskey255 = (password.Length < CNWIDSS_WPA3_PASS_SIZE) ? password : password.Substring(0, CNWIDSS_WPA3_PASS_SIZE);
                    break;
                // Open networks leave both passkey fields as the printer reported them.
                case AUTH_NONE:
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Disconnects the NIC once and then makes up to three connect attempts, each after a 2000
        /// ms sleep. A run where all three fail therefore waits at least 6 seconds before returning
        /// false, and each error code is logged.
        /// </summary>
        private bool DisconnectAndConnectAPWithRetry(string ssid, string password, bool isTemporary = false, string macAdress = null)
        {
            if (this.cnwidifWrapper == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("cnwidifWrapper is null", "DisconnectAndConnectAPWithRetry",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            if (this.ExecuteClsNic == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("ExecuteClsNic is null", "DisconnectAndConnectAPWithRetry",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            if (string.IsNullOrEmpty(ssid))
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("ssid is null or empty", "DisconnectAndConnectAPWithRetry",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            this.cnwidifWrapper.DisconnectAp(this.ExecuteClsNic.NicIndex);

            for (int i = 0; i < 3; i++)
            {
                Thread.Sleep(2000);
                // A null BSSID leaves the choice of access point to the connect call; the printer
                // connection passes the printer's MAC to pin it.
                var error = this.cnwidifWrapper.ConnectAp(this.ExecuteClsNic.NicIndex, ssid, macAdress, password, isTemporary);
                if (error == CnwidifError.OK)
                {
                    return true;
                }
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog(
                        string.Format(CultureInfo.InvariantCulture, "ConnectAp is Error: {0}.", error.ToString()),
                       "DisconnectAndConnectAPWithRetry",
                        "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
            }
            return false;
        }

        /// <summary>
        /// Waits for a lease only when the NIC uses DHCP; a static-address NIC passes at once.
        /// </summary>
        private bool IsSuccessWaitDhcpAssigningIfDhcpEnv()
        {
            if (this.ExecuteClsNic == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("ExecuteClsNic is null", "IsSuccessWaitDhcpAssigningIfDhcpEnv",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            if (ExecuteClsNic.IsDhcpEnable && (this.cnwidifWrapper.DhcpV4LeaseObtain(this.ExecuteClsNic.NicIndex) != CnwidifError.OK))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A saved profile key wins over an entered password, empty strings count as missing, and
        /// null is returned when neither is set.
        /// </summary>
        private static string GetPassword(IAccessPoint targetAp)
        {
            string apPassword = targetAp?.Profile?.Dot11Key;
            if (!string.IsNullOrEmpty(apPassword))
            {
                return apPassword;
            }
            apPassword = targetAp?.EnteredPassword;
            if (!string.IsNullOrEmpty(apPassword))
            {
                return apPassword;
            }
            return null;
        }

        /// <summary>
        /// Maps the AP's authentication type to the printer's code: WPA, WPA2 and WPA3-mixed
        /// variants go to AUTH_WPA2MIX_PSK, pure WPA3 variants to AUTH_WPA3_SAE, WPA2/WPA3 mixes to
        /// AUTH_WPA2_WPA3MIX_PSK, and anything else to AUTH_UNKNOWN.
        /// </summary>
        private static int ConvertToInfraAuthentication(ApPassAuthentication authentication)
        {
            if (authentication == ApPassAuthentication.Open)
            {
                return AUTH_NONE;
            }

            switch (authentication)
            {
                case ApPassAuthentication.Open:
                    return AUTH_NONE;
                case ApPassAuthentication.Wpa:
                case ApPassAuthentication.Wpa2:
                case ApPassAuthentication.Wpa2Mix:
                case ApPassAuthentication.Wpa3Mix:
                case ApPassAuthentication.Wpa3PerformanceMix:
                case ApPassAuthentication.Wpa3EnterpriseMix:
                    return AUTH_WPA2MIX_PSK;
                case ApPassAuthentication.Wpa3:
                case ApPassAuthentication.Wpa3Performance:
                case ApPassAuthentication.Wpa3Enterprise:
                    return AUTH_WPA3_SAE;
                case ApPassAuthentication.Wpa2Wpa3Mix:
                case ApPassAuthentication.Wpa2Wpa3PerformanceMix:
                    return AUTH_WPA2_WPA3MIX_PSK;
                default:
                    return AUTH_UNKNOWN;
            }
        }

        /// <summary>
        /// A null target AP asks for an unfiltered search, with no SSID and no channel. The
        /// printer's band is always passed so that the printer limits its scan.
        /// </summary>
        private CLSApSearchResult ApSearchWithParams(IAccessPoint targetAp)
        {
            if (this.cnwidssWrapper == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("cnwidssWrapper is null", "ApSearchWithParams",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return CLSApSearchResult.NG;
            }
            // 検索実行
            var result = cnwidssWrapper.ApSearchExecuteWithParams(
                this.TargetClsPrinter.IPv4AddressStr,
                this.TargetClsPrinter.MacAddress,
                targetAp?.Ssid,
                null,
                (targetAp != null) ? (int?)targetAp.Channel : null,
                this.FrequencyOfPrinter,
                this.ExecuteClsNic?.NicIndex ?? 0);
            // Version errors mean the printer or library lacks this search, and the flag stops
            // later attempts.
            if (result == CnwidssError.API_VERSION || result == CnwidssError.MODEL_VERSION)
            {
                this.IsSupportApSearchWithParams = false;
                return CLSApSearchResult.NotSupport;
            }
            // Any other result, NG included, marks the search as supported, because the printer
            // understood the request.
            this.IsSupportApSearchWithParams = true;
            if (result == CnwidssError.OK)
            {
                return CLSApSearchResult.OK;
            }
            return CLSApSearchResult.NG;
        }

        /// <summary>
        /// AP検索結果の取得を行う
        /// </summary>
        /// <returns>取得結果</returns>
        private bool GetApSearchResult()
        {
            // Reads the result count from the printer and then fetches exactly that many entries,
            // giving each one, built by AccessPointFactory, to SearchApByPrinterCallBackAction.
            if (cnwidssWrapper == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("cnwidssWrapper is null", "GetApSearchResult",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            var apSearchInfo = cnwidssWrapper.GetInfo(this.TargetClsPrinter.IPv4AddressStr, this.TargetClsPrinter.MacAddress, this.ExecuteClsNic?.NicIndex ?? 0, out ICnwidssSetupApSearchInfo setupApSearchInfo);
            // Any non-zero status from the count query stops the method.
            if (apSearchInfo != 0)
            {
                return false;
            }
            var results = setupApSearchInfo?.Dot11APSearchcanResultCount;

            // A missing or negative count is rejected; zero is allowed and fetches an empty list.
            if (!results.HasValue || results < 0)
            {
                return false;
            }
            // ここでrequest代入
            apSearchInfo = cnwidssWrapper.GetApSearchInfoList(
                        this.TargetClsPrinter.IPv4AddressStr,
                        this.TargetClsPrinter.MacAddress,
                        (uint)results,
                        this.ExecuteClsNic?.NicIndex ?? 0, out List<ICnwidssSetupApSearchResultInfo> apSearchResult);
            if (apSearchInfo != CnwidssError.OK)
            {
                return false;
            }
            if (apSearchResult == null)
            {
                return false;
            }
            foreach (var info in apSearchResult)
            {
                var ap = AccessPointFactory.CreateAccessPoint(info);
                SearchApByPrinterCallBackAction.Invoke(ap);
            }
            return true;
        }

        /// <summary>
        /// CLS用ssidの注入を行うためのパスを取得する
        /// 取得経路がAP時と経由時で違ったら取得経路を確認する処理を追加する
        /// </summary>
        /// <param name="accessPoint">接続したイAP</param>
        /// <param name="password">注入するパスのDot11key</param>
        /// <returns>取得結果</returns>
        private bool GetCandidatePasswordForCls(IAccessPoint accessPoint, out string password)
        {
            // Only the enumeration that returns keys is used, so no candidate is found when that
            // call fails. The profile for the AP's own SSID is preferred, then the profile of the
            // AP the PC was on before.
            password = null;
            if (accessPoint == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("accessPoint is null", "GetCandidatePasswordForCls",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }
            if (this.cnwidssWrapper == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("cnwidssWrapper is null", "GetCandidatePasswordForCls",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }

            if (!this.cnwidssWrapper.EnumProfileInfoForAdminOnly(out var profileInfos))
            {
                return false;
            }
            var candidatePasword = profileInfos.FirstOrDefault(p => p.Dot11Ssid == accessPoint.Ssid)
                                   ?? profileInfos.FirstOrDefault(p => p.Dot11Ssid == ApConnectedBeforeCls?.Ssid);
            // Only a null key is rejected, so an empty saved key is returned as the candidate.
            if (candidatePasword?.Dot11Key == null)
            {
                return false;
            }

            password = candidatePasword?.Dot11Key;
            return true;
        }

        /// <summary>
        /// Does nothing when there was no earlier AP or the PC is already on it; otherwise it
        /// reconnects with the saved key and ignores the result.
        /// </summary>
        private void ReconnectApBeforeClsIfExist()
        {
            if (this.ApConnectedBeforeCls == null)
            {
                return;
            }
            if (this.ApConnectionCheck(this.ApConnectedBeforeCls))
            {
                return;
            }

            this.DisconnectAndConnectApWithDhcpAssign(this.ApConnectedBeforeCls.Ssid, this.ApConnectedBeforeCls.Profile?.Dot11Key);
        }

        /// <summary>
        /// Same as ReconnectApBeforeClsIfExist except that, with no earlier AP, it disconnects the
        /// NIC so the PC is not left on the network it just tried.
        /// </summary>
        private void DisconnectOrReconnectApBeforeClsIfExist()
        {
            if (this.ApConnectedBeforeCls == null)
            {
                this.cnwidifWrapper.DisconnectAp(this.ExecuteClsNic.NicIndex);
                return;
            }
            
            if (this.ApConnectionCheck(this.ApConnectedBeforeCls))
            {
                return;
            }

            this.DisconnectAndConnectApWithDhcpAssign(this.ApConnectedBeforeCls.Ssid, this.ApConnectedBeforeCls.Profile?.Dot11Key);
        }

        /// <summary>
        /// 指定したAPに現在の２NICがCLSＳＳＩＤにてaccessPointに接続しているかどうかを確認する
        /// （暗号方式の確認はしない）
        /// </summary>
        /// <param name="accessPoint"></param>
        /// <returns></returns>
        private bool ApConnectionCheck(IAccessPoint accessPoint)
        {
            // Compares only the SSID against each interface's current connection, across all
            // interfaces, and ignores security and BSSID. Each call enumerates the NICs again and
            // fires the NIC callback.
            if (accessPoint == null)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("accessPoint is null", "ApConnectionCheck",
                    "C:\\Subversion\\Setup\\branches\\V5.0.5\\Setup\\Setup\\Setup.Service\\Services\\CablelessSetupService.cs");
                return false;
            }

            foreach (var nic in this.GetAllNics())
            {
                if (nic.ConnectSsid == accessPoint.Ssid)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
