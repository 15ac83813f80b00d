using System;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Net.Cnwiius {
    /// <summary>
    /// USBインターフェース情報のクラス。
    /// </summary>
    public sealed class InterfaceInfo : IInterfaceInfo {
        /// <summary>
        /// インターフェースの識別に用いるGUID。
        /// </summary>
        public Guid ClassGuid { get; set; }

        /// <summary>
        /// デバイスインスタンスID
        /// </summary>
        public string DeviceInstanceID { get; set; }

        /// <summary>
        /// デバイスパス
        /// </summary>
        public string DevicePath { get; set; }
    }
}
