/*
 * Wraps a single BSSID string used during wireless setup.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupUserDot11SetupBssid構造体)
    /// </summary>
    public interface ICnwidssSetupUserDot11SetupBssid
    {
        string Dot11SetupBssidStr { get; set; }
    }
}
