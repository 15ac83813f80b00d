/*
 * Holds one interface of an ICnmpu3DeviceInfo as a pair of strings: a device path and a device
 * instance ID.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(Cnmpu3InterfaceInfo構造体)
    /// </summary>
    public interface ICnmpu3InterfaceInfo
    {
        string DevicePath { get; set; }

        string DeviceInstanceID { get; set; }
    }
}
