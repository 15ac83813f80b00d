/*
 * Describes one access point as seen from the host NIC named by HostNicIndex. Every radio
 * property, from PHY type to frequency, is a plain int, with no enum typing here.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupApInfo構造体)
    /// </summary>
    public interface ICnwidssSetupApInfo
    {
        int HostNicIndex { get; set; }

        string Dot11Ssid { get; set; }

        string Dot11Bssid { get; set; }

        int Dot11PhyType { get; set; }

        int Dot11SignalLevel { get; set; }

        int Dot11Authentication { get; set; }

        int Dot11Encryption { get; set; }

        int Dot11Channel { get; set; }

        int Dot11Frequency { get; set; }
    }
}
