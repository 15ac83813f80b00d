using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Net.Cnwidss.Properties;

namespace Selnevel.IJ.Setup.Net.Cnwidss
{
    /// <summary>
    /// cnwidss dll wrapper class. The interface takes no instance handle, so the wrapper owns one
    /// native instance for its lifetime: options set through OptSetting hold for the later calls,
    /// and Dispose releases the instance.
    /// </summary>
    public class CnwidssWrapper : DllWrapperBase, ICnwidssWrapper, IDisposable
    {
        #region variable

        /// <summary>
        /// Room for a textual IPv6 address and its terminator, so either address family fits the
        /// buffer ConnectCLS writes the printer's address into.
        /// </summary>
        private const int IpAddressStrSize = 46;

        /// <summary>
        /// Wi-Fi channels 1 to 14 lie in the 2.4 GHz band; higher numbers are 5 GHz channels.
        /// </summary>
        private const int MaxChannel24GHz = 14;

        /// <summary>
        /// The contract a caller asks GetInfo/SetInfo for picks the info flag, and so the native
        /// structure the library reads or writes.
        /// </summary>
        private static readonly IReadOnlyDictionary<Type, InfoKind> InfoKindDictionary = new Dictionary<Type, InfoKind>()
        {
            {
                typeof(ICnwidssSetupStateInfo),
                InfoKind.Of<CnwidssMethod.TagSetupStateInfo, ICnwidssSetupStateInfo>(CnwidssInfoFlag.CNWIDSS_INFO_FLAG_STATE, t => new CnwidssSetupStateInfo(t), i => new CnwidssMethod.TagSetupStateInfo(i))
            },
            {
                typeof(ICnwidssSetupDeviceInfo),
                InfoKind.Of<CnwidssMethod.TagSetupDeviceInfo, ICnwidssSetupDeviceInfo>(CnwidssInfoFlag.CNWIDSS_INFO_FLAG_DEVICE, t => new CnwidssSetupDeviceInfo(t), i => new CnwidssMethod.TagSetupDeviceInfo(i))
            },
            {
                typeof(ICnwidssSetupProtocolInfo),
                InfoKind.Of<CnwidssMethod.TagSetupProtocolInfo, ICnwidssSetupProtocolInfo>(CnwidssInfoFlag.CNWIDSS_INFO_FLAG_PROTOCOL, t => new CnwidssSetupProtocolInfo(t), i => new CnwidssMethod.TagSetupProtocolInfo(i))
            },
            {
                typeof(ICnwidssSetupUserInfoStringInfo),
                InfoKind.Of<CnwidssMethod.TagSetupUserInfoStringInfo, ICnwidssSetupUserInfoStringInfo>(CnwidssInfoFlag.CNWIDSS_INFO_FLAG_USERINFOSTRING, t => new CnwidssSetupUserInfoStringInfo(t), i => new CnwidssMethod.TagSetupUserInfoStringInfo(i))
            },
            {
                typeof(ICnwidssSetupDot11SignalLevelInfo),
                InfoKind.Of<CnwidssMethod.TagSetupDot11SignalLevelInfo, ICnwidssSetupDot11SignalLevelInfo>(CnwidssInfoFlag.CNWIDSS_INFO_FLAG_DOT11INFRASIGNALLEVEL, t => new CnwidssSetupDot11InfraSignalLevelInfo(t), i => new CnwidssMethod.TagSetupDot11SignalLevelInfo(i))
            },
            {
                typeof(ICnwidssSetupApSearchInfo),
                InfoKind.Of<CnwidssMethod.TagSetupApSearchInfo, ICnwidssSetupApSearchInfo>(CnwidssInfoFlag.CNWIDSS_INFO_FLAG_DOT11APSEARCH, t => new CnwidssSetupApSearchInfo(t), i => new CnwidssMethod.TagSetupApSearchInfo(i))
            },
            {
                typeof(ICnwidssSetupUserDot11SetupBssid),
                InfoKind.Of<CnwidssMethod.TagSetupUserDot11SetupBssid, ICnwidssSetupUserDot11SetupBssid>(CnwidssInfoFlag.CNWIDSS_INFO_FLAG_DOT11SETUPBSSID, t => new CnwidssSetupUserDot11SetupBssid(t), i => new CnwidssMethod.TagSetupUserDot11SetupBssid(i))
            },
            {
                typeof(ICnwidssSetupHostNameInfo),
                InfoKind.Of<CnwidssMethod.TagSetupHostNameInfo, ICnwidssSetupHostNameInfo>(CnwidssInfoFlag.CNWIDSS_INFO_FLAG_HOSTNAME, t => new CnwidssSetupHostNameInfo(t), i => new CnwidssMethod.TagSetupHostNameInfo(i))
            },
            // The second protocol record has the layout of the first; one data class serves both
            // contracts. Only reading it is offered, as its contract has no members to send.
            {
                typeof(ICnwidssSetupProtocol2Info),
                InfoKind.Of<CnwidssMethod.TagSetupProtocolInfo, ICnwidssSetupProtocol2Info>(CnwidssInfoFlag.CNWIDSS_INFO_FLAG_PROTOCOL_2, t => new CnwidssSetupProtocolInfo(t), null)
            },
            {
                typeof(ICnwidssSetupInfraInfo),
                InfoKind.Of<CnwidssMethod.TagSetupInfraInfo, ICnwidssSetupInfraInfo>(CnwidssInfoFlag.CNWIDSS_INFO_FLAG_INFRA, t => new CnwidssSetupInfraInfo(t), i => new CnwidssMethod.TagSetupInfraInfo(i))
            },
            {
                typeof(ICnwidssSetupDirectInfo),
                InfoKind.Of<CnwidssMethod.TagSetupDirectInfo, ICnwidssSetupDirectInfo>(CnwidssInfoFlag.CNWIDSS_INFO_FLAG_DIRECT, t => new CnwidssSetupDirectInfo(t), i => new CnwidssMethod.TagSetupDirectInfo(i))
            },
        };

