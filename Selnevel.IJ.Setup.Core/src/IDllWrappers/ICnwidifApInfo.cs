/*
 * Describes one access point seen on an interface: SSID and BSSID as strings, a uint channel, and
 * Rssi and Noise as signed integers.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidifApInfo構造体)
    /// </summary>
    public interface ICnwidifApInfo
    {
        string SsidStr { get; set; }

        string BssidStr { get; set; }

        uint Channel { get; set; }

        int Rssi { get; set; }

        int Noise { get; set; }
    }
}
