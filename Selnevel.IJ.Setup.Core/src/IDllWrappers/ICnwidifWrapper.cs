/*
 * Declares the calls into CNWIDIF.DLL, keyed by the uint ifIndex that ICnwidifIfInfo.IfIndex
 * supplies. GetIfInfo lists the interfaces, and the per-SSID queries take an ifIndex and an SSID.
 * The remaining calls connect, configure or probe. Results come back in two forms: most methods
 * return CnwidifError, while GetIfInfo, GetApInfo, GetSecurity, Ping and GetSignalQuality return a
 * plain int.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// CNWIDIF.DLL Data
    /// </summary>
    public interface ICnwidifWrapper
    {
        CnwidifError SetTimeout(
         uint timeoutMillis,
         CnwidifTimeoutCode type);

        /// <summary>
        /// The int result is not a CnwidifError, so it cannot be compared with that enum's members
        /// without a cast.
        /// </summary>
        int GetIfInfo(
         out List<ICnwidifIfInfo> ifInfos);

        int GetApInfo(
         uint ifIndex,
         string ssid,
         out List<ICnwidifApInfo> apInfos);

        int GetSecurity(
         uint ifIndex,
         string ssidStr,
         out List<CnwidifSecurityCode> outSecurityList);

        CnwidifError GetPassword(
         uint ifIndex,
         string ssidStr,
         out string outPassword);

        CnwidifError GetWepPassword(
         uint ifIndex,
         string ssidStr,
         out string outPassword,
         out int outKeyIndex);

        CnwidifError ConnectAp(
         uint ifIndex,
         string ssidStr,
         string bssidStr,
         string password,
         bool isTemporary);

        CnwidifError DisconnectAp(uint ifIndex);

        CnwidifError DhcpV4LeaseObtain(uint ifIndex);

        CnwidifError EnableDhcpV4(uint ifIndex);

        /// <summary>
        /// BackupIpv4ManualAddress and RestoreIpv4ManualAddress form a pair that take the same
        /// ifIndex and both return CnwidifError.
        /// </summary>
        CnwidifError BackupIpv4ManualAddress(uint ifIndex);

        CnwidifError RestoreIpv4ManualAddress(uint ifIndex);

        int Ping(string ipAddressStr);

        CnwidifError DisableNetworkLocationWizard();

        CnwidifError RestoreNetworkLocationWizard();

        int GetSignalQuality(
            uint ifIndex,
            string ssidStr,
            out List<int> outSignalQualityList);
    }
}