        private readonly object syncObject = new object();

        /// <summary>
        /// Created on first use, so building the wrapper loads no library.
        /// </summary>
        private IntPtr instance = IntPtr.Zero;

        #endregion

        #region delegate

        /// <summary>
        /// The shape the three enumerations share: a caller-owned buffer and its size in bytes.
        /// </summary>
        private delegate int EnumInfoMethod(IntPtr oInfoList, ref uint ioSize);

        #endregion

        #region public method

        /// <summary>
        /// Option setting.
        /// </summary>
        /// <param name="settingFlags">setting flag.</param>
        /// <param name="settingInfo">setting value.</param>
        /// <returns>error code.</returns>
        public CnwidssError OptSetting(CnwidssSettingFlag settingFlags, uint settingInfo)
        {
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.CnwidssOptSetting64(this.GetInstance(), (int)settingFlags, settingInfo);
            }

            return NativeMethods.CnwidssOptSetting(this.GetInstance(), (int)settingFlags, settingInfo);
        }

        /// <summary>
        /// Reads the record of type T from the printer at the address, through any adapter.
        /// </summary>
        public CnwidssError GetInfo<T>(string ipAddressStr, string macAddressStr, out T oInfo) where T : class
        {
            return this.GetInfo(ipAddressStr, macAddressStr, 0, out oInfo);
        }

        /// <summary>
        /// Reads the record of type T from the printer at the IPv4 address, through the adapter
        /// nicIndex (0: any).
        /// </summary>
        public CnwidssError GetInfo<T>(string ipAddressStr, string macAddressStr, uint nicIndex, out T oInfo) where T : class
        {
            return this.GetInfoCore(false, ipAddressStr, macAddressStr, nicIndex, out oInfo);
        }

        /// <summary>
        /// IPv6 form of GetInfo.
        /// </summary>
        public CnwidssError GetInfoByIpv6<T>(string ipAddressStr, string macAddressStr, out T oInfo) where T : class
        {
            return this.GetInfoByIpv6(ipAddressStr, macAddressStr, 0, out oInfo);
        }

        /// <summary>
        /// IPv6 form of GetInfo.
        /// </summary>
        public CnwidssError GetInfoByIpv6<T>(string ipAddressStr, string macAddressStr, uint nicIndex, out T oInfo) where T : class
        {
            return this.GetInfoCore(true, ipAddressStr, macAddressStr, nicIndex, out oInfo);
        }

