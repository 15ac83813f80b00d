using System;
using System.Runtime.InteropServices;
using Selnevel.IJ.Setup.Core;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Setup.Net.Cnwidss
{
    /// <summary>
    /// Cnwidss method helper class.
    /// </summary>
    internal static class CnwidssMethod
    {
        /// <summary>
        /// Setup status information
        /// </summary>
        internal struct TagSetupStateInfo
        {
            /// <summary>
            /// Device priority
            /// </summary>
            internal int LanAndDo11Support;
            /// <summary>
            /// Device priority state
            /// </summary>
            internal int LanAndDot11State;
            /// <summary>
            /// Connect mode
            /// </summary>
            internal int CurrentConnectMode;
            /// <summary>
            /// Dot11 device priority
            /// </summary>
            internal int Dot11Support;
            /// <summary>
            /// Wireless LAN Infra-structure mode
            /// </summary>
            internal int Dot11Mode;
            /// <summary>
            /// IPv4 protocol
            /// </summary>
            internal int DhcpState;
            /// <summary>
            /// IPv6 protocol
            /// </summary>
            internal int Ipv6State;
            /// <summary>
            /// Link local address
            /// </summary>
            internal int Ipv6LinklocalState;
            /// <summary>
            /// Statefull address
            /// </summary>
            internal int Ipv6Dhcp6State;
            /// <summary>
            /// Stateless address
            /// </summary>
            internal int Ipv6StatelessState;
            /// <summary>
            /// Mannual address
            /// </summary>
            internal int Ipv6ManualState;

            /// <summary>
            /// Constructor SetupStateInfo class
            /// </summary>
            /// <param name="iInfo">instance of ICnwidssSetupStateInfo class</param>
            internal TagSetupStateInfo(ICnwidssSetupStateInfo iInfo)
            {
                // The struct has default sequential layout, so the native side reads these fields
                // in declaration order. The order of assignments here does not matter, but
                // reordering or inserting field declarations changes the layout the native library
                // sees.
                this.LanAndDo11Support = iInfo.LanAndDo11Support;
                this.LanAndDot11State = iInfo.LanAndDot11State;
                this.CurrentConnectMode = iInfo.CurrentConnectMode;
                this.Dot11Support = iInfo.Dot11Support;
                this.Dot11Mode = iInfo.Dot11Mode;
                this.DhcpState = iInfo.DhcpState;
                this.Ipv6State = iInfo.Ipv6State;
                this.Ipv6LinklocalState = iInfo.Ipv6LinklocalState;
                this.Ipv6Dhcp6State = iInfo.Ipv6Dhcp6State;
                this.Ipv6StatelessState = iInfo.Ipv6StatelessState;
                this.Ipv6ManualState = iInfo.Ipv6ManualState;
            }
        }

        /// <summary>
        /// Setup device information
        /// </summary>
        internal struct TagSetupDeviceInfo
        {
            /// <summary>
            /// Firm vertion
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            internal string FirmVersionStr;
            /// <summary>
            /// Model name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 193)]
            internal string DeviceName;
            /// <summary>
            /// Support location
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string Location;

            /// <summary>
            /// Constructor SetupDeviceInfo class
            /// </summary>
            /// <param name="iInfo">instance of ICnwidssSetupDeviceInfo class</param>
            internal TagSetupDeviceInfo(ICnwidssSetupDeviceInfo iInfo)
            {
                // ByValTStr fields are copied into fixed inline buffers, and one slot always goes
                // to the terminator. FirmVersionStr keeps at most 7 characters, DeviceName 192 and
                // Location 255. Longer text is cut off silently rather than raising an error.
                this.FirmVersionStr = iInfo.FirmVersionStr;
                this.DeviceName = iInfo.DeviceName;
                this.Location = iInfo.Location;
            }
        }

        /// <summary>
        /// Setup protocol information
        /// </summary>
        internal struct TagSetupProtocolInfo
        {
             //IPv4 protocol
            internal int DhcpState;
             //IPv4 mannual address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string Ipv4ManualAddressStr;
             //IPv4 mannual subnet mask address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string Ipv4ManualNetMaskAddressStr;
             //IPv4 mannual gateway address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string Ipv4ManualRouterAddressStr;
             //IPv4 DHCP address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string Ipv4DhcpAddressStr;
             //IPv4 DHCP subnetmask address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string Ipv4DhcpNetMaskAddressStr;
             //IPv4 DHCP gateway address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string Ipv4DhcpRouterAddressStr;
             //IPv6 protocol
            internal int Ipv6State;
             //IPv6 link local addresss
            internal int Ipv6LinklocalState;
             //IPv6 Linklocal address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6LinklocalAddress;
             //IPv6 link local addresss length
            internal int Ipv6LinklocalPrefixlen;
             //IPv6 statefull address state
            internal int Ipv6Dhcp6State;
             //IPv6 statefull address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6StatefulAddress;
             //IPv6 statefull addresss length
            internal int Ipv6StatefulPrefixlen;
            //IPv6 stateless address state
            internal int Ipv6StatelessState;
             //IPv6 stateless address1
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6StatelessAddress1;
             //IPv6 stateless addresss length1
            internal int Ipv6StatelessPrefixlen1;
            //IPv6 stateless address2
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6StatelessAddress2;
            //IPv6 stateless addresss length2
            internal int Ipv6StatelessPrefixlen2;
            //IPv6 stateless address3
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6StatelessAddress3;
            //IPv6 stateless addresss length3
            internal int Ipv6StatelessPrefixlen3;
             //IPv6 stateless address4
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6StatelessAddress4;
            //IPv6 stateless addresss length4
            internal int Ipv6StatelessPrefixlen4;
            //IPv6 stateless address5
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6StatelessAddress5;
            //IPv6 stateless addresss length5
            internal int Ipv6StatelessPrefixlen5;
            //IPv6 stateless address6
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6StatelessAddress6;
            //IPv6 stateless addresss length6
            internal int Ipv6StatelessPrefixlen6;
            //IPv6 stateless address7
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6StatelessAddress7;
            //IPv6 stateless addresss length7
            internal int Ipv6StatelessPrefixlen7;
            //IPv6 stateless address8
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6StatelessAddress8;
            //IPv6 stateless addresss length8
            internal int Ipv6StatelessPrefixlen8;
             //IPv6 manual addresss state
            internal int Ipv6ManualState;
             //IPv6 manual address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6ManualAddress;
             //IPv6 manual address length
            internal int Ipv6ManualPrefixlen;
             //IPv6 manual gateway address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6ManualRouterAddress;
             //IPv6 manual gateway address length
            internal int Ipv6ManualRouterPrefixlen;
             //Connect mode
            internal int CurrentConnectMode;
             //Device priority
            internal int LanAndDo11Support;
             //Dot11 device priority
            internal int Dot11Support;
             //Wireless LAN infrastructure mode
            internal int Dot11Mode;
            //Dot11 infrastructure mode : SSID frequency band
            internal int Dot11InfraSupportFrequencyBand;
            //Dot11 infrastructure mode : SSID accepted type of physical layer
            internal int Dot11InfraSupportPhyType;
            //Dot11 infrastructure : type of physical later for connect access point
            internal int Dot11InfraPhyType;
             //SSID string
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            internal byte[] Dot11InfraSsid;
            //Channel number
            internal int Dot11InfraChannel;
            //Authentification method
            internal int Dot11InfraAuthentication;
            //Encryption method
            internal int Dot11InfraEncryption;

            //Dot11 ap mode : SSID frequency band
            internal int Dot11ApmodeSupportFrequencyBand;
            //Dot11 ap mode : SSID accepted type of physical layer
            internal int Dot11ApmodeSupportPhyType;
            //Dot11 ap mode : type of physical later for connect access point
            internal int Dot11ApmodePhyType;
            //SSID string
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            internal byte[] Dot11ApmodeSsid;
            //Chanel number
            internal int Dot11ApmodeChannel;
            //Authentification method
            internal int Dot11ApmodeAuthentication;
            //Encryption method
            internal int Dot11ApmodeEncryption;

            //Dot11 direct mode : type of physical later for connect access point
            internal int Dot11DirectPhyType;
            //SSID string
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            internal byte[] Dot11DirectSsid;
            //Chanel number
            internal int Dot11DirectChannel;
            //Authentification method
            internal int Dot11DirectAuthentication;
            //Encryption method
            internal int Dot11DirectEncryption;

            /// <summary>
            /// SetupProtocolInfo information constructor
            /// </summary>
            internal TagSetupProtocolInfo(ICnwidssSetupProtocolInfo iInfo)
            {
                // The layout interleaves ints and fixed text buffers in exactly the order the
                // native struct expects. Keep field declarations in step with it; the order of
                // these assignments is free.
                this.DhcpState = iInfo.DhcpState;
                this.Ipv4ManualAddressStr = iInfo.Ipv4ManualAddressStr;
                this.Ipv4ManualNetMaskAddressStr = iInfo.Ipv4ManualNetMaskAddressStr;
                this.Ipv4ManualRouterAddressStr = iInfo.Ipv4ManualRouterAddressStr;
                this.Ipv4DhcpAddressStr = iInfo.Ipv4DhcpAddressStr;
                this.Ipv4DhcpNetMaskAddressStr = iInfo.Ipv4DhcpNetMaskAddressStr;
                this.Ipv4DhcpRouterAddressStr = iInfo.Ipv4DhcpRouterAddressStr;
                this.Ipv6State = iInfo.Ipv6State;
                this.Ipv6LinklocalState = iInfo.Ipv6LinklocalState;
                // The IPv6 text buffers hold 46 slots, enough for a 45-character textual address
                // plus the terminator. The prefix length travels separately as an int.
                this.Ipv6LinklocalAddress = iInfo.Ipv6LinklocalAddress;
                this.Ipv6LinklocalPrefixlen = iInfo.Ipv6LinklocalPrefixlen;
                this.Ipv6Dhcp6State = iInfo.Ipv6Dhcp6State;
                this.Ipv6StatefulAddress = iInfo.Ipv6StatefulAddress;
                this.Ipv6StatefulPrefixlen = iInfo.Ipv6StatefulPrefixlen;
                this.Ipv6StatelessState = iInfo.Ipv6StatelessState;
                // The eight stateless address and prefix pairs map one-to-one onto fixed native
                // slots. Unused slots are copied unchanged, and no compaction or count field is
                // involved.
                this.Ipv6StatelessAddress1 = iInfo.Ipv6StatelessAddress1;
                this.Ipv6StatelessPrefixlen1 = iInfo.Ipv6StatelessPrefixlen1;
                this.Ipv6StatelessAddress2 = iInfo.Ipv6StatelessAddress2;
                this.Ipv6StatelessPrefixlen2 = iInfo.Ipv6StatelessPrefixlen2;
                this.Ipv6StatelessAddress3 = iInfo.Ipv6StatelessAddress3;
                this.Ipv6StatelessPrefixlen3 = iInfo.Ipv6StatelessPrefixlen3;
                this.Ipv6StatelessAddress4 = iInfo.Ipv6StatelessAddress4;
                this.Ipv6StatelessPrefixlen4 = iInfo.Ipv6StatelessPrefixlen4;
                this.Ipv6StatelessAddress5 = iInfo.Ipv6StatelessAddress5;
                this.Ipv6StatelessPrefixlen5 = iInfo.Ipv6StatelessPrefixlen5;
                this.Ipv6StatelessAddress6 = iInfo.Ipv6StatelessAddress6;
                this.Ipv6StatelessPrefixlen6 = iInfo.Ipv6StatelessPrefixlen6;
                this.Ipv6StatelessAddress7 = iInfo.Ipv6StatelessAddress7;
                this.Ipv6StatelessPrefixlen7 = iInfo.Ipv6StatelessPrefixlen7;
                this.Ipv6StatelessAddress8 = iInfo.Ipv6StatelessAddress8;
                this.Ipv6StatelessPrefixlen8 = iInfo.Ipv6StatelessPrefixlen8;
                this.Ipv6ManualState = iInfo.Ipv6ManualState;
                this.Ipv6ManualAddress = iInfo.Ipv6ManualAddress;
                this.Ipv6ManualPrefixlen = iInfo.Ipv6ManualPrefixlen;
                this.Ipv6ManualRouterAddress = iInfo.Ipv6ManualRouterAddress;
                this.Ipv6ManualRouterPrefixlen = iInfo.Ipv6ManualRouterPrefixlen;
                this.CurrentConnectMode = iInfo.CurrentConnectMode;
                this.LanAndDo11Support = iInfo.LanAndDo11Support;
                this.Dot11Support = iInfo.Dot11Support;
                this.Dot11Mode = iInfo.Dot11Mode;
                this.Dot11InfraSupportFrequencyBand = iInfo.Dot11InfraSupportFrequencyBand;
                this.Dot11InfraSupportPhyType = iInfo.Dot11InfraSupportPhyType;
                this.Dot11InfraPhyType = iInfo.Dot11InfraPhyType;
                // SSIDs are sent as UTF-8 bytes rather than ByValTStr text, so non-ANSI characters
                // survive the trip. The native side treats an SSID as raw bytes.
                this.Dot11InfraSsid = GeneralPurposeOperator.ConvertStringToByteUtf8(iInfo.Dot11InfraSsid, CoreConstants.SsidByteMaxSize);
                this.Dot11InfraChannel = iInfo.Dot11InfraChannel;
                this.Dot11InfraAuthentication = iInfo.Dot11InfraAuthentication;
                this.Dot11InfraEncryption = iInfo.Dot11InfraEncryption;

                // The AP-mode block repeats the infra block's pattern with its own SSID buffer.
                // Infra and AP-mode values are independent and are not derived from each other.
                this.Dot11ApmodeSupportFrequencyBand = iInfo.Dot11ApmodeSupportFrequencyBand;
                this.Dot11ApmodeSupportPhyType = iInfo.Dot11ApmodeSupportPhyType;
                this.Dot11ApmodePhyType = iInfo.Dot11ApmodePhyType;
                this.Dot11ApmodeSsid = GeneralPurposeOperator.ConvertStringToByteUtf8(iInfo.Dot11ApmodeSsid, CoreConstants.SsidByteMaxSize);
                this.Dot11ApmodeChannel = iInfo.Dot11ApmodeChannel;
                this.Dot11ApmodeAuthentication = iInfo.Dot11ApmodeAuthentication;
                this.Dot11ApmodeEncryption = iInfo.Dot11ApmodeEncryption;

                // Direct mode carries no support-band or support-phy fields, so its block starts
                // directly at the phy type. That matches the shorter field list declared above.
                this.Dot11DirectPhyType = iInfo.Dot11DirectPhyType;
                this.Dot11DirectSsid = GeneralPurposeOperator.ConvertStringToByteUtf8(iInfo.Dot11DirectSsid, CoreConstants.SsidByteMaxSize);
                this.Dot11DirectChannel = iInfo.Dot11DirectChannel;
                this.Dot11DirectAuthentication = iInfo.Dot11DirectAuthentication;
                this.Dot11DirectEncryption = iInfo.Dot11DirectEncryption;
            }
        }

        /// <summary>
        /// Setup user information string infomation
        /// </summary>
        internal struct TagSetupUserInfoStringInfo
        {
            /// <summary>
            /// User information
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
            internal string UserInfoCharStr;
             /// <summary>
			/// StrBox DLL Version
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
			internal string StrVersionStr;

            /// <summary>
            /// Constructor SetupUserInfo class
            /// </summary>
            /// <param name="iInfo">instance of ICnwidssSetupUserInfoStringInfo class</param>
            internal TagSetupUserInfoStringInfo(ICnwidssSetupUserInfoStringInfo iInfo)
            {
                // UserInfoCharStr keeps at most 64 characters and StrVersionStr at most 15. Each
                // buffer reserves one slot for the terminator, and longer input is truncated
                // silently.
                this.UserInfoCharStr = iInfo.UserInfoCharStr;
                this.StrVersionStr = iInfo.StrVersionStr;
            }
        }

        /// <summary>
        /// Setup INFRA mode signal level information
        /// </summary>
        internal struct TagSetupDot11SignalLevelInfo
        {
            /// <summary>
            /// Access point single level
            /// </summary>
            internal int Dot11InfraSignalLevel;

            /// <summary>
            /// Constructor SetupDot11SignalLevelInfo class
            /// </summary>
            /// <param name="iInfo">instance of ICnwidssSetupDot11SignalLevelInfo class</param>
            internal TagSetupDot11SignalLevelInfo(ICnwidssSetupDot11SignalLevelInfo iInfo)
            {
                // This is a single int wrapper. It is still a struct so it can be passed by
                // reference in the same way as the larger records.
                this.Dot11InfraSignalLevel = iInfo.Dot11InfraSignalLevel;
            }
        }

        /// <summary>
        /// Setup access poinst info
        /// </summary>
        internal struct TagSetupApSearchInfo
        {
             /// <summary>
             /// if search ap function
             /// </summary>
            internal int Dot11APSearchSupport;
             /// <summary>
             /// if set bssid function
             /// </summary>
            internal int Dot11APSearchSetBSSIDSupport;
             /// <summary>
             /// function extcution time (ms)
             /// </summary>
            internal int Dot11APSearchEndTime;
             /// <summary>
             /// acquired search result count
             /// </summary>
            internal int Dot11APSearchcanResultCount;


            /// <summary>
            /// Constructor for TagSetupApSearchInfo class
            /// </summary>
            /// <param name="iInfo">instance of class ICnwidssSetupApSearchInfo</param>
            internal TagSetupApSearchInfo(ICnwidssSetupApSearchInfo iInfo)
            {
                // Dot11APSearchEndTime is a duration in milliseconds per the field note. The
                // result count is copied as given and is not checked against any array length
                // here.
                this.Dot11APSearchSupport = iInfo.Dot11APSearchSupport;
                this.Dot11APSearchSetBSSIDSupport = iInfo.Dot11APSearchSetBSSIDSupport;
                this.Dot11APSearchEndTime = iInfo.Dot11APSearchEndTime;
                this.Dot11APSearchcanResultCount = iInfo.Dot11APSearchcanResultCount;
            }
        }

        /// <summary>
        /// info user Dot11 setup BSSID
        /// </summary>
        internal struct TagSetupUserDot11SetupBssid
        {
            /// <summary>
            /// setted BSSID
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
            internal string Dot11SetupBssidStr;
            /// <summary>
            /// Constructor for TagSetupUserDot11SetupBssid class
            /// </summary>
            /// <param name="iInfo">instance of class ICnwidssSetupUserDot11SetupBssid</param>
            internal TagSetupUserDot11SetupBssid(ICnwidssSetupUserDot11SetupBssid iInfo)
            {
                // The BSSID buffer holds 13 slots, which fits 12 hex digits with no separators. A
                // colon-separated form of 17 characters would be cut off to 12.
                this.Dot11SetupBssidStr = iInfo.Dot11SetupBssidStr;
            }
        }


        /// <summary>
        /// Setup host name information
        /// </summary>
        internal struct TagSetupHostNameInfo
        {
            /// <summary>
            /// DNS4 statement
            /// </summary>
            internal int Dns4State;
            /// <summary>
            /// DNS4 DHCP response HostName presence
            /// </summary>
            internal int Dns4Dynamic;
            /// <summary>
            /// DNS4 host name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            internal string Dns4HostName;
            /// <summary>
            /// DNS4 domain name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string Dns4DomainName;
            /// <summary>
            /// DNS6 statement
            /// </summary>
            internal int Dns6State;
            /// <summary>
            /// DNS6 DHCP response HostName presence
            /// </summary>
            internal int Dns6Dynamic;
            /// <summary>
            /// DNS6 MNLADDR option response presence
            /// </summary>
            internal int Dns6MnladdrDynamic;
            /// <summary>
            /// DNS6 STLSADDR option response presence
            /// </summary>
            internal int Dns6StlsaddrDynamic;
            /// <summary>
            /// DNS6 STFLADDR option response presence
            /// </summary>
            internal int Dns6StfladdrDynamic;
            /// <summary>
            /// DNS6 HostName equals IPv4 domain name
            /// </summary>
            internal int Dns6HostNameSameAsIpv4;
            /// <summary>
            /// DNS6 host name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            internal string Dns6HostName;
            /// <summary>
            /// DNS6 domain name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string Dns6DomainName;
            /// <summary>
            /// LLMNR4 statement
            /// </summary>
            internal int Llmnr4State;
            /// <summary>
            /// LLMNR4 host name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            internal string Llmnr4Name;
            /// <summary>
            /// LLMNR6 statement
            /// </summary>
            internal int Llmnr6InfoState;
            /// <summary>
            /// LLMNR6 host name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            internal string Llmnr6InfoName;

            /// <summary>
            /// Constructor SetupHostNameInfo class
            /// </summary>
            /// <param name="iInfo">instance of ICnwidssSetupHostNameInfo class</param>
            internal TagSetupHostNameInfo(ICnwidssSetupHostNameInfo iInfo)
            {
                // Host names keep at most 63 characters and domain names 255. Each buffer reserves
                // one slot for the terminator, and longer values are truncated without an error.
                this.Dns4State = iInfo.Dns4State;
                this.Dns4Dynamic = iInfo.Dns4Dynamic;
                this.Dns4HostName = iInfo.Dns4HostName;
                this.Dns4DomainName = iInfo.Dns4DomainName;
                this.Dns6State = iInfo.Dns6State;
                this.Dns6Dynamic = iInfo.Dns6Dynamic;
                this.Dns6MnladdrDynamic = iInfo.Dns6MnladdrDynamic;
                this.Dns6StlsaddrDynamic = iInfo.Dns6StlsaddrDynamic;
                this.Dns6StfladdrDynamic = iInfo.Dns6StfladdrDynamic;
                this.Dns6HostNameSameAsIpv4 = iInfo.Dns6HostNameSameAsIpv4;
                this.Dns6HostName = iInfo.Dns6HostName;
                this.Dns6DomainName = iInfo.Dns6DomainName;
                this.Llmnr4State = iInfo.Llmnr4State;
                this.Llmnr4Name = iInfo.Llmnr4Name;
                this.Llmnr6InfoState = iInfo.Llmnr6InfoState;
                this.Llmnr6InfoName = iInfo.Llmnr6InfoName;
            }
        }

        /// <summary>
        /// Setup INFRA mode informatiopn
        /// </summary>
        internal struct TagSetupInfraInfo
        {
            //Wireless LAN infrastructure mode
            internal int Dot11Mode;
            //IPv4 protocol
            internal int DhcpState;
            //IPv4 mannual address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string Ipv4ManualAddressStr;
            //IPv4 mannual subnet mask address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string Ipv4ManualNetMaskAddressStr;
            //IPv4 mannual gateway address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string Ipv4ManualRouterAddressStr;
            //IPv6 protocol
            internal int Ipv6State;
            //IPv6 statefull address state
            internal int Ipv6Dhcp6State;
            //IPv6 stateless address state
            internal int Ipv6StatelessState;
             //IPv6 manual addresss state
            internal int Ipv6ManualState;
             //IPv6 manual address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6ManualAddress;
             //IPv6 manual address length
            internal int Ipv6ManualPrefixlen;
             //IPv6 manual gateway address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6ManualRouterAddress;
             //IPv6 manual gateway address length
            internal int Ipv6ManualRouterPrefixlen;
            //Dot11 infrastructure mode : SSID frequency band
            internal int Dot11InfraSupportFrequencyBand;
            //Dot11 infrastructure mode : SSID accepted type of physical layer
            internal int Dot11InfraSupportPhyType;
            //SSID string
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            internal byte[] Dot11InfraSsid;
            //Authentification method
            internal int Dot11InfraAuthentication;
            //Encryption method
            internal int Dot11InfraEncryption;
            //wep key type
            internal int Dot11InfraWepKeyFormat;
            //wep key pid
            internal int Dot11InfraWepKeyPid;
             //WepKey1
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 27)]
            internal string Dot11InfraWepKey1;
             //WepKey2
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 27)]
            internal string Dot11InfraWepKey2;
             //WepKey3
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 27)]
            internal string Dot11InfraWepKey3;
             //WepKey4
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 27)]
            internal string Dot11InfraWepKey4;
            //wpa passkey
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
            internal string Dot11InfraWpaPasskey;
            //wpa2 passkey
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string Dot11InfraWpaPasskey255;
            //Channel number
            internal int Dot11InfraChannel;

            /// <summary>
            /// Constructor SetupInfraInfo class
            /// </summary>
            /// <param name="iInfo">instance of ICnwidssSetupInfraInfo class</param>
            internal TagSetupInfraInfo(ICnwidssSetupInfraInfo iInfo)
            {
                // This is a reduced set of the protocol record, covering only what an
                // infrastructure connection writes. Its field order is its own and does not match
                // TagSetupProtocolInfo.
                this.Dot11Mode = iInfo.Dot11Mode;
                this.DhcpState = iInfo.DhcpState;
                // Only the manual IPv4 values are sent here. DHCP-assigned addresses do not appear
                // in this record.
                this.Ipv4ManualAddressStr = iInfo.Ipv4ManualAddressStr;
                this.Ipv4ManualNetMaskAddressStr = iInfo.Ipv4ManualNetMaskAddressStr;
                this.Ipv4ManualRouterAddressStr = iInfo.Ipv4ManualRouterAddressStr; 
                this.Ipv6State = iInfo.Ipv6State;
                this.Ipv6Dhcp6State = iInfo.Ipv6Dhcp6State;
                this.Ipv6StatelessState = iInfo.Ipv6StatelessState;
                this.Ipv6ManualState = iInfo.Ipv6ManualState;
                this.Ipv6ManualAddress = iInfo.Ipv6ManualAddress;
                this.Ipv6ManualPrefixlen = iInfo.Ipv6ManualPrefixlen;
                this.Ipv6ManualRouterAddress = iInfo.Ipv6ManualRouterAddress;
                this.Ipv6ManualRouterPrefixlen = iInfo.Ipv6ManualRouterPrefixlen;
                this.Dot11InfraSupportFrequencyBand = iInfo.Dot11InfraSupportFrequencyBand;
                this.Dot11InfraSupportPhyType = iInfo.Dot11InfraSupportPhyType;
                // The SSID goes through the same UTF-8 conversion as in the other records. The
                // result has to match the 33-byte ByValArray length, or marshaling fails.
                this.Dot11InfraSsid = GeneralPurposeOperator.ConvertStringToByteUtf8(iInfo.Dot11InfraSsid, CoreConstants.SsidByteMaxSize);
                this.Dot11InfraAuthentication = iInfo.Dot11InfraAuthentication;
                this.Dot11InfraEncryption = iInfo.Dot11InfraEncryption;
                this.Dot11InfraWepKeyFormat = iInfo.Dot11InfraWepKeyFormat;
                this.Dot11InfraWepKeyPid = iInfo.Dot11InfraWepKeyPid;
                // Each WEP key buffer keeps up to 26 characters plus the terminator. That is
                // enough for a 104-bit key written as 26 hex digits. Dot11InfraWepKeyPid and
                // Dot11InfraWepKeyFormat tell the native side which key is in use and how to read
                // it.
                this.Dot11InfraWepKey1 = iInfo.Dot11InfraWepKey1;
                this.Dot11InfraWepKey2 = iInfo.Dot11InfraWepKey2;
                this.Dot11InfraWepKey3 = iInfo.Dot11InfraWepKey3;
                this.Dot11InfraWepKey4 = iInfo.Dot11InfraWepKey4;
                // Two passkey fields exist side by side. The 65-slot field keeps 64 characters,
                // and the 256-slot field keeps 255 for longer keys. Both are copied as given, and
                // this code does not choose between them.
                this.Dot11InfraWpaPasskey = iInfo.Dot11InfraWpaPasskey;
                // Passkeys pass through ANSI ByValTStr conversion, so characters outside the code
                // page are replaced before the native side sees them.
                this.Dot11InfraWpaPasskey255 = iInfo.Dot11InfraWpaPasskey255;
                this.Dot11InfraChannel = iInfo.Dot11InfraChannel;
            }
        }

        /// <summary>
        /// Set Direct-mode information
        /// </summary>
        internal struct TagSetupDirectInfo
        {
            //Wireless LAN infrastructure mode
            internal int Dot11Mode;
            //Dot11 device priority
            internal int Dot11Support;

            //SSID string
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            internal byte[] Dot11ApmodeSsid;
            //Authentification method
            internal int Dot11ApmodeAuthentication;
            //Encryption method
            internal int Dot11ApmodeEncryption;
            //wpa2 passkey
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
            internal string Dot11ApmodeWPAPasskey;

            //SSID string
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            internal byte[] Dot11DirectSsid;
            //wpa2 passkey
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
            internal string Dot11DirectWPAPasskey;

            /// <summary>
            /// Constructor setupDerctInfo class
            /// </summary>
            /// <param name="iInfo">instance of ICnwidssSetupDirectInfo class</param>
            internal TagSetupDirectInfo(ICnwidssSetupDirectInfo iInfo)
            {
                // Dot11Support is sent along with the mode so the native side gets both in one
                // call. No consistency between them is enforced here.
                this.Dot11Mode = iInfo.Dot11Mode;
                this.Dot11Support = iInfo.Dot11Support;

                // The AP-mode and direct SSIDs are converted separately into their own 33-byte
                // buffers. A null or empty source is handled inside the conversion helper, not
                // here.
                this.Dot11ApmodeSsid = GeneralPurposeOperator.ConvertStringToByteUtf8(iInfo.Dot11ApmodeSsid, CoreConstants.SsidByteMaxSize);
                this.Dot11ApmodeAuthentication = iInfo.Dot11ApmodeAuthentication;
                this.Dot11ApmodeEncryption = iInfo.Dot11ApmodeEncryption;
                // Each WPA passkey keeps at most 64 characters and is truncated silently beyond
                // that.
                this.Dot11ApmodeWPAPasskey = iInfo.Dot11ApmodeWPAPasskey;

                this.Dot11DirectSsid = GeneralPurposeOperator.ConvertStringToByteUtf8(iInfo.Dot11DirectSsid, CoreConstants.SsidByteMaxSize);
                this.Dot11DirectWPAPasskey = iInfo.Dot11DirectWPAPasskey;
            }
        }

        /// <summary>
        /// connect information
        /// </summary>
        internal struct TagSetupClsConnectInfo
        {
            /// <summary>
            /// SSID
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            internal byte[] Ssid;
            /// <summary>
            /// Authentication
            /// </summary>
            internal int Authentication;
            /// <summary>
            /// encryption
            /// </summary>
            internal int Encryption;
            /// <summary>
            /// passkey
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
            internal string Passkey;

            /// <summary>
            /// Constructor SetupClsConnectInfo class
            /// </summary>
            /// <param name="iInfo">instance of ICnwidssSetupClsConnectInfo class</param>
            internal TagSetupClsConnectInfo(ICnwidssSetupClsConnectInfo iInfo)
            {
                // This is the minimal connect record: a UTF-8 SSID in a fixed 33-byte array, plus
                // auth, encryption and passkey. The array length must equal 33 when marshaled.
                this.Ssid = GeneralPurposeOperator.ConvertStringToByteUtf8(iInfo.Ssid, CoreConstants.SsidByteMaxSize);
                this.Authentication = iInfo.Authentication;
                this.Encryption = iInfo.Encryption;
                // The passkey is limited to 64 characters by the 65-slot buffer. Longer input is
                // cut off rather than refused.
                this.Passkey = iInfo.Passkey;
            }
        }

        /// <summary>
        /// Specify parameter info entended execut AP search
        /// </summary>
        internal struct TagSetupApSearchExecuteWithParamsInfo
        {
            /// <summary>
            /// number of 2.4 GHz channel for searching
            /// </summary>
            internal int Channel24ghz;
            /// <summary>
            /// number of 5 GHz channel for searching
            /// </summary>
            internal int Channel5ghz;
            /// <summary>
            /// string of SSID for searching
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            internal byte[] Ssid;
            /// <summary>
            /// string of BSSID for searching
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
            internal string Bssid;
            /// <summary>
            /// Infra or Ap mode of search
            /// </summary>
            internal int Dot11Mode;

            /// <summary>
            /// Constructor SetupApSearchExecuteWithParamsInfo class
            /// </summary>
            /// <param name="iInfo">instance of ICnwidssSetupApSearchExecuteWithParamsInfo class</param>
            internal TagSetupApSearchExecuteWithParamsInfo(ICnwidssSetupApSearchExecuteWithParamsInfo iInfo)
            {
                // The channel fields are copied as plain ints without validation. Their meaning is
                // left to the native search.
                this.Channel24ghz = iInfo.Channel24ghz;
                this.Channel5ghz = iInfo.Channel5ghz;
                // The search SSID uses the same UTF-8 fixed-array conversion, so it compares
                // byte-for-byte with the SSIDs returned in the scan results.
                this.Ssid = GeneralPurposeOperator.ConvertStringToByteUtf8(iInfo.Ssid, CoreConstants.SsidByteMaxSize);
                // The BSSID filter keeps 12 characters in its 13-slot buffer. It should be in the
                // same separator-free form as the results' BSSID field, or a filter match cannot
                // line up.
                this.Bssid = iInfo.Bssid;
                this.Dot11Mode = iInfo.Dot11Mode;
            }
        }

        /// <summary>
        /// access point info
        /// </summary>
        internal struct TagSetupApInfo
        {
            /// <summary>
            /// host nic index
            /// </summary>
            internal int HostNicIndex;
            /// <summary>
            /// SSID
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            internal byte[] Dot11Ssid;
            /// <summary>
            /// bssid
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
            internal string Dot11Bssid;
            /// <summary>
            /// PhyType
            /// </summary>
            internal int Dot11PhyType;
            /// <summary>
            /// Signal Level
            /// </summary>
            internal int Dot11SignalLevel;
            /// <summary>
            /// Authentification method
            /// </summary>
            internal int Dot11Authentication;
            /// <summary>
            /// Encryption method
            /// </summary>
            internal int Dot11Encryption;
            /// <summary>
            /// Channel number
            /// </summary>
            internal int Dot11Channel;
            /// <summary>
            /// frequency
            /// </summary>
            internal int Dot11Frequency;
        }

        /// <summary>
        /// info search AP result
        /// </summary>
        internal struct TagSetupApSearchResultInfo
        {
            /// <summary>
            /// acquired result PHYTPE
            /// </summary>
            internal int Dot11APSearchResultPhyType;
            /// <summary>
            /// acquired SSID 
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            internal byte[] Dot11APSearchResultSsid;
            /// <summary>
            /// SSID channel number 
            /// </summary>
            internal int Dot11APSearchResultChannel;
            /// <summary>
            /// acquired SSID signal level
            /// </summary>
            internal int Dot11APSearchResultSignalLevel;
            /// <summary>
            /// acquired BSSID
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
            internal string Dot11APSearchResultBssidStr;
            /// <summary>
            /// acquired SSID encryption type
            /// </summary>
            internal int Dot11APSearchResultEncryption;
            /// <summary>
            /// acquired SSID authentication type
            /// </summary>
            internal int Dot11APSearchResultAuthentication;
        }

        /// <summary>
        /// Setup nic informantion
        /// </summary>
        internal struct TagSetupNicInfo
        {
            //NIC friendly name
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string FriendlyName;
            //NIC index
            internal int NicIndex;
            //Mac Address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
            internal string MacAddressStr;
            //DHCP setting
            [MarshalAs(UnmanagedType.U1)]
            internal bool Isv4Dhcp;
            //IpV4Preferred
            [MarshalAs(UnmanagedType.U1)]
            internal bool IsV4Preferred;
            //Ipv4 Address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string Ipv4AddressStr;
            //Subnetmask Address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string Ipv4NetMaskAddressStr;
            //Gateway Address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string Ipv4RouterAddressStr;
            //Dns4Address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string Ipv4DnsAddressStr;
            //Primary Win Address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string Ipv4PrimaryWinsAddressStr;
            //Secondary Win Address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string Ipv4SecondaryWinsAddressStr;
            //IpV6Preferred
            [MarshalAs(UnmanagedType.U1)]
            internal bool IsV6Preferred;
            //Ipv6 Address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6AddressStr;
            //Ipv6Manual Address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6ManualAddressStr;
            //IPv6Manual prefix length
            internal int Ipv6ManualPrefixLength;
            //Ipv6Statefull Address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6StatefulAddressStr;
            //Ipv6Stateless Address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6StatelessAddressStr;
            //Ipv6Temporary Address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6TemporaryAddressStr;
            //Ipv6LinkLocal Address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6LinkLocalAddressStr;
            //Ipv6Router Address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6RouterAddress;
            //Dns6Address
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            internal string Ipv6DnsAddressStr;
            //is wireless lan device
            [MarshalAs(UnmanagedType.U1)]
            internal bool IsWlan;
            //is connect wireless AP
            [MarshalAs(UnmanagedType.U1)]
            internal bool IsConnectWlan;
            //SSID
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            internal byte[] Dot11Ssid;
            //PhyType
            internal int Dot11PhyType;
            //Signal Level
            internal int Dot11SignalLevel;
            //Authentification method
            internal int Dot11Authentication;
            //Encryption method
            internal int Dot11Encryption;
            //Channel number
            internal int Dot11Channel;
        }


        /// <summary>
        /// profile informatino
        /// </summary>
        internal struct TagSetupProfileInfo
        {
            //host nic index
            internal int HostNicIndex;
            //profile name
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            internal string ProfileName;
            //SSID
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            internal byte[] Dot11Ssid;
            //Authentification method
            internal int Dot11Authentication;
            //Encryption method
            internal int Dot11Encryption;
            //Key
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            internal byte[] Dot11Key;
            //Encrypted key
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 461)]
            internal string Dot11EncryptKey;
            //isPassPhrase
            [MarshalAs(UnmanagedType.U1)]
            internal bool IsPassPhrase;
            //wep key size
            internal int Dot11KeySize;
            //wep key pid
            internal int Dot11WepKeyPid;
        }
    } // Cnwidss end
}
