/*
 * Holds one device interface listed in ICnwiiusConnectDeviceInfo.InterfaceList: its class GUID,
 * its instance ID and its device path.
 */
using System;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(DeviceInfo構造体)
    /// </summary>
    public interface IInterfaceInfo
    {
        Guid ClassGuid { get; }

        string DeviceInstanceID { get; }

        string DevicePath { get; }
    }
}
