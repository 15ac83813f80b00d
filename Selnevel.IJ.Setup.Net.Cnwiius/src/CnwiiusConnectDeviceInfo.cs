using System;
using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Net.Cnwiius {
    /// <summary>
    /// CNWIIUSライブラリが利用する、接続機器情報のクラス。
    /// </summary>
    public class CnwiiusConnectDeviceInfo : ICnwiiusConnectDeviceInfo {
        /// <summary>
        /// ベンダーID
        /// </summary>
        public UInt16 VendorID { get; set; }
        /// <summary>
        /// プロダクトID
        /// </summary>
        public UInt16 ProductID { get; set; }
        /// <summary>
        /// メーカー名
        /// </summary>
        public String Manufacturer { get; set; }
        /// <summary>
        /// シリアル番号
        /// </summary>
        public String SerialNumber { get; set; }
        /// <summary>
        /// 製品名
        /// </summary>
        public String ProductName { get; set; }
        /// <summary>
        /// インスタンスID
        /// </summary>
        public String InstanceID { get; set; }
        /// <summary>
        /// インターフェース情報配列
        /// </summary>
        public List<IInterfaceInfo> InterfaceList { get; set; }
    }
}
