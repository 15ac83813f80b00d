namespace Selnevel.IJ.Setup.Net.Cnwidif
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Setup.Net.Cnwidif.Properties;

    /// <summary>
    /// cnwidif dll wrapper class: the PC's network interfaces and Wi-Fi. The interface takes no
    /// instance handle, so the wrapper owns one native instance for its lifetime: timeouts set on
    /// it hold for the later calls, and what a Backup/Disable call saved is there for its Restore.
    /// </summary>
    public class CnwidifWrapper : DllWrapperBase, ICnwidifWrapper, IDisposable
    {
        #region variable

        /// <summary>
        /// Room for a key of up to 255 characters and its terminator, the longest a Wi-Fi
        /// passphrase field holds elsewhere in the setup protocol.
        /// </summary>
        private const int PasswordStrSize = 256;

        private readonly object syncObject = new object();

        /// <summary>
        /// Created on first use, so building the wrapper loads no library.
        /// </summary>
        private IntPtr instance = IntPtr.Zero;

        #endregion

        #region public method

        /// <summary>
        /// Set timeout.
        /// </summary>
        /// <param name="timeoutMillis">timeout in milliseconds.</param>
        /// <param name="type">the operation it bounds.</param>
        /// <returns>error code.</returns>
        public CnwidifError SetTimeout(uint timeoutMillis, CnwidifTimeoutCode type)
        {
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.CNWIDIF_SetTimeout64(this.GetInstance(), timeoutMillis, type);
            }

            return NativeMethods.CNWIDIF_SetTimeout(this.GetInstance(), timeoutMillis, type);
        }

        /// <summary>
        /// Get the PC's network interfaces.
        /// </summary>
        /// <param name="ifInfos">interface info list; empty on failure.</param>
        /// <returns>number of interfaces, or a negative error code.</returns>
        public int GetIfInfo(out List<ICnwidifIfInfo> ifInfos)
        {
            int result = Environment.Is64BitProcess
                ? NativeMethods.CNWIDIF_GetIfInfo64(this.GetInstance(), out IntPtr ifInfoList)
                : NativeMethods.CNWIDIF_GetIfInfo(this.GetInstance(), out ifInfoList);
            ifInfos = ReadRecords<CnwidifMethods.TagIfInfo, ICnwidifIfInfo>(ifInfoList, result, ConvertIfInfo);
            return result;
        }

        /// <summary>
        /// Get the access points the interface sees.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <param name="ssid">SSID; null or empty for every access point.</param>
        /// <param name="apInfos">access point info list; empty on failure.</param>
        /// <returns>number of access points, or a negative error code.</returns>
        public int GetApInfo(uint ifIndex, string ssid, out List<ICnwidifApInfo> apInfos)
        {
            byte[] ssidBytes = GeneralPurposeOperator.ConvertStringToByteUtf8(ssid, CoreConstants.SsidByteMaxSize);
            int result = Environment.Is64BitProcess
                ? NativeMethods.CNWIDIF_GetApInfo64(this.GetInstance(), ifIndex, ssidBytes, out IntPtr apInfoList)
                : NativeMethods.CNWIDIF_GetApInfo(this.GetInstance(), ifIndex, ssidBytes, out apInfoList);
            apInfos = ReadRecords<CnwidifMethods.TagApInfo, ICnwidifApInfo>(apInfoList, result, ConvertApInfo);
            return result;
        }

        /// <summary>
        /// Get the securities the access points with the SSID offer.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <param name="ssidStr">SSID.</param>
        /// <param name="outSecurityList">security list; empty on failure.</param>
        /// <returns>number of securities, or a negative error code.</returns>
        public int GetSecurity(uint ifIndex, string ssidStr, out List<CnwidifSecurityCode> outSecurityList)
        {
            byte[] ssidBytes = GeneralPurposeOperator.ConvertStringToByteUtf8(ssidStr, CoreConstants.SsidByteMaxSize);
            int result = Environment.Is64BitProcess
                ? NativeMethods.CNWIDIF_GetSecurity64(this.GetInstance(), ifIndex, ssidBytes, out IntPtr securityList)
                : NativeMethods.CNWIDIF_GetSecurity(this.GetInstance(), ifIndex, ssidBytes, out securityList);
            outSecurityList = ReadIntegers(securityList, result).Select(code => (CnwidifSecurityCode)code).ToList();
            return result;
        }

        /// <summary>
        /// Get the key of the PC's saved profile of the SSID.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <param name="ssidStr">SSID.</param>
        /// <param name="outPassword">the key.</param>
        /// <returns>error code.</returns>
        public CnwidifError GetPassword(uint ifIndex, string ssidStr, out string outPassword)
        {
            byte[] ssidBytes = GeneralPurposeOperator.ConvertStringToByteUtf8(ssidStr, CoreConstants.SsidByteMaxSize);
            var password = new StringBuilder(PasswordStrSize);
            CnwidifError result = Environment.Is64BitProcess
                ? NativeMethods.CNWIDIF_GetPassword64(this.GetInstance(), ifIndex, ssidBytes, password, PasswordStrSize)
                : NativeMethods.CNWIDIF_GetPassword(this.GetInstance(), ifIndex, ssidBytes, password, PasswordStrSize);
            outPassword = password.ToString();
            return result;
        }

        /// <summary>
        /// Get the WEP key of the PC's saved profile of the SSID, with the index of the key in use.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <param name="ssidStr">SSID.</param>
        /// <param name="outPassword">the key.</param>
        /// <param name="outKeyIndex">key index.</param>
        /// <returns>error code.</returns>
        public CnwidifError GetWepPassword(uint ifIndex, string ssidStr, out string outPassword, out int outKeyIndex)
        {
            byte[] ssidBytes = GeneralPurposeOperator.ConvertStringToByteUtf8(ssidStr, CoreConstants.SsidByteMaxSize);
            var password = new StringBuilder(PasswordStrSize);
            CnwidifError result = Environment.Is64BitProcess
                ? NativeMethods.CNWIDIF_GetWepPassword64(this.GetInstance(), ifIndex, ssidBytes, password, PasswordStrSize, out outKeyIndex)
                : NativeMethods.CNWIDIF_GetWepPassword(this.GetInstance(), ifIndex, ssidBytes, password, PasswordStrSize, out outKeyIndex);
            outPassword = password.ToString();
            return result;
        }

        /// <summary>
        /// Join the interface to the access point.
        /// </summary>
        /// <param name="ifIndex">interface index.</param>
        /// <param name="ssidStr">SSID.</param>
        /// <param name="bssidStr">BSSID; null for any access point with the SSID.</param>
        /// <param name="password">key; null or empty for an open access point.</param>
        /// <param name="isTemporary">leave no profile behind.</param>
        /// <returns>error code.</returns>
        public CnwidifError ConnectAp(uint ifIndex, string ssidStr, string bssidStr, string password, bool isTemporary)
        {
            byte[] ssidBytes = GeneralPurposeOperator.ConvertStringToByteUtf8(ssidStr, CoreConstants.SsidByteMaxSize);
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.CNWIDIF_ConnectAp64(this.GetInstance(), ifIndex, ssidBytes, bssidStr, password, isTemporary);
            }

            return NativeMethods.CNWIDIF_ConnectAp(this.GetInstance(), ifIndex, ssidBytes, bssidStr, password, isTemporary);
        }

        /// <summary>
        /// Disconnect the interface from its access point.
        /// </summary>
        public CnwidifError DisconnectAp(uint ifIndex)
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNWIDIF_DisconnectAp64(this.GetInstance(), ifIndex)
                : NativeMethods.CNWIDIF_DisconnectAp(this.GetInstance(), ifIndex);
        }

        /// <summary>
        /// Obtain a new IPv4 lease from the DHCP server.
        /// </summary>
        public CnwidifError DhcpV4LeaseObtain(uint ifIndex)
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNWIDIF_DhcpV4LeaseObtain64(this.GetInstance(), ifIndex)
                : NativeMethods.CNWIDIF_DhcpV4LeaseObtain(this.GetInstance(), ifIndex);
        }

        /// <summary>
        /// Switch the interface to DHCP.
        /// </summary>
        public CnwidifError EnableDhcpV4(uint ifIndex)
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNWIDIF_EnableDhcpV464(this.GetInstance(), ifIndex)
                : NativeMethods.CNWIDIF_EnableDhcpV4(this.GetInstance(), ifIndex);
        }

        /// <summary>
        /// Save the interface's manual IPv4 address in the instance.
        /// </summary>
        public CnwidifError BackupIpv4ManualAddress(uint ifIndex)
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNWIDIF_BackupIpv4ManualAddress64(this.GetInstance(), ifIndex)
                : NativeMethods.CNWIDIF_BackupIpv4ManualAddress(this.GetInstance(), ifIndex);
        }

        /// <summary>
        /// Put back the manual IPv4 address saved by BackupIpv4ManualAddress.
        /// </summary>
        public CnwidifError RestoreIpv4ManualAddress(uint ifIndex)
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNWIDIF_RestoreIpv4ManualAddress64(this.GetInstance(), ifIndex)
                : NativeMethods.CNWIDIF_RestoreIpv4ManualAddress(this.GetInstance(), ifIndex);
        }

        /// <summary>
        /// Ping the address.
        /// </summary>
        /// <returns>0 when it answers, else a negative error code.</returns>
        public int Ping(string ipAddressStr)
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNWIDIF_Ping64(this.GetInstance(), ipAddressStr)
                : NativeMethods.CNWIDIF_Ping(this.GetInstance(), ipAddressStr);
        }

        /// <summary>
        /// Keep Windows from asking for the location of a newly joined network.
        /// </summary>
        public CnwidifError DisableNetworkLocationWizard()
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNWIDIF_DisableNetworkLocationWizard64(this.GetInstance())
                : NativeMethods.CNWIDIF_DisableNetworkLocationWizard(this.GetInstance());
        }

        /// <summary>
        /// Put back the setting DisableNetworkLocationWizard changed.
        /// </summary>
        public CnwidifError RestoreNetworkLocationWizard()
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNWIDIF_RestoreNetworkLocationWizard64(this.GetInstance())
                : NativeMethods.CNWIDIF_RestoreNetworkLocationWizard(this.GetInstance());
        }

        /// <summary>
        /// Get the signal qualities (0 to 100) of the access points with the SSID.
        /// </summary>
        /// <returns>number of values, or a negative error code.</returns>
        public int GetSignalQuality(uint ifIndex, string ssidStr, out List<int> outSignalQualityList)
        {
            byte[] ssidBytes = GeneralPurposeOperator.ConvertStringToByteUtf8(ssidStr, CoreConstants.SsidByteMaxSize);
            int result = Environment.Is64BitProcess
                ? NativeMethods.CNWIDIF_GetSignalQuality64(this.GetInstance(), ifIndex, ssidBytes, out IntPtr signalQualityList)
                : NativeMethods.CNWIDIF_GetSignalQuality(this.GetInstance(), ifIndex, ssidBytes, out signalQualityList);
            outSignalQualityList = ReadIntegers(signalQualityList, result);
            return result;
        }

        /// <summary>
        /// Releases the native instance and the lists it handed out; the handle is destroyed by
        /// the library of the bitness that created it.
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
                    NativeMethods.CNWIDIF_DestroyInstance64(this.instance);
                }
                else
                {
                    NativeMethods.CNWIDIF_DestroyInstance(this.instance);
                }

                this.instance = IntPtr.Zero;
            }
        }

        #endregion

        #region private method

        /// <summary>
        /// Convert a native interface record, with the address and router arrays it points to.
        /// </summary>
        internal static ICnwidifIfInfo ConvertIfInfo(CnwidifMethods.TagIfInfo ifInfo)
        {
            var info = new CnwidifIfInfo()
            {
                IfIndex = ifInfo.IfIndex,
                MacAddressStr = ifInfo.MacAddressStr,
                IsEnable = ifInfo.IsEnable,
                IsIpv4Enable = ifInfo.IsIpv4Enable,
                IsDhcpv4Enable = ifInfo.IsDhcpv4Enable,
                Ipv4AddressCount = ifInfo.Ipv4AddressCount,
                Ipv4RouterCount = ifInfo.Ipv4RouterCount,
                IsIpv6Enable = ifInfo.IsIpv6Enable,
                Ipv6AddressCount = ifInfo.Ipv6AddressCount,
                Ipv6RouterCount = ifInfo.Ipv6RouterCount,
                IsWlan = ifInfo.IsWlan,
                IsPowerOnWlan = ifInfo.IsPowerOnWlan,
                IsConnectWlan = ifInfo.IsConnectWlan,
                // The SSID arrives as UTF-8 bytes and is decoded so non-ASCII names read correctly.
                ConnectSsidStr = GeneralPurposeOperator.ConvertByteToStringUtf8(ifInfo.ConnectSsid),
                ConnectChannel = ifInfo.ConnectChannel,
                IsBluetooth = ifInfo.IsBluetooth,
            };

            // Each count tells how many records its array holds; the lists are filled in place.
            info.Ipv4AddressList.AddRange(ReadRecords<CnwidifMethods.TagIpv4AddressInfo, ICnwidifIpv4AddressInfo>(
                ifInfo.Ipv4AddressList,
                (int)ifInfo.Ipv4AddressCount,
                a => new CnwidifIpv4AddressInfo() { Ipv4AddressStr = a.Ipv4AddressStr, Ipv4NetMaskAddressStr = a.Ipv4NetMaskAddressStr, IsDhcpv4Enable = a.IsDhcpv4Enable }));
            info.Ipv4RouterList.AddRange(ReadRecords<CnwidifMethods.TagIpv4RouterInfo, ICnwidifIpv4RouterInfo>(
                ifInfo.Ipv4RouterList,
                (int)ifInfo.Ipv4RouterCount,
                r => new CnwidifIpv4RouterInfo() { Ipv4RouterAddressStr = r.Ipv4RouterAddressStr, IsDhcpv4Enable = r.IsDhcpv4Enable }));
            info.Ipv6AddressList.AddRange(ReadRecords<CnwidifMethods.TagIpv6AddressInfo, ICnwidifIpv6AddressInfo>(
                ifInfo.Ipv6AddressList,
                (int)ifInfo.Ipv6AddressCount,
                a => new CnwidifIpv6AddressInfo() { Ipv6AddressStr = a.Ipv6AddressStr, Ipv6PrefixLength = a.Ipv6PrefixLength }));
            info.Ipv6RouterList.AddRange(ReadRecords<CnwidifMethods.TagIpv6RouterInfo, ICnwidifIpv6RouterInfo>(
                ifInfo.Ipv6RouterList,
                (int)ifInfo.Ipv6RouterCount,
                r => new CnwidifIpv6RouterInfo() { Ipv6RouterAddressStr = r.Ipv6RouterAddressStr }));
            return info;
        }

        /// <summary>
        /// Convert a native access point record.
        /// </summary>
        private static ICnwidifApInfo ConvertApInfo(CnwidifMethods.TagApInfo apInfo)
        {
            return new CnwidifApInfo()
            {
                SsidStr = GeneralPurposeOperator.ConvertByteToStringUtf8(apInfo.Ssid),
                BssidStr = apInfo.BssidStr,
                Channel = apInfo.Channel,
                Rssi = apInfo.Rssi,
                Noise = apInfo.Noise,
            };
        }

        /// <summary>
        /// Reads count structures of TStruct laid one after another from list. A negative count
        /// (an error code) or a zero pointer gives an empty list.
        /// </summary>
        private static List<TInfo> ReadRecords<TStruct, TInfo>(IntPtr list, int count, Func<TStruct, TInfo> convert) where TStruct : struct
        {
            var infoList = new List<TInfo>();
            if (list == IntPtr.Zero)
            {
                return infoList;
            }

            int structSize = Marshal.SizeOf(typeof(TStruct));
            // The address walks as a 64-bit integer, so stepping by the struct size is right in
            // both 32- and 64-bit processes.
            long address = list.ToInt64();
            for (int i = 0; i < count; i++)
            {
                infoList.Add(convert(Marshal.PtrToStructure<TStruct>(new IntPtr(address))));
                address += structSize;
            }

            return infoList;
        }

        private static List<int> ReadIntegers(IntPtr list, int count)
        {
            var values = new int[list == IntPtr.Zero || count < 0 ? 0 : count];
            if (values.Length > 0)
            {
                Marshal.Copy(list, values, 0, values.Length);
            }

            return values.ToList();
        }

        private IntPtr GetInstance()
        {
            lock (this.syncObject)
            {
                if (this.instance == IntPtr.Zero)
                {
                    this.instance = Environment.Is64BitProcess ? NativeMethods.CNWIDIF_CreateInstance64() : NativeMethods.CNWIDIF_CreateInstance();
                }

                return this.instance;
            }
        }

        #endregion
    }
}