        /// <summary>
        /// Writes the record of type T to the printer at the IPv4 address.
        /// </summary>
        public CnwidssError SetInfo<T>(string ipAddressStr, string macAddressStr, int currentConnectMode, T iCnwidssInfo, uint nicIndex) where T : class
        {
            return this.SetInfoCore(false, ipAddressStr, macAddressStr, currentConnectMode, iCnwidssInfo, nicIndex);
        }

        /// <summary>
        /// IPv6 form of SetInfo.
        /// </summary>
        public CnwidssError SetInfoByIpv6<T>(string ipAddressStr, string macAddressStr, int currentConnectMode, T iCnwidssInfo, uint nicIndex) where T : class
        {
            return this.SetInfoCore(true, ipAddressStr, macAddressStr, currentConnectMode, iCnwidssInfo, nicIndex);
        }

        /// <summary>
        /// Reads count results of the printer's last access point search.
        /// </summary>
        public CnwidssError GetApSearchInfoList(string ipAddressStr, string macAddressStr, uint count, uint nicIndex, out List<ICnwidssSetupApSearchResultInfo> apSearchResultInfoList)
        {
            return this.GetApSearchInfoListCore(false, ipAddressStr, macAddressStr, count, nicIndex, out apSearchResultInfoList);
        }

        /// <summary>
        /// IPv6 form of GetApSearchInfoList.
        /// </summary>
        public CnwidssError GetApSearchInfoListByIpv6(string ipAddressStr, string macAddressStr, uint count, uint nicIndex, out List<ICnwidssSetupApSearchResultInfo> apSearchResultInfoList)
        {
            return this.GetApSearchInfoListCore(true, ipAddressStr, macAddressStr, count, nicIndex, out apSearchResultInfoList);
        }

        /// <summary>
        /// Lets the printer search the access points it sees, narrowed to the SSID, BSSID and
        /// channel given.
        /// </summary>
        public CnwidssError ApSearchExecuteWithParams(string ipAddressStr, string macAddressStr, string ssid, string bSsid, int? channel, SupportFrequencyBand supportFrequencyBand, uint nicIndex)
        {
            return this.ApSearchExecuteWithParamsCore(false, ipAddressStr, macAddressStr, ssid, bSsid, channel, supportFrequencyBand, nicIndex);
        }

        /// <summary>
        /// IPv6 form of ApSearchExecuteWithParams.
        /// </summary>
        public CnwidssError ApSearchExecuteWithParamsByIpv6(string ipAddressStr, string macAddressStr, string ssid, string bSsid, int? channel, SupportFrequencyBand supportFrequencyBand, uint nicIndex)
        {
            return this.ApSearchExecuteWithParamsCore(true, ipAddressStr, macAddressStr, ssid, bSsid, channel, supportFrequencyBand, nicIndex);
        }

        /// <summary>
        /// Joins the adapter to the setup access point of a printer in cableless setup mode; the
        /// printer's address there comes back through oIpAddress.
        /// </summary>
        public CnwidssError ConnectCLS(int nicIndex, string ssid, string bssid, out string oIpAddress)
        {
            var ipAddress = new StringBuilder(IpAddressStrSize);
            byte[] ssidBytes = GeneralPurposeOperator.ConvertStringToByteUtf8(ssid, CoreConstants.SsidByteMaxSize);
            CnwidssError result = Environment.Is64BitProcess
                ? NativeMethods.CnwidssConnectCLS64(this.GetInstance(), nicIndex, ssidBytes, bssid, ipAddress)
                : NativeMethods.CnwidssConnectCLS(this.GetInstance(), nicIndex, ssidBytes, bssid, ipAddress);
            oIpAddress = ipAddress.ToString();
            return result;
        }

        /// <summary>
        /// The library has one connect call. It has to switch the adapter to DHCP only when the
        /// adapter has a fixed address, and callers take this variant for an adapter whose DHCP is
        /// already on, so the same call leaves the setting unchanged here.
        /// </summary>
        public CnwidssError ConnectCLSWithoutDhcpChange(int nicIndex, string ssid, string bssid, out string oIpAddress)
        {
            return this.ConnectCLS(nicIndex, ssid, bssid, out oIpAddress);
        }

