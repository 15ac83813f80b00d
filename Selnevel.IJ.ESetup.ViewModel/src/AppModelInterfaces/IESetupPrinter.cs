using System.Collections.Generic;

using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// プリンタ情報I/F
    /// </summary>
    public interface IESetupPrinter
    {
        /// <summary>
        /// デバイスID
        /// </summary>
        string DeviceID { get; }

        /// <summary>
        /// 表示用シリアル番号
        /// </summary>
        string SerialNumberForView { get; }

        /// <summary>
        /// mac address
        /// </summary>
        string MacAddress { get; set; }

        /// <summary>
        /// ipv4 address
        /// </summary>
        string IPv4Address { get; set; }

        /// <summary>
        /// ipv6 address
        /// </summary>
        string IPv6Address { get; set; }
   
        /// <summary>
        /// CLS対象プリンタ
        /// </summary>
        bool IsDetectedAsClsPrinter { get; }

        /// <summary>
        /// CLS成否
        /// </summary>
        bool? IsClsSuccess { get; set; }

        /// <summary>
        /// プリンターが有線LANに接続している
        /// </summary>
        bool IsWiredLanConnected { get; }

        /// <summary>
        /// プリンターがWlanインフラストラクチャー接続中
        /// </summary>
        bool IsWifiInfraConnected { get; }

        /// <summary>
        /// プリンターがWiFiダイレクト接続中
        /// </summary>
        bool IsDirectConnected { get; }

        /// <summary>
        /// プリンターがUSB接続中
        /// </summary>
        bool IsUsbConnected { get; }

        /// <summary>
        /// 有線/WiFi/USB 接続機器検索IFサポート一覧
        /// </summary>
        List<SupportIF> SupportIFPriorityList { get; set; }

        /// <summary>
        /// Wifi通信方式サポートリスト
        /// </summary>
        List<SupportWifiIF> SupportWifiPriorityList { get; set; }

        /// <summary>
        /// プリンターが 有線/WiFi/USB でDirect通信可能
        /// </summary>
        bool IsDirectAvailable { get; }

        /// <summary>
        /// 非サポートプリンタ
        /// </summary>
        bool IsUnsupported { get; }

        /// <summary>
        /// ESDK(CLS)を使用するプリンタ
        /// </summary>
        object ClsPrinter { get; }

        /// <summary>
        /// Wifi(インフラ)のプリンタ情報構造体
        /// </summary>
        object WifiInfraPrinter { get; }

        /// <summary>
        /// 有線LANのプリンタ情報構造体
        /// </summary>
        object WiredInfraPrinter { get; }

        /// <summary>
        ///  直接通信可能なプリンタのプリンター情報構造体
        /// </summary>
        object  DirectPrinter { get; }

        /// <summary>
        /// USBのプリンタ情報構造体
        /// </summary>
        object UsbPrinter { get; }

        /// <summary>
        /// 自身と同じプリンタか？を比較
        /// </summary>
        /// <remarks>
        /// 重複チェック以外では使わない
        /// </remarks>
        bool IsSamePrinter(IESetupPrinter esetupPrinter);

        /// <summary>
        /// 印刷装置情報の構造体の値で自身プロパティを更新する
        /// </summary>
        /// <param name="printer">構造体</param>
        /// <returns>
        /// 自機器のデータが変わっているか
        /// </returns>
        bool Update(object printer);
    }
}
