namespace Selnevel.IJ.Setup.Net.Cnwidsd
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Cnwidsd methods.
    /// </summary>
    internal static class CnwidsdMethods
    {
        #region delegate
        /// <summary>
        /// Search call back.
        /// </summary>
        /// <param name="arg">
        /// argument.
        /// </param>
        /// <param name="printerInfo">
        /// printer info.
        /// </param>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void SearchCallback(IntPtr arg, ref TagSearchPrinterInfo printerInfo);
        #endregion

        #region struct
        /// <summary>
        /// Search printer info structure.
        /// </summary>
        public struct TagSearchPrinterInfo
        {
            /// <summary>
            /// NicIndex.
            /// </summary>
            public int NicIndex;

            /// <summary>
            /// IP address.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            public string IpAddressStr;

            /// <summary>
            /// MAC address.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
            public string MacAddressStr;

            /// <summary>
            /// serial number.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
            public string SerialNumberStr;

            /// <summary>
            /// model name.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string ModelName;

            /// <summary>
            /// device type.
            /// </summary>
            public int DeviceType;

            /// <summary>
            /// current connect mode.
            /// </summary>
            public int CurrentConnectMode;

            /// <summary>
            /// device id.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string DeviceId;

            /// <summary>
            /// bonjour name.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string BonjourName;

            /// <summary>
            /// unicast flag.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsUnicast;

            /// <summary>
            /// same segment flag.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsSameSegment;
        }
        #endregion
    }
}
