/*
 * Turns the tag records returned through CnwidssMethod into plain objects behind the ICnwidss*
 * interfaces, and each class wraps exactly one tag type. Each constructor takes a single tag,
 * copies its fields one by one into same-named auto-properties, and keeps no reference to the tag
 * afterwards. Most fields are copied straight. The SSID fields and the key of a saved profile
 * instead pass through GeneralPurposeOperator.ConvertByteToStringUtf8, so callers see strings. No
 * constructor validates, clamps or cross-checks values, and no class shares state with another, so
 * the order in which objects are built does not matter.
 */
using System;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Net.Cnwidss
{
    #region ApSearchResult

    /// <summary>
    /// ApSearchResult
    /// </summary>
    internal class CnwidssSetupApSearchResultInfo : ICnwidssSetupApSearchResultInfo
    {
        #region Constructs

        /// <summary>
        /// Constructs
        /// </summary>
        internal CnwidssSetupApSearchResultInfo(CnwidssMethod.TagSetupApSearchResultInfo iInfo)
        {
            // Each assignment reads one tag field and writes the property of the same name. None
            // depends on another, so the order of these lines carries no meaning, and a new field
            // can be added anywhere in the list.
            Dot11APSearchResultPhyType             = iInfo.Dot11APSearchResultPhyType;
            // The SSID is the one field of a search result that is decoded rather than copied. The
            // tag's field goes through GeneralPurposeOperator.ConvertByteToStringUtf8, so callers
            // never handle the raw field.
            Dot11APSearchResultSsid                = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11APSearchResultSsid);
            Dot11APSearchResultChannel             = iInfo.Dot11APSearchResultChannel;
            // The signal level stays the raw int from the tag, with no scaling, unit change or
            // range check. Any comparison between levels must therefore use the tag's own scale.
            Dot11APSearchResultSignalLevel         = iInfo.Dot11APSearchResultSignalLevel;
            // The BSSID is already a string in the tag and is kept exactly as it arrives, with no
            // parsing or reformatting.
            Dot11APSearchResultBssidStr            = iInfo.Dot11APSearchResultBssidStr;
            // Encryption and authentication stay as the tag's int codes. This class gives them no
            // names and no checks.
            Dot11APSearchResultEncryption          = iInfo.Dot11APSearchResultEncryption;
            Dot11APSearchResultAuthentication      = iInfo.Dot11APSearchResultAuthentication;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Like every property in this file, this is an auto-property with a public setter. The
        /// constructor fills it once, and any later change alters only this object, never the tag
        /// it was built from.
        /// </summary>
        public int                              Dot11APSearchResultPhyType
        { get; set; }

        public string                           Dot11APSearchResultSsid
        { get; set; }

        public int                              Dot11APSearchResultChannel
        { get; set; }

        /// <summary>
        /// Same int as in the tag; zero or negative values are stored like any other.
        /// </summary>
        public int                              Dot11APSearchResultSignalLevel
        { get; set; }

        public string                           Dot11APSearchResultBssidStr
        { get; set; }

        public int                              Dot11APSearchResultEncryption
        { get; set; }
        
        public int                              Dot11APSearchResultAuthentication
        { get; set; }

        #endregion
    }

    #endregion

    #region SetupStateInfo

    /// <summary>
    /// Holds a copy of the eleven int fields of one TagSetupStateInfo, covering support, mode, DHCP
    /// and IPv6 states. The class reads nothing else and derives nothing from them.
    /// </summary>
    internal class CnwidssSetupStateInfo : ICnwidssSetupStateInfo
    {
        #region Constructs

        public CnwidssSetupStateInfo(CnwidssMethod.TagSetupStateInfo iInfo)
        {
            // The property keeps the tag's own spelling LanAndDo11Support, and
            // CnwidssSetupProtocolInfo uses the same name. A rename therefore has to touch the tag
            // and both classes together.
            LanAndDo11Support                    = iInfo.LanAndDo11Support;
            LanAndDot11State                     = iInfo.LanAndDot11State;
            CurrentConnectMode                   = iInfo.CurrentConnectMode;
            Dot11Support                         = iInfo.Dot11Support;
            Dot11Mode                            = iInfo.Dot11Mode;
            DhcpState                            = iInfo.DhcpState;
            // The five IPv6 states are copied side by side and not combined into one flag. A
            // caller needing an overall view must read each of them.
            Ipv6State                            = iInfo.Ipv6State;
            Ipv6LinklocalState                   = iInfo.Ipv6LinklocalState;
            Ipv6Dhcp6State                       = iInfo.Ipv6Dhcp6State;
            Ipv6StatelessState                   = iInfo.Ipv6StatelessState;
            Ipv6ManualState                      = iInfo.Ipv6ManualState;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Every property of this class is an int passed through unchanged from the tag.
        /// </summary>
        public int LanAndDo11Support
        { get; set; }

        public int LanAndDot11State
        { get; set; }

        public int CurrentConnectMode
        { get; set; }

        public int Dot11Support
        { get; set; }

        public int Dot11Mode
        { get; set; }

        public int DhcpState
        { get; set; }
        
        public int Ipv6State
        { get; set; }
        
        public int Ipv6LinklocalState
        { get; set; }
        
        public int Ipv6Dhcp6State
        { get; set; }
        
        public int Ipv6StatelessState
        { get; set; }
        
        public int Ipv6ManualState
        { get; set; }

        #endregion
    }

    #endregion

    #region DeviceInfo

    /// <summary>
    /// Copies three strings from one TagSetupDeviceInfo. Unlike the SSID fields elsewhere in this
    /// file, none of them goes through the UTF-8 helper, so they reach callers in whatever string
    /// form the tag already holds.
    /// </summary>
    internal class CnwidssSetupDeviceInfo : ICnwidssSetupDeviceInfo
    {
        public CnwidssSetupDeviceInfo(CnwidssMethod.TagSetupDeviceInfo iInfo)
        {
            // A null in any of these tag fields is stored as null, because plain assignment
            // performs no check and supplies no default.
            FirmVersionStr = iInfo.FirmVersionStr;
            DeviceName     = iInfo.DeviceName;
            Location       = iInfo.Location;
        }

        public string FirmVersionStr
        { get; set; }

        public string DeviceName
        { get; set; }

        public string Location
        { get; set; }
    }

    #endregion

    #region ProtocolInfo

    /// <summary>
    /// Implements both ICnwidssSetupProtocol2Info and ICnwidssSetupProtocolInfo with one set of
    /// properties, so the same instance can be handed to code written against either interface. It
    /// is the widest record in the file, gathering IPv4, IPv6 and three groups of wireless settings
    /// from one TagSetupProtocolInfo.
    /// </summary>
    internal class CnwidssSetupProtocolInfo : ICnwidssSetupProtocol2Info, ICnwidssSetupProtocolInfo
    {
        #region Constructs

        public CnwidssSetupProtocolInfo(CnwidssMethod.TagSetupProtocolInfo iInfo)
        {
            // The manual and DHCP IPv4 trios are both copied whatever DhcpState holds, and neither
            // is blanked. Callers must use DhcpState themselves to pick which trio applies.
            DhcpState                            = iInfo.DhcpState;
            Ipv4ManualAddressStr                 = iInfo.Ipv4ManualAddressStr;
            Ipv4ManualNetMaskAddressStr          = iInfo.Ipv4ManualNetMaskAddressStr;
            Ipv4ManualRouterAddressStr           = iInfo.Ipv4ManualRouterAddressStr;
            Ipv4DhcpAddressStr                   = iInfo.Ipv4DhcpAddressStr;
            Ipv4DhcpNetMaskAddressStr            = iInfo.Ipv4DhcpNetMaskAddressStr;
            Ipv4DhcpRouterAddressStr             = iInfo.Ipv4DhcpRouterAddressStr;

            // Link-local and stateful IPv6 entries each pair an address string with an int prefix
            // length. The length is taken from the tag without checking that it fits the 0 to 128
            // range of IPv6 prefixes.
            Ipv6State                            = iInfo.Ipv6State;
            Ipv6LinklocalState                   = iInfo.Ipv6LinklocalState;
            Ipv6LinklocalAddress                 = iInfo.Ipv6LinklocalAddress;
            Ipv6LinklocalPrefixlen               = iInfo.Ipv6LinklocalPrefixlen;
            Ipv6Dhcp6State                       = iInfo.Ipv6Dhcp6State;
            Ipv6StatefulAddress                  = iInfo.Ipv6StatefulAddress;
            Ipv6StatefulPrefixlen                = iInfo.Ipv6StatefulPrefixlen;

            // The stateless block is a fixed set of eight numbered slots, each address paired by
            // its digit with a prefix length. All eight are copied even when the tag fills fewer,
            // so unused slots keep whatever the tag held for them.
            Ipv6StatelessState                   = iInfo.Ipv6StatelessState;
            Ipv6StatelessAddress1                = iInfo.Ipv6StatelessAddress1;
            Ipv6StatelessPrefixlen1              = iInfo.Ipv6StatelessPrefixlen1;
            Ipv6StatelessAddress2                = iInfo.Ipv6StatelessAddress2;
            Ipv6StatelessPrefixlen2              = iInfo.Ipv6StatelessPrefixlen2;
            Ipv6StatelessAddress3                = iInfo.Ipv6StatelessAddress3;
            Ipv6StatelessPrefixlen3              = iInfo.Ipv6StatelessPrefixlen3;
            Ipv6StatelessAddress4                = iInfo.Ipv6StatelessAddress4;
            Ipv6StatelessPrefixlen4              = iInfo.Ipv6StatelessPrefixlen4;
            Ipv6StatelessAddress5                = iInfo.Ipv6StatelessAddress5;
            Ipv6StatelessPrefixlen5              = iInfo.Ipv6StatelessPrefixlen5;
            Ipv6StatelessAddress6                = iInfo.Ipv6StatelessAddress6;
            Ipv6StatelessPrefixlen6              = iInfo.Ipv6StatelessPrefixlen6;
            Ipv6StatelessAddress7                = iInfo.Ipv6StatelessAddress7;
            Ipv6StatelessPrefixlen7              = iInfo.Ipv6StatelessPrefixlen7;
            Ipv6StatelessAddress8                = iInfo.Ipv6StatelessAddress8;
            Ipv6StatelessPrefixlen8              = iInfo.Ipv6StatelessPrefixlen8;

            // The manual IPv6 block carries both an interface address and a router address, each
            // with its own prefix length, and each is copied as a separate field.
            Ipv6ManualState                      = iInfo.Ipv6ManualState;
            Ipv6ManualAddress                    = iInfo.Ipv6ManualAddress;
            Ipv6ManualPrefixlen                  = iInfo.Ipv6ManualPrefixlen;
            Ipv6ManualRouterAddress              = iInfo.Ipv6ManualRouterAddress;
            Ipv6ManualRouterPrefixlen            = iInfo.Ipv6ManualRouterPrefixlen;

            // These four fields also appear in CnwidssSetupStateInfo. The two classes copy them
            // independently from different tags, so nothing keeps their values in step.
            CurrentConnectMode                   = iInfo.CurrentConnectMode;
            LanAndDo11Support                    = iInfo.LanAndDo11Support;
            Dot11Support                         = iInfo.Dot11Support;
            Dot11Mode                            = iInfo.Dot11Mode;    
            Dot11InfraSupportFrequencyBand       = iInfo.Dot11InfraSupportFrequencyBand;
            Dot11InfraSupportPhyType             = iInfo.Dot11InfraSupportPhyType;
            Dot11InfraPhyType                    = iInfo.Dot11InfraPhyType;
            // Each of the three wireless groups (infra, ap mode, direct) decodes its own SSID with
            // the UTF-8 helper. Every other field in those groups stays an int code.
            Dot11InfraSsid                       = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11InfraSsid);
            Dot11InfraChannel                    = iInfo.Dot11InfraChannel;
            Dot11InfraAuthentication             = iInfo.Dot11InfraAuthentication;
            Dot11InfraEncryption                 = iInfo.Dot11InfraEncryption;
            
            // The ap mode group repeats the infra group's layout: support band, support phy type,
            // phy type, SSID, channel, authentication and encryption. Code handling one group can
            // therefore be shaped like code for the other.
            Dot11ApmodeSupportFrequencyBand      = iInfo.Dot11ApmodeSupportFrequencyBand;
            Dot11ApmodeSupportPhyType            = iInfo.Dot11ApmodeSupportPhyType;
            Dot11ApmodePhyType                   = iInfo.Dot11ApmodePhyType;
            Dot11ApmodeSsid                      = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11ApmodeSsid);
            Dot11ApmodeChannel                   = iInfo.Dot11ApmodeChannel;
            Dot11ApmodeAuthentication            = iInfo.Dot11ApmodeAuthentication;
            Dot11ApmodeEncryption                = iInfo.Dot11ApmodeEncryption;
          
            // The direct group has no support band or support phy type, only the five values the
            // tag gives for it.
            Dot11DirectPhyType                   = iInfo.Dot11DirectPhyType;
            Dot11DirectSsid                      = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11DirectSsid);
            Dot11DirectChannel                   = iInfo.Dot11DirectChannel;
            Dot11DirectAuthentication            = iInfo.Dot11DirectAuthentication;
            Dot11DirectEncryption                = iInfo.Dot11DirectEncryption;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The properties follow the constructor's grouping. Their order has no effect on
        /// implementing the two interfaces, because C# matches interface members by name and
        /// signature.
        /// </summary>
        public int                              DhcpState
        { get; set; }

        public string                           Ipv4ManualAddressStr
        { get; set; }

        public string                           Ipv4ManualNetMaskAddressStr
        { get; set; }

        public string                           Ipv4ManualRouterAddressStr
        { get; set; }

        public string                           Ipv4DhcpAddressStr
        { get; set; }

        public string                           Ipv4DhcpNetMaskAddressStr
        { get; set; }

        public string                           Ipv4DhcpRouterAddressStr
        { get; set; }

        public int                              Ipv6State
        { get; set; }

        public int                              Ipv6LinklocalState
        { get; set; }

        public string                           Ipv6LinklocalAddress
        { get; set; }

        public int                              Ipv6LinklocalPrefixlen
        { get; set; }

        public int                              Ipv6Dhcp6State
        { get; set; }

        public string                           Ipv6StatefulAddress
        { get; set; }

        public int                              Ipv6StatefulPrefixlen
        { get; set; }

        public int                              Ipv6StatelessState
        { get; set; }

        /// <summary>
        /// Slot pairing example: the tag's third stateless address lands in Ipv6StatelessAddress3
        /// and its prefix length in Ipv6StatelessPrefixlen3. A caller walking the slots must read
        /// both members that share a digit.
        /// </summary>
        public string                           Ipv6StatelessAddress1
        { get; set; }

        public int                              Ipv6StatelessPrefixlen1
        { get; set; }

        public string                           Ipv6StatelessAddress2
        { get; set; }

        public int                              Ipv6StatelessPrefixlen2
        { get; set; }

        public string                           Ipv6StatelessAddress3
        { get; set; }

        public int                              Ipv6StatelessPrefixlen3
        { get; set; }

        public string                           Ipv6StatelessAddress4
        { get; set; }

        public int                              Ipv6StatelessPrefixlen4
        { get; set; }

        public string                           Ipv6StatelessAddress5
        { get; set; }

        public int                              Ipv6StatelessPrefixlen5
        { get; set; }

        public string                           Ipv6StatelessAddress6
        { get; set; }

        public int                              Ipv6StatelessPrefixlen6
        { get; set; }

        public string                           Ipv6StatelessAddress7
        { get; set; }

        public int                              Ipv6StatelessPrefixlen7
        { get; set; }

        public string                           Ipv6StatelessAddress8
        { get; set; }

        public int                              Ipv6StatelessPrefixlen8
        { get; set; }

        public int                              Ipv6ManualState
        { get; set; }

        public string                           Ipv6ManualAddress
        { get; set; }

        public int                              Ipv6ManualPrefixlen
        { get; set; }

        public string                           Ipv6ManualRouterAddress
        { get; set; }

        public int                              Ipv6ManualRouterPrefixlen
        { get; set; }

        /// <summary>
        /// Shared by name with CnwidssSetupStateInfo; see the constructor for why the two copies
        /// can differ.
        /// </summary>
        public int                              CurrentConnectMode
        { get; set; }

        public int                              LanAndDo11Support
        { get; set; }

        public int                              Dot11Support
        { get; set; }

        public int                              Dot11Mode
        { get; set; }

        public int                              Dot11InfraSupportFrequencyBand
        { get; set; }

        public int                              Dot11InfraSupportPhyType
        { get; set; }

        public int                              Dot11InfraPhyType
        { get; set; }

        /// <summary>
        /// Holds the decoded text produced in the constructor, not the tag's raw SSID field.
        /// </summary>
        public string                           Dot11InfraSsid
        { get; set; }

        public int                              Dot11InfraChannel
        { get; set; }

        public int                              Dot11InfraAuthentication
        { get; set; }

        public int                              Dot11InfraEncryption
        { get; set; }

        public int                              Dot11ApmodeSupportFrequencyBand
        { get; set; }

        public int                              Dot11ApmodeSupportPhyType
        { get; set; }

        public int                              Dot11ApmodePhyType
        { get; set; }

        /// <summary>
        /// Decoded text, as with Dot11InfraSsid.
        /// </summary>
        public string                           Dot11ApmodeSsid
        { get; set; }

        public int                              Dot11ApmodeChannel
        { get; set; }

        public int                              Dot11ApmodeAuthentication
        { get; set; }

        public int                              Dot11ApmodeEncryption
        { get; set; }

        public int                              Dot11DirectPhyType
        { get; set; }

        public string                           Dot11DirectSsid
        { get; set; }

        public int                              Dot11DirectChannel
        { get; set; }

        public int                              Dot11DirectAuthentication
        { get; set; }

        public int                              Dot11DirectEncryption
        { get; set; }

        #endregion
    }

    #endregion

    #region UserInfoStringInfo

    /// <summary>
    /// Copies the two strings of one TagSetupUserInfoStringInfo with no decoding, unlike the SSIDs
    /// in this file. The declared type String is the same type as string.
    /// </summary>
    internal class CnwidssSetupUserInfoStringInfo : ICnwidssSetupUserInfoStringInfo
    {
        public CnwidssSetupUserInfoStringInfo(CnwidssMethod.TagSetupUserInfoStringInfo iInfo)
        {
            UserInfoCharStr   = iInfo.UserInfoCharStr;
            StrVersionStr     = iInfo.StrVersionStr;
        }

        public String UserInfoCharStr
        { get; set; }

        public String StrVersionStr
        { get; set; }
    }

    #endregion

    #region Dot11InfraSignalLevelInfo

    /// <summary>
    /// Dot11InfraSignalLevelInfo
    /// </summary>
    internal class CnwidssSetupDot11InfraSignalLevelInfo : ICnwidssSetupDot11SignalLevelInfo
    {
        /// <summary>
        /// Constructs
        /// </summary>
        public CnwidssSetupDot11InfraSignalLevelInfo(CnwidssMethod.TagSetupDot11SignalLevelInfo iInfo)
        {
            // The only value this class carries, copied as the tag's int with no conversion.
            Dot11InfraSignalLevel = iInfo.Dot11InfraSignalLevel;
        }

        /// <summary>
        /// Dot11InfraSignalLevel
        /// </summary>
        public int                              Dot11InfraSignalLevel
        { get; set; }
    }

    #endregion

    #region ApSearchInfo

    /// <summary>
    /// Copies four int values from one TagSetupApSearchInfo. The support flags, end time and result
    /// count are not checked against each other here.
    /// </summary>
    internal class CnwidssSetupApSearchInfo : ICnwidssSetupApSearchInfo
    {
        public CnwidssSetupApSearchInfo(CnwidssMethod.TagSetupApSearchInfo iInfo)
        {
            Dot11APSearchSupport = iInfo.Dot11APSearchSupport;
            Dot11APSearchSetBSSIDSupport = iInfo.Dot11APSearchSetBSSIDSupport;
            Dot11APSearchEndTime = iInfo.Dot11APSearchEndTime;
            // The count is stored as the tag gives it. This class creates no result objects, so it
            // never checks the count against any list of CnwidssSetupApSearchResultInfo.
            Dot11APSearchcanResultCount = iInfo.Dot11APSearchcanResultCount;
        }

        public int Dot11APSearchSupport
        { get; set; }

        public int Dot11APSearchSetBSSIDSupport
        { get; set; }

        public int Dot11APSearchEndTime
        { get; set; }

        public int Dot11APSearchcanResultCount
        { get; set; }
    }

    #endregion

    #region UserDot11SetupBssid

    /// <summary>
    /// UserDot11SetupBssid
    /// </summary>
    internal class CnwidssSetupUserDot11SetupBssid : ICnwidssSetupUserDot11SetupBssid
    {
        /// <summary>
        /// Constructs
        /// </summary>
        public CnwidssSetupUserDot11SetupBssid(CnwidssMethod.TagSetupUserDot11SetupBssid iInfo)
        {
            // Copies the BSSID string as it is; the class has no other state.
            Dot11SetupBssidStr = iInfo.Dot11SetupBssidStr;
        }

        /// <summary>
        /// Dot11SetupBssidStr
        /// </summary>
        public String                           Dot11SetupBssidStr
        { get; set; }
    }

    #endregion

    #region HostNameInfo

    /// <summary>
    /// Copies sixteen fields from one TagSetupHostNameInfo, grouped as the Dns4 fields, the Dns6
    /// fields, then the Llmnr4 and Llmnr6Info pairs. Int fields keep their codes and string fields
    /// keep their text.
    /// </summary>
    internal class CnwidssSetupHostNameInfo : ICnwidssSetupHostNameInfo
    {
        public CnwidssSetupHostNameInfo(CnwidssMethod.TagSetupHostNameInfo iInfo)
        {
            Dns4State                 = iInfo.Dns4State;
            Dns4Dynamic               = iInfo.Dns4Dynamic;
            Dns4HostName              = iInfo.Dns4HostName;
            Dns4DomainName            = iInfo.Dns4DomainName;
            Dns6State                 = iInfo.Dns6State;
            Dns6Dynamic               = iInfo.Dns6Dynamic;
            Dns6MnladdrDynamic        = iInfo.Dns6MnladdrDynamic;
            Dns6StlsaddrDynamic       = iInfo.Dns6StlsaddrDynamic;
            Dns6StfladdrDynamic       = iInfo.Dns6StfladdrDynamic;
            // Dns6HostNameSameAsIpv4 is stored as an int and used for nothing here. Dns6HostName
            // is still copied from its own tag field rather than taken from Dns4HostName, whatever
            // this value holds.
            Dns6HostNameSameAsIpv4    = iInfo.Dns6HostNameSameAsIpv4;
            Dns6HostName              = iInfo.Dns6HostName;
            Dns6DomainName            = iInfo.Dns6DomainName;
            Llmnr4State               = iInfo.Llmnr4State;
            Llmnr4Name                = iInfo.Llmnr4Name;
            Llmnr6InfoState           = iInfo.Llmnr6InfoState;
            Llmnr6InfoName            = iInfo.Llmnr6InfoName;
        }

        public int Dns4State
        { get; set; }
        public int Dns4Dynamic
        { get; set; }
        public String Dns4HostName
        { get; set; }
        public String Dns4DomainName
        { get; set; }
        public int Dns6State
        { get; set; }
        public int Dns6Dynamic
        { get; set; }
        public int Dns6MnladdrDynamic
        { get; set; }
        public int Dns6StlsaddrDynamic
        { get; set; }
        public int Dns6StfladdrDynamic
        { get; set; }
        public int Dns6HostNameSameAsIpv4
        { get; set; }
        public String Dns6HostName
        { get; set; }
        public String Dns6DomainName
        { get; set; }
        public int Llmnr4State
        { get; set; }
        public String Llmnr4Name
        { get; set; }
        public int Llmnr6InfoState
        { get; set; }
        public String Llmnr6InfoName
        { get; set; }
    }

    #endregion

    #region InfraInfo

    /// <summary>
    /// Copies one TagSetupInfraInfo: the IPv4 and IPv6 addressing settings plus the infra network's
    /// SSID, security codes, keys and channel.
    /// </summary>
    internal class CnwidssSetupInfraInfo : ICnwidssSetupInfraInfo
    {
        public CnwidssSetupInfraInfo(CnwidssMethod.TagSetupInfraInfo iInfo)
        {
            Dot11Mode                              = iInfo.Dot11Mode;
            DhcpState                              = iInfo.DhcpState;
            Ipv4ManualAddressStr                   = iInfo.Ipv4ManualAddressStr;
            Ipv4ManualNetMaskAddressStr            = iInfo.Ipv4ManualNetMaskAddressStr;
            Ipv4ManualRouterAddressStr             = iInfo.Ipv4ManualRouterAddressStr;
            Ipv6State                              = iInfo.Ipv6State;
            Ipv6Dhcp6State                         = iInfo.Ipv6Dhcp6State;
            Ipv6StatelessState                     = iInfo.Ipv6StatelessState;
            Ipv6ManualState                        = iInfo.Ipv6ManualState;
            Ipv6ManualAddress                      = iInfo.Ipv6ManualAddress;
            Ipv6ManualPrefixlen                    = iInfo.Ipv6ManualPrefixlen;
            Ipv6ManualRouterAddress                = iInfo.Ipv6ManualRouterAddress;
            Ipv6ManualRouterPrefixlen              = iInfo.Ipv6ManualRouterPrefixlen;
            Dot11InfraSupportFrequencyBand         = iInfo.Dot11InfraSupportFrequencyBand;
            Dot11InfraSupportPhyType               = iInfo.Dot11InfraSupportPhyType;
            // Only the SSID goes through the UTF-8 helper; the key strings below are copied as
            // they stand.
            Dot11InfraSsid                         = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11InfraSsid);
            Dot11InfraAuthentication               = iInfo.Dot11InfraAuthentication;
            Dot11InfraEncryption                   = iInfo.Dot11InfraEncryption;
            // The WEP block keeps Dot11InfraWepKeyFormat, Dot11InfraWepKeyPid and four key slots.
            // All are copied without checking that a slot is filled or that a key's length suits
            // the format code.
            Dot11InfraWepKeyFormat                 = iInfo.Dot11InfraWepKeyFormat;
            Dot11InfraWepKeyPid                    = iInfo.Dot11InfraWepKeyPid;
            Dot11InfraWepKey1                      = iInfo.Dot11InfraWepKey1;
            Dot11InfraWepKey2                      = iInfo.Dot11InfraWepKey2;
            Dot11InfraWepKey3                      = iInfo.Dot11InfraWepKey3;
            Dot11InfraWepKey4                      = iInfo.Dot11InfraWepKey4;
            // Two WPA passkey fields, Dot11InfraWpaPasskey and Dot11InfraWpaPasskey255, are each
            // copied from their own tag field, and neither is derived from the other.
            Dot11InfraWpaPasskey                   = iInfo.Dot11InfraWpaPasskey;
            Dot11InfraWpaPasskey255                = iInfo.Dot11InfraWpaPasskey255;
            Dot11InfraChannel                      = iInfo.Dot11InfraChannel;
        }

        #region Properties

        public int                              Dot11Mode
        { get; set; }

        public int                              DhcpState
        { get; set; }

        public string                           Ipv4ManualAddressStr
        { get; set; }

        public string                           Ipv4ManualNetMaskAddressStr
        { get; set; }

        public string                           Ipv4ManualRouterAddressStr
        { get; set; }

        public int                              Ipv6State
        { get; set; }

        public int                              Ipv6Dhcp6State
        { get; set; }

        public int                              Ipv6StatelessState
        { get; set; }

        public int                              Ipv6ManualState
        { get; set; }

        public string                           Ipv6ManualAddress
        { get; set; }

        public int                              Ipv6ManualPrefixlen
        { get; set; }

        public string                           Ipv6ManualRouterAddress
        { get; set; }

        public int                              Ipv6ManualRouterPrefixlen
        { get; set; }

        public int                              Dot11InfraSupportFrequencyBand
        { get; set; }

        public int                              Dot11InfraSupportPhyType
        { get; set; }

        public string                           Dot11InfraSsid
        { get; set; }

        public int                              Dot11InfraAuthentication
        { get; set; }

        public int                              Dot11InfraEncryption
        { get; set; }

        public int                              Dot11InfraWepKeyFormat
        { get; set; }

        public int                              Dot11InfraWepKeyPid
        { get; set; }

        /// <summary>
        /// One of four WEP key slots numbered 1 to 4; this class does not choose which one applies.
        /// </summary>
        public string                           Dot11InfraWepKey1
        { get; set; }

        public string                           Dot11InfraWepKey2
        { get; set; }

        public string                           Dot11InfraWepKey3
        { get; set; }

        public string                           Dot11InfraWepKey4
        { get; set; }

        public string                           Dot11InfraWpaPasskey
        { get; set; }

        public string                           Dot11InfraWpaPasskey255
        { get; set; }

        public int                              Dot11InfraChannel
        { get; set; }

        #endregion
    }

    #endregion

    #region DirectInfo

    /// <summary>
    /// Copies one TagSetupDirectInfo: mode and support codes, plus the ap mode and direct SSIDs
    /// with their authentication, encryption and passkeys.
    /// </summary>
    internal class CnwidssSetupDirectInfo : ICnwidssSetupDirectInfo
    {
        #region Constructs
        public CnwidssSetupDirectInfo(CnwidssMethod.TagSetupDirectInfo iInfo)
        {
            Dot11Mode                                  = iInfo.Dot11Mode;
            Dot11Support                               = iInfo.Dot11Support;
            // Both SSIDs go through the UTF-8 helper, while the two passkeys are copied as plain
            // strings.
            Dot11ApmodeSsid                            = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11ApmodeSsid);
            Dot11ApmodeAuthentication                  = iInfo.Dot11ApmodeAuthentication;
            Dot11ApmodeEncryption                      = iInfo.Dot11ApmodeEncryption;
            Dot11ApmodeWPAPasskey                      = iInfo.Dot11ApmodeWPAPasskey;
            Dot11DirectSsid                            = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11DirectSsid);
            Dot11DirectWPAPasskey                      = iInfo.Dot11DirectWPAPasskey;
        }
        #endregion

        #region Properties

        public int                              Dot11Mode
        { get; set; }
        public int                              Dot11Support
        { get; set; }
        public string                           Dot11ApmodeSsid
        { get; set; }
        public int                              Dot11ApmodeAuthentication
        { get; set; }
        public int                              Dot11ApmodeEncryption
        { get; set; }
        public string                           Dot11ApmodeWPAPasskey
        { get; set; }
        public string                           Dot11DirectSsid
        { get; set; }
        public string                           Dot11DirectWPAPasskey
        { get; set; }

        #endregion
    }

    #endregion

    #region Nic, Access Point

    /// <summary>
    /// Copies one TagSetupNicInfo, keeping the adapter's name, index and MAC address string, its
    /// IPv4 and IPv6 addresses, its flags and its Dot11 fields.
    /// </summary>
    internal class CnwidssSetupNicInfo : ICnwidssSetupNicInfo
    {
        #region Constructs
        public CnwidssSetupNicInfo(CnwidssMethod.TagSetupNicInfo iInfo)
        {
            FriendlyName                              = iInfo.FriendlyName;
            NicIndex                                  = iInfo.NicIndex;
            MacAddressStr                             = iInfo.MacAddressStr;
            // Unlike most classes here, this one stores its yes/no fields as bool rather than int
            // codes.
            Isv4Dhcp                                  = iInfo.Isv4Dhcp;
            IsV4Preferred                             = iInfo.IsV4Preferred;
            Ipv4AddressStr                            = iInfo.Ipv4AddressStr;
            Ipv4NetMaskAddressStr                     = iInfo.Ipv4NetMaskAddressStr;
            Ipv4RouterAddressStr                      = iInfo.Ipv4RouterAddressStr;
            // Every address stays a single string copied without parsing, so its format is
            // whatever the tag holds.
            Ipv4DnsAddressStr                         = iInfo.Ipv4DnsAddressStr;
            Ipv4PrimaryWinsAddressStr                 = iInfo.Ipv4PrimaryWinsAddressStr;
            Ipv4SecondaryWinsAddressStr               = iInfo.Ipv4SecondaryWinsAddressStr;
            IsV6Preferred                             = iInfo.IsV6Preferred;
            Ipv6AddressStr                            = iInfo.Ipv6AddressStr;
            Ipv6ManualAddressStr                      = iInfo.Ipv6ManualAddressStr;
            // Ipv6ManualPrefixLength is the only IPv6 number here. Every other IPv6 member is a
            // string, including Ipv6RouterAddress, which lacks the Str suffix.
            Ipv6ManualPrefixLength                    = iInfo.Ipv6ManualPrefixLength;
            Ipv6StatefulAddressStr                    = iInfo.Ipv6StatefulAddressStr;
            Ipv6StatelessAddressStr                   = iInfo.Ipv6StatelessAddressStr;
            Ipv6TemporaryAddressStr                   = iInfo.Ipv6TemporaryAddressStr;
            Ipv6LinkLocalAddressStr                   = iInfo.Ipv6LinkLocalAddressStr;
            Ipv6RouterAddress                         = iInfo.Ipv6RouterAddress;
            Ipv6DnsAddressStr                         = iInfo.Ipv6DnsAddressStr;
            // The Dot11 fields below are copied whatever IsWlan and IsConnectWlan hold. Nothing
            // here blanks them when those flags are false.
            IsWlan                                    = iInfo.IsWlan;
            IsConnectWlan                             = iInfo.IsConnectWlan;
            Dot11Ssid                                 = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11Ssid);
            Dot11PhyType                              = iInfo.Dot11PhyType;
            Dot11SignalLevel                          = iInfo.Dot11SignalLevel;
            Dot11Authentication                       = iInfo.Dot11Authentication;
            Dot11Encryption                           = iInfo.Dot11Encryption;
            Dot11Channel                              = iInfo.Dot11Channel;
        }
        #endregion
        #region Properties

        public string                           FriendlyName
        { get; set; }
        public int                              NicIndex
        { get; set; }
        public string                           MacAddressStr
        { get; set; }
        public bool                             Isv4Dhcp
        { get; set; }
        public bool                             IsV4Preferred
        { get; set; }
        public string                           Ipv4AddressStr
        { get; set; }
        public string                           Ipv4NetMaskAddressStr
        { get; set; }
        public string                           Ipv4RouterAddressStr
        { get; set; }
        public string                           Ipv4DnsAddressStr
        { get; set; }
        public string                           Ipv4PrimaryWinsAddressStr
        { get; set; }
        public string                           Ipv4SecondaryWinsAddressStr
        { get; set; }
        public bool                             IsV6Preferred
        { get; set; }
        public string                           Ipv6AddressStr
        { get; set; }
        public string                           Ipv6ManualAddressStr
        { get; set; }
        public int                              Ipv6ManualPrefixLength
        { get; set; }
        public string                           Ipv6StatefulAddressStr
        { get; set; }
        public string                           Ipv6StatelessAddressStr
        { get; set; }
        public string                           Ipv6TemporaryAddressStr
        { get; set; }
        public string                           Ipv6LinkLocalAddressStr
        { get; set; }
        public string                           Ipv6RouterAddress
        { get; set; }
        public string                           Ipv6DnsAddressStr
        { get; set; }
        public bool                             IsWlan
        { get; set; }
        public bool                             IsConnectWlan
        { get; set; }
        /// <summary>
        /// Holds the decoded SSID string; the bool flags above do not affect its content.
        /// </summary>
        public string                           Dot11Ssid
        { get; set; }
        public int                              Dot11PhyType
        { get; set; }
        public int                              Dot11SignalLevel
        { get; set; }
        public int                              Dot11Authentication
        { get; set; }
        public int                              Dot11Encryption
        { get; set; }
        public int                              Dot11Channel
        { get; set; }
        #endregion
    }

    /// <summary>
    /// Copies one TagSetupApInfo. HostNicIndex is stored as given, and this class never looks it up
    /// among any adapter records.
    /// </summary>
    internal class CnwidssSetupApInfo : ICnwidssSetupApInfo
    {
        public CnwidssSetupApInfo(CnwidssMethod.TagSetupApInfo iInfo)
        {
            HostNicIndex        = iInfo.HostNicIndex;
            // The SSID is decoded with the UTF-8 helper, while Dot11Bssid, already a string, is
            // copied as is. Compared with CnwidssSetupApSearchResultInfo, this record adds
            // HostNicIndex and Dot11Frequency and names its BSSID without the Str suffix.
            Dot11Ssid           = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11Ssid);
            Dot11Bssid          = iInfo.Dot11Bssid;
            Dot11PhyType        = iInfo.Dot11PhyType;
            Dot11SignalLevel    = iInfo.Dot11SignalLevel;
            Dot11Authentication = iInfo.Dot11Authentication;
            Dot11Encryption     = iInfo.Dot11Encryption;
            Dot11Channel        = iInfo.Dot11Channel;
            // Frequency and channel are both copied from the tag; neither is computed from the
            // other here.
            Dot11Frequency      = iInfo.Dot11Frequency;
        }

        public int          HostNicIndex
        { get;set; }
        public string         Dot11Ssid
        { get;set; }
        public string         Dot11Bssid
        { get;set; }
        public int          Dot11PhyType
        { get;set; }
        public int          Dot11SignalLevel
        { get;set; }
        public int          Dot11Authentication
        { get;set; }
        public int          Dot11Encryption
        { get;set; }
        public int          Dot11Channel
        { get;set; }
        public int          Dot11Frequency
        { get;set; }
    }
    #endregion

    #region ProfileInfo

    /// <summary>
    /// Wraps one saved Wi-Fi profile of the PC. The key is the plain network key the PC keeps for
    /// the profile, so callers can offer it again when they reconnect to that network.
    /// </summary>
    internal class CnwidssSetupProfileInfo : ICnwidssSetupProfileInfo
    {
        public CnwidssSetupProfileInfo(CnwidssMethod.TagSetupProfileInfo iInfo)
        {
            // HostNicIndex and ProfileName are copied unchanged. The class does not check that the
            // index matches any adapter record.
            HostNicIndex        = iInfo.HostNicIndex;
            ProfileName         = iInfo.ProfileName;
            // The network name and the key arrive as UTF-8 bytes, like every SSID, and are
            // decoded up to their terminator. The encrypted key is already a string.
            Dot11Ssid           = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11Ssid);
            Dot11Authentication = iInfo.Dot11Authentication;
            Dot11Encryption     = iInfo.Dot11Encryption;
            Dot11Key            = GeneralPurposeOperator.ConvertByteToStringUtf8(iInfo.Dot11Key);
            // The encrypted key is kept next to the decoded Dot11Key. Each comes from its own tag
            // field, and neither is derived from the other here.
            Dot11EncryptKey     = iInfo.Dot11EncryptKey;
            // IsPassPhrase, Dot11KeySize and Dot11WepKeyPid are copied without being compared to
            // the decoded key. A key whose length disagrees with Dot11KeySize is stored as given.
            IsPassPhrase        = iInfo.IsPassPhrase;
            Dot11KeySize        = iInfo.Dot11KeySize;
            Dot11WepKeyPid      = iInfo.Dot11WepKeyPid;
        }

        public int          HostNicIndex
        { get;set; }
        public string       ProfileName
        { get;set; }
        public string       Dot11Ssid
        { get;set; }
        public int          Dot11Authentication
        { get;set; }
        public int          Dot11Encryption
        { get;set; }
        /// <summary>
        /// Holds the text decoded in the constructor, not the tag's raw field.
        /// </summary>
        public string       Dot11Key
        { get;set; }
        /// <summary>
        /// Stored exactly as the tag's string, with no decoding step.
        /// </summary>
        public string       Dot11EncryptKey
        { get;set; }
        public bool         IsPassPhrase
        { get;set; }
        public int          Dot11KeySize
        { get;set; }
        public int          Dot11WepKeyPid
        { get;set; }
    }
    #endregion
}
