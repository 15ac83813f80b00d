/*
 * Merges printer detections that arrive over different paths (CLS, Wi-Fi infrastructure, wired
 * infrastructure, Direct, USB) into one ESetupPrinter per device, kept in the static registry
 * InnerPrinterList. CreateOrUpdate looks for a registered instance that judges the new detection
 * to be the same printer; if one exists the detection is folded in by Update, otherwise the
 * constructor builds and registers a new instance. Every merged IPrinter is kept in
 * PrintersDetectedAsSame, and DeviceID, the connection flags and the typed accessors are all
 * derived from that list. Support is decided once at construction against model names of the
 * current market from the shared IESetupDeviceInfo. ClearInnerPrinters empties the registry so the
 * next round of detection starts fresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.AppModel.ESetupObjects
{
    /// <summary>
    /// eSetup用のプリンタクラス
    /// </summary>
    public class ESetupPrinter : IESetupPrinter, IPrinter
    {
        /// <summary>
        /// PrinterのStaticメソッド。Printerの正規Instantceを生成インスタンス管理を行う
        /// </summary>
        /// <param name="printer">プリンターオブジェクト</param>
        /// <returns>正規の管理用Printerインスタンスを返します</returns>
        public static ESetupPrinter CreateOrUpdate(IPrinter printer)
        {
            if (printer == null)
            {
                throw new ArgumentNullException("printer");
            }

            // List.Find returns the first registered instance that accepts the printer, so when
            // several could match, the earliest registered wins.
            ESetupPrinter innerPrinter = InnerPrinterList.Find(mp => mp.IsSamePrinter(printer));
            if (innerPrinter == null)
            {
                // The constructor adds the new instance to InnerPrinterList itself, so nothing is
                // added here.
                return new ESetupPrinter(printer);
            }

            innerPrinter.Update(printer);

            return innerPrinter;
        }

        /// <summary>
        /// クラス内部に管理されているPrinterのクリア処理です。
        /// </summary>
        /// 各情報の表示前にPrinter情報の更新をするために呼びます。
        public static void ClearInnerPrinters()
        {
            // Only the registry is emptied; instances already handed out keep their merged
            // detections but CreateOrUpdate can no longer find them, so a printer detected again
            // gets a new instance.
            InnerPrinterList.Clear();
        }

        /// <summary>
        /// モデルのリスト
        /// </summary>
        public List<SupportIF> SupportIFPriorityList
        {
            get;
            set;
        } = new List<SupportIF>();

        /// <summary>
        /// WiFiIFモデルのリスト
        /// </summary>
        public List<SupportWifiIF> SupportWifiPriorityList
        {
            // IsDirectAvailable looks for SupportWifiIF.Direct here; it starts empty, so Direct is
            // unavailable until a caller fills the list.
            get;
            set;
        } = new List<SupportWifiIF>();

        /// <summary>
        /// 比較判断用にIPrinterインスタンスを同一として使用するため、リストに格納
        /// </summary>
        private IList<IPrinter> PrintersDetectedAsSame
        {
            // Every detection merged into this instance, in arrival order, with the constructor's
            // printer first.
            get;
            set;
        } = new List<IPrinter>();

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="printer"></param>
        public ESetupPrinter(IPrinter printer)
        {
            if (printer == null)
            {
                throw new ArgumentNullException("printer");
            }

            // Last5ofSerial is get-only and set only here, so later detections never change it;
            // SerialNumber can still be replaced by Update.
            SerialNumber = printer.SerialNumber;
            Last5ofSerial = printer.Last5ofSerial;

            // Only infrastructure detections carry MAC and IP. An IPv4 address fills IPv4Address,
            // an IPv6 address fills IPv6Address, and the other field keeps NoItemString; with no
            // IP address both keep it.
            if (printer is IInfraPrinter infraPrinter)
            {
                MacAddress = infraPrinter.MacAddress;
                if (infraPrinter.IPAddress?.AddressFamily == AddressFamily.InterNetwork)
                {
                    IPv4Address = infraPrinter.IPAddress.ToString();
                }
                else if (infraPrinter.IPAddress?.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    IPv6Address = infraPrinter.IPAddress.ToString();
                }
            }

            // Stored before the support check and registration so DeviceID and the typed accessors
            // already see this detection.
            PrintersDetectedAsSame.Add(printer);

            // Checked once, with this first detection's raw DeviceID; IsUnsupported is get-only
            // and later merges never re-evaluate it.
            if (!CheckIsSupportModel(printer.DeviceID))
            {
                IsUnsupported = true;
            }

            // Registering in the constructor makes every instance findable by CreateOrUpdate,
            // including one built directly with new.
            InnerPrinterList.Add(this);
        }

        /// <summary>
        /// デバイスID
        /// </summary>
        public string DeviceID
        {
            get
            {
                // Prefers the first detection whose DeviceID already contains a space. If none
                // does, the first detection's ID is used with "series" rewritten as " series", so
                // "ABC100series" becomes "ABC100 series"; a null ID gives an empty string.
                IPrinter innerPrinter = PrintersDetectedAsSame.FirstOrDefault(p => p.DeviceID?.Contains(" ") ?? false);
                if (innerPrinter == null)
                {
                    return PrintersDetectedAsSame.FirstOrDefault()?.DeviceID?.Replace("series", " series") ?? string.Empty;
                }

                return innerPrinter.DeviceID ?? string.Empty;
            }
        }

        /// <summary>
        /// シリアルナンバー。
        /// </summary>
        public string SerialNumber { get; private set; }

        /// <summary>
        /// シリアルナンバー5桁。
        /// </summary>
        public string Last5ofSerial { get; }

        /// <summary>
        /// シリアルナンバー表示用。
        /// </summary>
        public string SerialNumberForView
        {
            get
            {
                // With no last five digits NoItemString is shown; otherwise the Upper4ofSerial
                // prefix is put in front, as prefix + "12345".
                return string.IsNullOrEmpty(this.Last5ofSerial) ? ViewModelConstants.NoItemString : ViewModelConstants.Upper4ofSerial + this.Last5ofSerial;
            }
        }

        /// <summary>
        /// PDR。
        /// </summary>
        public string Pdr
        {
            get;
            set;
        }

        /// <summary>
        /// SupportCode。
        /// </summary>
        public string CurrentSupportCode
        {
            get;
            set;
        }

        /// <summary>
        /// MACアドレス表示用。
        /// </summary>
        public string MacAddress { get; set; } = ViewModelConstants.NoItemString;

        /// <summary>
        /// IPv4アドレス表示用。
        /// </summary>
        public string IPv4Address { get; set; } = ViewModelConstants.NoItemString;

        /// <summary>
        /// IPv6アドレス表示用。
        /// </summary>
        public string IPv6Address { get; set; } = ViewModelConstants.NoItemString;

        /// <summary>
        /// サポート対象外フラグ
        /// </summary>
        public bool IsUnsupported { get; }

        /// <summary>
        /// cls接続フラグ
        /// </summary>
        public bool IsDetectedAsClsPrinter
        {
            get
            {
                return this.ClsPrinter != null;
            }
        }

        /// <summary>
        /// SN取得成功時T
        /// </summary>
        public bool? IsClsSuccess { get; set; }

        /// <summary>
        /// 有線接続印刷可能フラグ
        /// </summary>
        public bool IsWiredLanConnected
        {
            get
            {
                // Each connection flag is true once at least one merged detection implements the
                // matching interface, so one instance can report several connections at once.
                return WiredInfraPrinter != null;
            }
        }

        /// <summary>
        /// Wi-Fi接続印刷可能フラグ
        /// </summary>
        public bool IsWifiInfraConnected
        {
            get
            {
                return WifiInfraPrinter != null;
            }
        }

        /// <summary>
        /// 無線LAN（ダイレクト接続印刷可能フラグ）
        /// </summary>
        public bool IsDirectConnected
        {
            get
            {
                return DirectPrinter != null;
            }
        }

        /// <summary>
        /// USB接続印刷可能フラグ/
        /// </summary>
        public bool IsUsbConnected
        {
            get
            {
                return UsbPrinter != null;
            }
        }

        /// <summary>
        /// Directモデルの場合にWifi優先リストに「直接接続」が入っている
        /// かつObserverがDirect可能と判定したと判定した時
        /// </summary>
        public bool IsDirectAvailable
        {
            get
            {
                // Needs both conditions: Direct in the Wi-Fi priority list and a merged Direct
                // detection.
                return this.SupportWifiPriorityList.Contains(SupportWifiIF.Direct)
                    && this.IsDirectConnected;
            }
        }

        /// <summary>
        /// ClsPrinter
        /// </summary>
        public object ClsPrinter
        {
            get
            {
                // These accessors return the first detection of that kind as object, or null when
                // none has been merged.
                return PrintersDetectedAsSame.FirstOrDefault(p => p is IClsPrinter);
            }
        }

        /// <summary>
        /// WifiInfraPrinter
        /// </summary>
        public object WifiInfraPrinter
        {
            get
            {
                return PrintersDetectedAsSame.FirstOrDefault(p => p is IWifiInfraPrinter);
            }
        }

        /// <summary>
        /// WiredInfraPrinter
        /// </summary>
        public object WiredInfraPrinter
        {
            get
            {
                return PrintersDetectedAsSame.FirstOrDefault(p => p is IWiredInfraPrinter);
            }
        }

        /// <summary>
        /// DirectPrinter
        /// </summary>
        public object DirectPrinter
        {
            get
            {
                return PrintersDetectedAsSame.FirstOrDefault(p => p is IDirectPrinter);
            }
        }

        /// <summary>
        /// UsbPrinter
        /// </summary>
        public object UsbPrinter
        {
            get
            {
                return PrintersDetectedAsSame.FirstOrDefault(p => p is IUsbPrinter);
            }
        }

        /// <summary>
        /// SmartGSアプリ対応フラグ。
        /// </summary>
        public bool? IsSupportAppSmartGS
        {
            get;
            set;
        }

        /// <summary>
        /// テナント機能対応フラグ。
        /// </summary>
        public bool? IsSupportSubscription
        {
            get;
            set;
        }

        /// <summary>
        /// ROM自動更新対応フラグ。
        /// </summary>
        public bool? IsSupportAutoRomUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// WEB誘導時の接続タイプ。
        /// </summary>
        public string GotoWebType
        {
            get;
            set;
        }

        /// <summary>
        /// 同一PrinterかどうかはPPrinterに聞いてもらう
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public bool IsSamePrinter(IPrinter printer)
        {
            // Stored detections are asked in order. A CLS detection is asked but does not stop the
            // loop; the first non-CLS detection gives the final answer. For [CLS, Wi-Fi] where CLS
            // says true and Wi-Fi says false, the result is false; if all are CLS, the last one's
            // answer stands; with no detections the result is false.
            bool isSame = false;
            foreach (IPrinter innerPrinter in PrintersDetectedAsSame)
            {
                isSame = innerPrinter.IsSamePrinter(printer);
                if (!(innerPrinter is IClsPrinter))
                {
                    break;
                }
            }
            return isSame;
        }

        /// <summary>
        /// 同一PrinterかどうかはPPrinterに聞いてもらう
        /// </summary>
        /// <param name="esetupPrinter">IESetupPrinter</param>
        /// <returns>bool</returns>
        public bool IsSamePrinter(IESetupPrinter esetupPrinter)
        {
            bool isSame = false;
            // Only an argument that also implements IPrinter can match; anything else gives false.
            // The loop matches the overload above, but the argument does the comparing,
            // printer.IsSamePrinter(innerPrinter).
            IPrinter printer = esetupPrinter as IPrinter;
            if (printer != null)
            {
                foreach (IPrinter innerPrinter in PrintersDetectedAsSame)
                {
                    isSame = printer.IsSamePrinter(innerPrinter);
                    if (!(innerPrinter is IClsPrinter))
                    {
                        break;
                    }
                }
            }
            return isSame;
        }

        /// <summary>
        /// 楽ネットワークテスト用の同一プリンター判定。
        /// </summary>
        /// <param name="printerObj"></param>
        /// <returns></returns>
        public bool Update(object printerObj)
        {
            // Public way to merge a detection: a non-IPrinter object, or a printer judged
            // different, returns false and leaves this instance unchanged.
            IPrinter printer = printerObj as IPrinter;
            if (printer != null && this.IsSamePrinter(printer))
            {
                this.Update(printer);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// ESetupPrinterのインスタンスをUpdateする
        /// </summary>
        private void Update(IPrinter printer)
        {
            if (printer == null)
            {
                throw new ArgumentNullException("printer");
            }

            // CLS detections never overwrite the serial, and an empty serial from any detection is
            // ignored, keeping the earlier value.
            if (!(printer is IClsPrinter) && !string.IsNullOrEmpty(printer.SerialNumber))
            {
                SerialNumber = printer.SerialNumber;
            }

            if (printer is IInfraPrinter infraPrinter)
            {
                // A Direct detection writes MAC or IP only where the current value is null or
                // empty, while any other infrastructure detection overwrites; so after Wi-Fi then
                // Direct, the Wi-Fi values remain.
                if (string.IsNullOrEmpty(MacAddress) || !(infraPrinter is IDirectPrinter))
                {
                    MacAddress = infraPrinter.MacAddress;
                }

                if (infraPrinter.IPAddress?.AddressFamily == AddressFamily.InterNetwork)
                {
                    if (string.IsNullOrEmpty(IPv4Address) || !(infraPrinter is IDirectPrinter))
                    {
                        IPv4Address = infraPrinter.IPAddress.ToString();
                    }
                }
                else if (infraPrinter.IPAddress?.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    if (string.IsNullOrEmpty(IPv6Address) || !(infraPrinter is IDirectPrinter))
                    {
                        IPv6Address = infraPrinter.IPAddress.ToString();
                    }
                }
            }

            // Appended after the field updates with no duplicate check, so merging the same object
            // twice stores it twice.
            PrintersDetectedAsSame.Add(printer);
        }

        /// <summary>
        /// サポート機種かどうか
        /// </summary>
        /// <param name="deviceID">DeviceID</param>
        /// <returns>サポート機種かどうか</returns>
        private bool CheckIsSupportModel(string deviceID)
        {
            List<string> tmpList = GetSupportDeviceIDList();
            foreach (string supportDeviceID in tmpList)
            {
                // Spaces are removed from both sides and then matched exactly, case-sensitive:
                // "ABC 100 series" matches "ABC100series" but not "abc100series". A null deviceID
                // matches only a null model name, and an empty support list makes every printer
                // unsupported.
                if (deviceID?.Replace(" ", string.Empty) == supportDeviceID?.Replace(" ", string.Empty))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 管理対象のPrinterインスタンスのリスト
        /// </summary>
        private static readonly List<ESetupPrinter> InnerPrinterList = new List<ESetupPrinter>();

        /// <summary>
        /// サポート機種リスト
        /// </summary>
        private static List<string> GetSupportDeviceIDList()
        {
            // Takes the first entry from shared storage, then the first residence whose
            // ResidenceId matches Market ignoring case, and returns its devices' ModelName values
            // (read from product_name). A missing link anywhere gives an empty list.
            var deviceFile = StorageFactory.GetSharedInstanceAsReadOnly<IESetupDeviceInfo>().ListAllAsReadOnly().FirstOrDefault();
            var supportedResidence = deviceFile?.Residences?.Where(d => d.ResidenceId.ToLowerInvariant() == AppModel.Properties.AppModelSettings.Market.ToLowerInvariant()).FirstOrDefault();
            var supportedDevices = supportedResidence?.DeviceList?.Select(d => d.ModelName).ToList();
            return supportedDevices ?? new List<string>();
        }
    }
}
