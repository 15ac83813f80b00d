/*
 * Describes one entry of the list that GetApSearchInfoList and GetApSearchInfoListByIpv6 return.
 * SSID and BSSID are strings, and channel, signal level, PHY type, encryption and authentication
 * are ints.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupApSearchResultInfo構造体)
    /// </summary>
    public interface ICnwidssSetupApSearchResultInfo
    {
        int Dot11APSearchResultPhyType { get; set; }

        string Dot11APSearchResultSsid { get; set; }

        int Dot11APSearchResultChannel { get; set; }

        int Dot11APSearchResultSignalLevel { get; set; }

        string Dot11APSearchResultBssidStr { get; set; }

        int Dot11APSearchResultEncryption { get; set; }

        int Dot11APSearchResultAuthentication { get; set; }
    }
}
