/*
 * Describes one connected device: 16-bit vendor and product IDs from 0 to 65535, where for example
 * 0x00FF formats as "00FF" with "X4". It also holds descriptor strings, an instance ID and its
 * IInterfaceInfo entries.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwiiusConnectDeviceInfo構造体)
    /// </summary>
    public interface ICnwiiusConnectDeviceInfo
    {
        ushort VendorID { get; }

        ushort ProductID { get; }

        string Manufacturer { get; }

        string SerialNumber { get; }

        string ProductName { get; }

        string InstanceID { get; }

        List<IInterfaceInfo> InterfaceList { get; }
    }
}