        /// <summary>
        /// Leaves the setup access point for the access point given, or, with null, the one the
        /// adapter was on before.
        /// </summary>
        public CnwidssError DisConnectCLS(ICnwidssSetupClsConnectInfo clsConnectInfo)
        {
            IntPtr info = clsConnectInfo == null ? IntPtr.Zero : ToNative(new CnwidssMethod.TagSetupClsConnectInfo(clsConnectInfo));
            try
            {
                return Environment.Is64BitProcess
                    ? NativeMethods.CnwidssDisConnectCLS64(this.GetInstance(), info)
                    : NativeMethods.CnwidssDisConnectCLS(this.GetInstance(), info);
            }
            finally
            {
                FreeNative<CnwidssMethod.TagSetupClsConnectInfo>(info);
            }
        }

        /// <summary>
        /// The counterpart of ConnectCLSWithoutDhcpChange: the one disconnect call restores only
        /// what the connect call changed.
        /// </summary>
        public CnwidssError DisConnectCLSWithoutDhcpChange(ICnwidssSetupClsConnectInfo clsConnectInfo)
        {
            return this.DisConnectCLS(clsConnectInfo);
        }

        /// <summary>
        /// Runs the whole cableless setup in one call.
        /// </summary>
        public CnwidssError ExecuteCablelessSetup(int nicIndex, string ssid, string bssid, CnwidssCablelessSetupConnectType type, ICnwidssSetupInfraInfo cnwidssInfraInfo)
        {
            byte[] ssidBytes = GeneralPurposeOperator.ConvertStringToByteUtf8(ssid, CoreConstants.SsidByteMaxSize);
            IntPtr infraInfo = cnwidssInfraInfo == null ? IntPtr.Zero : ToNative(new CnwidssMethod.TagSetupInfraInfo(cnwidssInfraInfo));
            try
            {
                return Environment.Is64BitProcess
                    ? NativeMethods.CnwidssExecuteCablelessSetup64(this.GetInstance(), nicIndex, ssidBytes, bssid, (int)type, infraInfo)
                    : NativeMethods.CnwidssExecuteCablelessSetup(this.GetInstance(), nicIndex, ssidBytes, bssid, (int)type, infraInfo);
            }
            finally
            {
                FreeNative<CnwidssMethod.TagSetupInfraInfo>(infraInfo);
            }
        }

        /// <summary>
        /// Lists the PC's network adapters.
        /// </summary>
        public int EnumNicInfo(out List<ICnwidssSetupNicInfo> oCnwidssInfoList)
        {
            return EnumInfo<CnwidssMethod.TagSetupNicInfo, ICnwidssSetupNicInfo>(
                Environment.Is64BitProcess ? (EnumInfoMethod)NativeMethods.CnwidssEnumNicInfo64 : NativeMethods.CnwidssEnumNicInfo,
                t => new CnwidssSetupNicInfo(t),
                out oCnwidssInfoList);
        }

        /// <summary>
        /// Scans for access points.
        /// </summary>
        public bool ScanAps(uint timeout, uint pollingWaitTime)
        {
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.CnwidssScanAps64(this.GetInstance(), timeout, pollingWaitTime);
            }

