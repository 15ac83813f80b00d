/*
 * Holds a single int signal level for infrastructure mode.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupDot11SignalLevelInfo構造体)
    /// </summary>
    public interface ICnwidssSetupDot11SignalLevelInfo
    {
        int Dot11InfraSignalLevel { get; set; }
    }
}
