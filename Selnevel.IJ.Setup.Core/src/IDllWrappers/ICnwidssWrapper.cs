/*
 * Declares the calls into CNWIDSS.DLL, which read and write settings on a device addressed by IP
 * and MAC. They also search for access points through the device, run cableless setup, and list
 * host NICs, access points and profiles. Most device calls come as pairs, a plain one and a ByIpv6
 * one with matching parameters, and several add an overload with a nicIndex. Errors come back as
 * CnwidssError, but EnumNicInfo, EnumApInfo, EnumProfileInfo, EnumProfileInfoWithoutPassword, Ping
 * and GetSetupVersion return int, while ScanAps and EnumProfileInfoForAdminOnly return bool.
 */
using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// CNWIDSS.DLL data
    /// </summary>
    public interface ICnwidssWrapper
    {
        CnwidssError OptSetting(
           CnwidssSettingFlag settingFlags,
           uint settingInfo);

        /// <summary>
        /// The where T : class constraint lets any reference type through. The compiler therefore
        /// cannot tell whether T is one of the setup info interfaces this call fills.
        /// </summary>
        CnwidssError GetInfo<T>(
            string ipAddressStr,
            string macAddressStr,
            out T oInfo) where T : class;

        CnwidssError GetInfo<T>(
            string ipAddressStr,
            string macAddressStr,
            uint nicIndex,
            out T oInfo) where T : class;

        CnwidssError GetInfoByIpv6<T>(
            string ipAddressStr,
            string macAddressStr,
            out T oInfo) where T : class;

        CnwidssError GetInfoByIpv6<T>(
            string ipAddressStr,
            string macAddressStr,
            uint nicIndex,
            out T oInfo) where T : class;

        /// <summary>
        /// Unlike GetInfo, SetInfo has no overload without nicIndex, and it also takes the device's
        /// current connect mode as an int.
        /// </summary>
        CnwidssError SetInfo<T>(
            string ipAddressStr,
            string macAddressStr,
            int currentConnectMode,
            T iCnwidssInfo,
            uint nicIndex) where T : class;

        CnwidssError SetInfoByIpv6<T>(
            string ipAddressStr,
            string macAddressStr,
            int currentConnectMode,
            T iCnwidssInfo,
            uint nicIndex) where T : class;

        /// <summary>
        /// The out list holds ICnwidssSetupApSearchResultInfo items; count is a uint, so it cannot
        /// be negative.
        /// </summary>
        CnwidssError GetApSearchInfoList(
            string ipAddressStr,
            string macAddressStr,
            uint count,
            uint nicIndex,
            out List<ICnwidssSetupApSearchResultInfo> apSearchResultInfoList);

        CnwidssError GetApSearchInfoListByIpv6(
            string ipAddressStr,
            string macAddressStr,
            uint count,
            uint nicIndex,
            out List<ICnwidssSetupApSearchResultInfo> apSearchResultInfoList);

        /// <summary>
        /// channel is an int?, so callers can pass null instead of a channel number; the band is
        /// passed separately as a SupportFrequencyBand.
        /// </summary>
        CnwidssError ApSearchExecuteWithParams(
            string ipAddressStr,
            string macAddressStr,
            string ssid,
            string bSsid,
            int? channel,
            SupportFrequencyBand supportFrequencyBand,
            uint nicIndex);

        CnwidssError ApSearchExecuteWithParamsByIpv6(
            string ipAddressStr,
            string macAddressStr,
            string ssid,
            string bSsid,
            int? channel,
            SupportFrequencyBand supportFrequencyBand,
            uint nicIndex);

        /// <summary>
        /// ConnectCLS and ConnectCLSWithoutDhcpChange share the same parameters, and both return an
        /// IP address string through out. The two DisConnect calls mirror them but take an
        /// ICnwidssSetupClsConnectInfo.
        /// </summary>
        CnwidssError ConnectCLS(
            int nicIndex,
            string ssid,
            string bssid,
            out string oIpAddress);

        CnwidssError ConnectCLSWithoutDhcpChange(
            int nicIndex,
            string ssid,
            string bssid,
            out string oIpAddress);

        CnwidssError DisConnectCLS(ICnwidssSetupClsConnectInfo clsConnectInfo);

        CnwidssError DisConnectCLSWithoutDhcpChange(
            ICnwidssSetupClsConnectInfo clsConnectInfo);

        CnwidssError ExecuteCablelessSetup(
            int nicIndex,
            string ssid,
            string bssid,
            CnwidssCablelessSetupConnectType type,
            ICnwidssSetupInfraInfo cnwidssInfraInfo);

        /// <summary>
        /// The list comes back through out, and the int result is separate from it and is not a
        /// CnwidssError.
        /// </summary>
        int EnumNicInfo(out List<ICnwidssSetupNicInfo> oCnwidssInfoList);

        /// <summary>
        /// ScanAps returns only a bool and no list; EnumApInfo is the call that yields
        /// ICnwidssSetupApInfo items.
        /// </summary>
        bool ScanAps(uint timeout, uint pollingWaitTime);

        int EnumApInfo(out List<ICnwidssSetupApInfo> oCnwidssInfoList);

        int EnumProfileInfo(out List<ICnwidssSetupProfileInfo> oCnwidssInfoList);

        /// <summary>
        /// This variant returns a bool, where the other profile enumerations return an int.
        /// </summary>
        bool EnumProfileInfoForAdminOnly(
            out List<ICnwidssSetupProfileInfo> oCnwidssInfoList);

        int EnumProfileInfoWithoutPassword(
            out List<ICnwidssSetupProfileInfo> oCnwidssInfoList);

        int Ping(string ipAddressStr);

        /// <summary>
        /// Overloads with and without nicIndex, each also in a ByIpv6 form, give four ways to save
        /// the same four device fields.
        /// </summary>
        CnwidssError SaveConnectInfo(
            string ipAddressStr,
            string macAddressStr,
            string serialNumberStr,
            string modelName);

        CnwidssError SaveConnectInfo(
            string ipAddressStr,
            string macAddressStr,
            string serialNumberStr,
            string modelName,
            uint nicIndex);

        CnwidssError SaveConnectInfoByIpv6(
            string ipAddressStr,
            string macAddressStr,
            string serialNumberStr,
            string modelName);

        CnwidssError SaveConnectInfoByIpv6(
            string ipAddressStr,
            string macAddressStr,
            string serialNumberStr,
            string modelName,
            uint nicIndex);

        int GetSetupVersion(string model);
    }
}