            return NativeMethods.CnwidssScanAps(this.GetInstance(), timeout, pollingWaitTime);
        }

        /// <summary>
        /// Lists the access points the PC sees.
        /// </summary>
        public int EnumApInfo(out List<ICnwidssSetupApInfo> oCnwidssInfoList)
        {
            return EnumInfo<CnwidssMethod.TagSetupApInfo, ICnwidssSetupApInfo>(
                Environment.Is64BitProcess ? (EnumInfoMethod)NativeMethods.CnwidssEnumApInfo64 : NativeMethods.CnwidssEnumApInfo,
                t => new CnwidssSetupApInfo(t),
                out oCnwidssInfoList);
        }

        /// <summary>
        /// Lists the PC's saved Wi-Fi profiles, keys included.
        /// </summary>
        public int EnumProfileInfo(out List<ICnwidssSetupProfileInfo> oCnwidssInfoList)
        {
            return EnumInfo<CnwidssMethod.TagSetupProfileInfo, ICnwidssSetupProfileInfo>(
                Environment.Is64BitProcess ? (EnumInfoMethod)NativeMethods.CnwidssEnumProfileInfo64 : NativeMethods.CnwidssEnumProfileInfo,
                t => new CnwidssSetupProfileInfo(t),
                out oCnwidssInfoList);
        }

        /// <summary>
        /// The saved keys are handed out only while the program runs with administrator authority;
        /// without it the list stays empty and false tells the caller to take
        /// EnumProfileInfoWithoutPassword.
        /// </summary>
        public bool EnumProfileInfoForAdminOnly(out List<ICnwidssSetupProfileInfo> oCnwidssInfoList)
        {
            if (!CoreConstants.IsAdminAuth)
            {
                oCnwidssInfoList = new List<ICnwidssSetupProfileInfo>();
                return false;
            }

            return this.EnumProfileInfo(out oCnwidssInfoList) == (int)CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// The saved profiles with their keys left out.
        /// </summary>
        public int EnumProfileInfoWithoutPassword(out List<ICnwidssSetupProfileInfo> oCnwidssInfoList)
        {
            int result = this.EnumProfileInfo(out oCnwidssInfoList);
            foreach (var profileInfo in oCnwidssInfoList)
            {
                profileInfo.Dot11Key = null;
                profileInfo.Dot11EncryptKey = null;
            }

            return result;
        }

        /// <summary>
        /// Pings the address.
        /// </summary>
        public int Ping(string ipAddressStr)
        {
            return Environment.Is64BitProcess ? NativeMethods.CnwidssPing64(ipAddressStr) : NativeMethods.CnwidssPing(ipAddressStr);
        }

        /// <summary>
        /// Saves the connect info of the printer at the IPv4 address, through any adapter.
        /// </summary>
        public CnwidssError SaveConnectInfo(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName)
        {
            return this.SaveConnectInfo(ipAddressStr, macAddressStr, serialNumberStr, modelName, 0);
        }

        /// <summary>
        /// Saves the connect info of the printer at the IPv4 address, through the adapter
        /// nicIndex.
        /// </summary>
        public CnwidssError SaveConnectInfo(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName, uint nicIndex)
        {
            CnwidssError result = this.SetNicIndex(nicIndex);
            if (result != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return result;
            }

            return Environment.Is64BitProcess
                ? NativeMethods.CnwidssSaveConnectInfo64(this.GetInstance(), ipAddressStr, macAddressStr, serialNumberStr, modelName)
                : NativeMethods.CnwidssSaveConnectInfo(this.GetInstance(), ipAddressStr, macAddressStr, serialNumberStr, modelName);
        }

        /// <summary>
        /// IPv6 form of SaveConnectInfo.
        /// </summary>
        public CnwidssError SaveConnectInfoByIpv6(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName)
        {
            return this.SaveConnectInfoByIpv6(ipAddressStr, macAddressStr, serialNumberStr, modelName, 0);
        }

        /// <summary>
        /// IPv6 form of SaveConnectInfo.
        /// </summary>
        public CnwidssError SaveConnectInfoByIpv6(string ipAddressStr, string macAddressStr, string serialNumberStr, string modelName, uint nicIndex)
        {
            CnwidssError result = this.SetNicIndex(nicIndex);
            if (result != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return result;
            }

            return Environment.Is64BitProcess
                ? NativeMethods.CnwidssSaveConnectInfoByIpv6_64(this.GetInstance(), ipAddressStr, macAddressStr, serialNumberStr, modelName)
                : NativeMethods.CnwidssSaveConnectInfoByIpv6(this.GetInstance(), ipAddressStr, macAddressStr, serialNumberStr, modelName);
        }

        /// <summary>
        /// The setup protocol version of the model.
        /// </summary>
        public int GetSetupVersion(string model)
        {
            return Environment.Is64BitProcess ? NativeMethods.CnwidssGetSetupVersion64(model) : NativeMethods.CnwidssGetSetupVersion(model);
        }

        /// <summary>
        /// Releases the native instance; the handle is destroyed by the library of the bitness
        /// that created it.
        /// </summary>
        public void Dispose()
        {
            lock (this.syncObject)
            {
                if (this.instance == IntPtr.Zero)
                {
                    return;
                }

                if (Environment.Is64BitProcess)
                {
                    NativeMethods.CnwidssDestroyInstance64(this.instance);
                }
                else
                {
                    NativeMethods.CnwidssDestroyInstance(this.instance);
                }

                this.instance = IntPtr.Zero;
            }
        }

        #endregion

        #region private method

        /// <summary>
        /// Reads count structures of TStruct laid one after another from buffer.
        /// </summary>
        private static List<TInfo> ReadRecords<TStruct, TInfo>(IntPtr buffer, uint count, Func<TStruct, TInfo> convert) where TStruct : struct
        {
            var infoList = new List<TInfo>();
            int structSize = Marshal.SizeOf(typeof(TStruct));
            // The address walks as a 64-bit integer, so stepping by the struct size is right in
            // both 32- and 64-bit processes.
            long address = buffer.ToInt64();
            for (uint i = 0; i < count; i++)
            {
                infoList.Add(convert(Marshal.PtrToStructure<TStruct>(new IntPtr(address))));
                address += structSize;
            }

            return infoList;
        }

        /// <summary>
        /// First call with no buffer learns the size in bytes; the second fills a buffer of that
        /// size. A size of zero means there is nothing to list.
        /// </summary>
        private static int EnumInfo<TStruct, TInfo>(EnumInfoMethod enumInfoMethod, Func<TStruct, TInfo> convert, out List<TInfo> infoList) where TStruct : struct
        {
            infoList = new List<TInfo>();
            uint size = 0;
            int result = enumInfoMethod(IntPtr.Zero, ref size);
            if (size == 0)
            {
                return result;
            }

            IntPtr buffer = Marshal.AllocHGlobal((int)size);
            try
            {
                result = enumInfoMethod(buffer, ref size);
                if (result != (int)CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
                {
                    return result;
                }

                // Leftover bytes short of a whole record are ignored.
                infoList = ReadRecords(buffer, size / (uint)Marshal.SizeOf(typeof(TStruct)), convert);
                return result;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Copies the structure into unmanaged memory that FreeNative releases.
        /// </summary>
        private static IntPtr ToNative<TStruct>(TStruct structure) where TStruct : struct
        {
            IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TStruct)));
            Marshal.StructureToPtr(structure, buffer, false);
            return buffer;
        }

        private static void FreeNative<TStruct>(IntPtr buffer) where TStruct : struct
        {
            if (buffer != IntPtr.Zero)
            {
                Marshal.DestroyStructure(buffer, typeof(TStruct));
                Marshal.FreeHGlobal(buffer);
            }
        }

        private IntPtr GetInstance()
        {
            lock (this.syncObject)
            {
                if (this.instance == IntPtr.Zero)
                {
                    this.instance = Environment.Is64BitProcess ? NativeMethods.CnwidssCreateInstance64() : NativeMethods.CnwidssCreateInstance();
                }

                return this.instance;
            }
        }

        /// <summary>
        /// The library talks to the printer through the adapter set in the COMM_NICINDEX option;
        /// 0 leaves the choice to the library, which is what the overloads without an index pass,
        /// so an index set by an earlier call does not stick to them.
        /// </summary>
        private CnwidssError SetNicIndex(uint nicIndex)
        {
            return this.OptSetting(CnwidssSettingFlag.CNWIDSS_SETTING_FLAG_COMM_NICINDEX, nicIndex);
        }

        private CnwidssError GetInfoCore<T>(bool isIpv6, string ipAddressStr, string macAddressStr, uint nicIndex, out T oInfo) where T : class
        {
            oInfo = null;
            if (!InfoKindDictionary.TryGetValue(typeof(T), out InfoKind infoKind))
            {
                return CnwidssError.CNWIDSS_ERROR_CODE_PARAM;
            }

            CnwidssError result = this.SetNicIndex(nicIndex);
            if (result != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return result;
            }

            int size = Marshal.SizeOf(infoKind.StructType);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                // Zero-filled, so a field the library leaves alone reads as empty.
                Marshal.Copy(new byte[size], 0, buffer, size);
                if (isIpv6)
                {
                    result = Environment.Is64BitProcess
                        ? NativeMethods.CnwidssGetInfoByIpv6_64(this.GetInstance(), ipAddressStr, macAddressStr, (int)infoKind.Flag, buffer)
                        : NativeMethods.CnwidssGetInfoByIpv6(this.GetInstance(), ipAddressStr, macAddressStr, (int)infoKind.Flag, buffer);
                }
                else
                {
                    result = Environment.Is64BitProcess
                        ? NativeMethods.CnwidssGetInfo64(this.GetInstance(), ipAddressStr, macAddressStr, (int)infoKind.Flag, buffer)
                        : NativeMethods.CnwidssGetInfo(this.GetInstance(), ipAddressStr, macAddressStr, (int)infoKind.Flag, buffer);
                }

                if (result == CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
                {
                    oInfo = infoKind.Read(buffer) as T;
                }

                return result;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        private CnwidssError SetInfoCore<T>(bool isIpv6, string ipAddressStr, string macAddressStr, int currentConnectMode, T iCnwidssInfo, uint nicIndex) where T : class
        {
            if (iCnwidssInfo == null || !InfoKindDictionary.TryGetValue(typeof(T), out InfoKind infoKind) || infoKind.ToStruct == null)
            {
                return CnwidssError.CNWIDSS_ERROR_CODE_PARAM;
            }

            CnwidssError result = this.SetNicIndex(nicIndex);
            if (result != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return result;
            }

            IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(infoKind.StructType));
            try
            {
                Marshal.StructureToPtr(infoKind.ToStruct(iCnwidssInfo), buffer, false);
                if (isIpv6)
                {
                    return Environment.Is64BitProcess
                        ? NativeMethods.CnwidssSetInfoByIpv6_64(this.GetInstance(), ipAddressStr, macAddressStr, currentConnectMode, (int)infoKind.Flag, buffer)
                        : NativeMethods.CnwidssSetInfoByIpv6(this.GetInstance(), ipAddressStr, macAddressStr, currentConnectMode, (int)infoKind.Flag, buffer);
                }

                return Environment.Is64BitProcess
                    ? NativeMethods.CnwidssSetInfo64(this.GetInstance(), ipAddressStr, macAddressStr, currentConnectMode, (int)infoKind.Flag, buffer)
                    : NativeMethods.CnwidssSetInfo(this.GetInstance(), ipAddressStr, macAddressStr, currentConnectMode, (int)infoKind.Flag, buffer);
            }
            finally
            {
                Marshal.DestroyStructure(buffer, infoKind.StructType);
                Marshal.FreeHGlobal(buffer);
            }
        }

        private CnwidssError GetApSearchInfoListCore(bool isIpv6, string ipAddressStr, string macAddressStr, uint count, uint nicIndex, out List<ICnwidssSetupApSearchResultInfo> apSearchResultInfoList)
        {
            apSearchResultInfoList = new List<ICnwidssSetupApSearchResultInfo>();
            CnwidssError result = this.SetNicIndex(nicIndex);
            if (result != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return result;
            }

            // count records of the result structure; at least one byte, so a count of 0 still
            // hands the library a valid buffer.
            IntPtr buffer = Marshal.AllocHGlobal(Math.Max(1, (int)count * Marshal.SizeOf(typeof(CnwidssMethod.TagSetupApSearchResultInfo))));
            try
            {
                if (isIpv6)
                {
                    result = Environment.Is64BitProcess
                        ? NativeMethods.CnwidssGetApSearchInfoListByIpv6_64(this.GetInstance(), ipAddressStr, macAddressStr, count, buffer)
                        : NativeMethods.CnwidssGetApSearchInfoListByIpv6(this.GetInstance(), ipAddressStr, macAddressStr, count, buffer);
                }
                else
                {
                    result = Environment.Is64BitProcess
                        ? NativeMethods.CnwidssGetApSearchInfoList64(this.GetInstance(), ipAddressStr, macAddressStr, count, buffer)
                        : NativeMethods.CnwidssGetApSearchInfoList(this.GetInstance(), ipAddressStr, macAddressStr, count, buffer);
                }

                if (result == CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
                {
                    apSearchResultInfoList = ReadRecords<CnwidssMethod.TagSetupApSearchResultInfo, ICnwidssSetupApSearchResultInfo>(
                        buffer, count, t => new CnwidssSetupApSearchResultInfo(t));
                }

                return result;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        private CnwidssError ApSearchExecuteWithParamsCore(bool isIpv6, string ipAddressStr, string macAddressStr, string ssid, string bSsid, int? channel, SupportFrequencyBand supportFrequencyBand, uint nicIndex)
        {
            CnwidssError result = this.SetNicIndex(nicIndex);
            if (result != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return result;
            }

            // The printer searches as it would to join an access point (infrastructure mode); the
            // set flags tell it which of the parameters narrow the search. With none set, it
            // searches everything it sees.
            var paramsInfo = new CnwidssMethod.TagSetupApSearchExecuteWithParamsInfo()
            {
                Ssid = GeneralPurposeOperator.ConvertStringToByteUtf8(ssid, CoreConstants.SsidByteMaxSize),
                Bssid = bSsid ?? string.Empty,
                Dot11Mode = (int)CnwidssApSearchWithParamsDot11Mode.CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_INFRA,
            };
            var setFlags = 0;
            if (!string.IsNullOrEmpty(ssid))
            {
                setFlags |= (int)CnwidssApSearchWithParamsSetflag.CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_SSID;
            }

            if (!string.IsNullOrEmpty(bSsid))
            {
                setFlags |= (int)CnwidssApSearchWithParamsSetflag.CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_BSSID;
            }

            // The channel goes into the field of its band, and only for a band the printer
            // supports: a channel it cannot use would only empty the search.
            if (channel.HasValue && channel.Value > 0)
            {
                if (channel.Value <= MaxChannel24GHz && supportFrequencyBand.HasFlag(SupportFrequencyBand._24GHz))
                {
                    paramsInfo.Channel24ghz = channel.Value;
                    setFlags |= (int)CnwidssApSearchWithParamsSetflag.CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_CHANNEL24;
                }
                else if (channel.Value > MaxChannel24GHz && supportFrequencyBand.HasFlag(SupportFrequencyBand._5GHz))
                {
                    paramsInfo.Channel5ghz = channel.Value;
                    setFlags |= (int)CnwidssApSearchWithParamsSetflag.CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_CHANNEL5;
                }
            }

            IntPtr buffer = ToNative(paramsInfo);
            try
            {
                if (isIpv6)
                {
                    return Environment.Is64BitProcess
                        ? NativeMethods.CnwidssApSearchExecuteWithParamsByIpv6_64(this.GetInstance(), ipAddressStr, macAddressStr, setFlags, buffer)
                        : NativeMethods.CnwidssApSearchExecuteWithParamsByIpv6(this.GetInstance(), ipAddressStr, macAddressStr, setFlags, buffer);
                }

                return Environment.Is64BitProcess
                    ? NativeMethods.CnwidssApSearchExecuteWithParams64(this.GetInstance(), ipAddressStr, macAddressStr, setFlags, buffer)
                    : NativeMethods.CnwidssApSearchExecuteWithParams(this.GetInstance(), ipAddressStr, macAddressStr, setFlags, buffer);
            }
            finally
            {
                FreeNative<CnwidssMethod.TagSetupApSearchExecuteWithParamsInfo>(buffer);
            }
        }

        #endregion

        /// <summary>
        /// One row of InfoKindDictionary: the info flag, the native structure, and the conversions
        /// between it and the data class of the contract.
        /// </summary>
        private sealed class InfoKind
        {
            internal CnwidssInfoFlag Flag { get; private set; }

            internal Type StructType { get; private set; }

            internal Func<IntPtr, object> Read { get; private set; }

            /// <summary>
            /// Null where the record can only be read.
            /// </summary>
            internal Func<object, object> ToStruct { get; private set; }

            internal static InfoKind Of<TStruct, TInfo>(CnwidssInfoFlag flag, Func<TStruct, TInfo> read, Func<TInfo, TStruct> toStruct) where TStruct : struct
            {
                return new InfoKind()
                {
                    Flag = flag,
                    StructType = typeof(TStruct),
                    Read = buffer => read(Marshal.PtrToStructure<TStruct>(buffer)),
                    ToStruct = toStruct == null ? (Func<object, object>)null : info => toStruct((TInfo)info),
                };
            }
        }
    }
}
