namespace Selnevel.IJ.Setup.Net.Cnwidif
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Cnwidif methods: the native records of the library. Field order and sizes mirror the
    /// native structs (sequential layout, natural alignment, 8-bit strings, one-byte bools), so
    /// fields must not be reordered or retyped.
    /// </summary>
    internal static class CnwidifMethods
    {
        #region struct
        /// <summary>
        /// One network interface of the PC. Each list is an array of Count records that the
        /// pointer beside it points to (zero when the count is 0). x64: 128 bytes; IfIndex@0,
        /// MacAddressStr@4, IsEnable@17, IsIpv4Enable@18, IsDhcpv4Enable@19, Ipv4AddressCount@20,
        /// Ipv4AddressList@24, Ipv4RouterCount@32, Ipv4RouterList@40, IsIpv6Enable@48,
        /// Ipv6AddressCount@52, Ipv6AddressList@56, Ipv6RouterCount@64, Ipv6RouterList@72,
        /// IsWlan@80, IsPowerOnWlan@81, IsConnectWlan@82, ConnectSsid@83, ConnectChannel@116,
        /// IsBluetooth@120.
        /// </summary>
        public struct TagIfInfo
        {
            /// <summary>
            /// Interface index.
            /// </summary>
            public uint IfIndex;

            /// <summary>
            /// MAC address, 12 hex digits.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
            public string MacAddressStr;

            [MarshalAs(UnmanagedType.U1)]
            public bool IsEnable;

            [MarshalAs(UnmanagedType.U1)]
            public bool IsIpv4Enable;

            [MarshalAs(UnmanagedType.U1)]
            public bool IsDhcpv4Enable;

            public uint Ipv4AddressCount;

            /// <summary>
            /// TagIpv4AddressInfo[Ipv4AddressCount].
            /// </summary>
            public IntPtr Ipv4AddressList;

            public uint Ipv4RouterCount;

            /// <summary>
            /// TagIpv4RouterInfo[Ipv4RouterCount].
            /// </summary>
            public IntPtr Ipv4RouterList;

            [MarshalAs(UnmanagedType.U1)]
            public bool IsIpv6Enable;

            public uint Ipv6AddressCount;

            /// <summary>
            /// TagIpv6AddressInfo[Ipv6AddressCount].
            /// </summary>
            public IntPtr Ipv6AddressList;

            public uint Ipv6RouterCount;

            /// <summary>
            /// TagIpv6RouterInfo[Ipv6RouterCount].
            /// </summary>
            public IntPtr Ipv6RouterList;

            /// <summary>
            /// A wireless LAN interface.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsWlan;

            /// <summary>
            /// Its radio is on.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsPowerOnWlan;

            /// <summary>
            /// It is joined to an access point; ConnectSsid and ConnectChannel are that one's.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsConnectWlan;

            /// <summary>
            /// SSID, UTF-8, NUL-padded.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            public byte[] ConnectSsid;

            public uint ConnectChannel;

            [MarshalAs(UnmanagedType.U1)]
            public bool IsBluetooth;
        }

        /// <summary>
        /// One IPv4 address of an interface (33 bytes).
        /// </summary>
        public struct TagIpv4AddressInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string Ipv4AddressStr;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string Ipv4NetMaskAddressStr;

            /// <summary>
            /// The address was leased by DHCP.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsDhcpv4Enable;
        }

        /// <summary>
        /// One IPv4 default router of an interface (17 bytes).
        /// </summary>
        public struct TagIpv4RouterInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string Ipv4RouterAddressStr;

            [MarshalAs(UnmanagedType.U1)]
            public bool IsDhcpv4Enable;
        }

        /// <summary>
        /// One IPv6 address of an interface (52 bytes; Ipv6PrefixLength@48).
        /// </summary>
        public struct TagIpv6AddressInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            public string Ipv6AddressStr;

            public uint Ipv6PrefixLength;
        }

        /// <summary>
        /// One IPv6 default router of an interface (46 bytes).
        /// </summary>
        public struct TagIpv6RouterInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            public string Ipv6RouterAddressStr;
        }

        /// <summary>
        /// One access point an interface sees (60 bytes; Ssid@0, BssidStr@33, Channel@48, Rssi@52,
        /// Noise@56).
        /// </summary>
        public struct TagApInfo
        {
            /// <summary>
            /// SSID, UTF-8, NUL-padded.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            public byte[] Ssid;

            /// <summary>
            /// BSSID, 12 hex digits.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
            public string BssidStr;

            public uint Channel;

            /// <summary>
            /// Signal strength in dBm.
            /// </summary>
            public int Rssi;

            /// <summary>
            /// Noise level in dBm.
            /// </summary>
            public int Noise;
        }
        #endregion
    }
}
