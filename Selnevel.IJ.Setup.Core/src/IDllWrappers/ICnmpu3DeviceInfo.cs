/*
 * Describes one device found by ICnmpu3Wrapper.Pu3EnumDeviceInfo: a model name, a parent name, and
 * the list of interfaces reached through it.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(Cnmpu3DeviceInfo構造体)
    /// </summary>
    public interface ICnmpu3DeviceInfo
    {
        string ModelName { get; set;}

        string ParentName { get; set; }

        List<ICnmpu3InterfaceInfo> InterfaceList { get; set; }
    }
}
