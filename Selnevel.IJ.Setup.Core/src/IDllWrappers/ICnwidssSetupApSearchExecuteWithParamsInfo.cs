/*
 * Holds the parameters for a targeted access point search: a channel for each of two bands, an
 * SSID, a BSSID and an int mode.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupApSearchExcuteWithParamsInfo構造体)
    /// </summary>
    public interface ICnwidssSetupApSearchExecuteWithParamsInfo
    {
        int Channel24ghz { get; set; }

        int Channel5ghz { get; set; }

        string Ssid { get; set; }

        string Bssid { get; set; }

        int Dot11Mode { get; set; }
    }
}
