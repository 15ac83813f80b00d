/*
 * Holds three strings that describe a device: firmware version, device name and location.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupDeviceInfo構造体)
    /// </summary>
    public interface ICnwidssSetupDeviceInfo
    {
        string FirmVersionStr { get; set; }

        string DeviceName { get; set; }

        string Location { get; set; }
    }
}
