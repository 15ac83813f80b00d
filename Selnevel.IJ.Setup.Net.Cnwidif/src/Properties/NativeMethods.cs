namespace Selnevel.IJ.Setup.Net.Cnwidif.Properties
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// Each export is declared twice: once from the x86 DLL and once from the x64 DLL. The wrapper
    /// picks the pair at run time, so neither DLL is loaded until a call through it is made.
    /// </summary>
    /// <remarks>
    /// Conventions of the library: 8-bit strings (ANSI, UTF-8 under Mono); an SSID travels as 33
    /// raw bytes (UTF-8, NUL-padded; all zero means "any SSID"); a BSSID or MAC address is 12 hex
    /// digits without separators. A call that hands out a list returns its number of entries, or a
    /// negative CnwidifError; the list stays owned by the instance until the next call of the same
    /// export on it or until the instance is destroyed, and the caller only reads it.
    /// </remarks>
    internal static class NativeMethods
    {
        /// <summary>
        /// Relative paths, so each DLL is found under an x86 or x64 subfolder of the DLL search
        /// path; the two file names differ.
        /// </summary>
        private const string CNWIDIFDLL = "x86\\cnwidif.dll";
        private const string CNWIDIFDLL64 = "x64\\cnwidif6.dll";

        #region x86
        /// <summary>
        /// Create instance. The instance keeps the timeouts set on it and what Backup/Disable
        /// calls saved, so the matching Restore calls must use the same instance.
        /// </summary>
        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_CreateInstance", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CNWIDIF_CreateInstance();

        /// <summary>
        /// Destroy instance, with every list it handed out.
        /// </summary>
        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_DestroyInstance", CallingConvention = CallingConvention.StdCall)]
        public static extern void CNWIDIF_DestroyInstance(IntPtr instance);

        /// <summary>
        /// Timeout in milliseconds of the operation type names.
        /// </summary>
        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_SetTimeout", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_SetTimeout(IntPtr instance, uint timeoutMillis, CnwidifTimeoutCode type);

        /// <summary>
        /// The PC's network interfaces: ifInfoList receives an array of CnwidifMethods.TagIfInfo.
        /// </summary>
        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_GetIfInfo", CallingConvention = CallingConvention.StdCall)]
        public static extern int CNWIDIF_GetIfInfo(IntPtr instance, out IntPtr ifInfoList);

        /// <summary>
        /// The access points the interface sees (after a scan bounded by the SCANAP timeout), only
        /// those with the SSID unless it is all zero: apInfoList receives an array of
        /// CnwidifMethods.TagApInfo.
        /// </summary>
        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_GetApInfo", CallingConvention = CallingConvention.StdCall)]
        public static extern int CNWIDIF_GetApInfo(IntPtr instance, uint ifIndex, byte[] ssid, out IntPtr apInfoList);

        /// <summary>
        /// The securities the access points with the SSID offer: securityList receives an array of
        /// 32-bit CnwidifSecurityCode values.
        /// </summary>
        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_GetSecurity", CallingConvention = CallingConvention.StdCall)]
        public static extern int CNWIDIF_GetSecurity(IntPtr instance, uint ifIndex, byte[] ssid, out IntPtr securityList);

        /// <summary>
        /// The key of the PC's saved profile of the SSID, written NUL-terminated into password,
        /// which holds passwordSize bytes.
        /// </summary>
        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_GetPassword", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern CnwidifError CNWIDIF_GetPassword(IntPtr instance, uint ifIndex, byte[] ssid, [MarshalAs(UnmanagedType.LPStr)] StringBuilder password, uint passwordSize);

        /// <summary>
        /// As CNWIDIF_GetPassword, for a WEP profile, with the index of the key in use.
        /// </summary>
        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_GetWepPassword", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern CnwidifError CNWIDIF_GetWepPassword(IntPtr instance, uint ifIndex, byte[] ssid, [MarshalAs(UnmanagedType.LPStr)] StringBuilder password, uint passwordSize, out int keyIndex);

        /// <summary>
        /// Joins the interface to the access point (bssid may be NULL: any with the SSID) with the
        /// password (NULL or empty for an open one). A temporary connection leaves no profile.
        /// </summary>
        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_ConnectAp", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern CnwidifError CNWIDIF_ConnectAp(IntPtr instance, uint ifIndex, byte[] ssid, [MarshalAs(UnmanagedType.LPStr)] string bssid, [MarshalAs(UnmanagedType.LPStr)] string password, [MarshalAs(UnmanagedType.Bool)] bool isTemporary);

        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_DisconnectAp", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_DisconnectAp(IntPtr instance, uint ifIndex);

        /// <summary>
        /// Asks the DHCP server for a new IPv4 lease and waits for it (DHCP timeout).
        /// </summary>
        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_DhcpV4LeaseObtain", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_DhcpV4LeaseObtain(IntPtr instance, uint ifIndex);

        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_EnableDhcpV4", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_EnableDhcpV4(IntPtr instance, uint ifIndex);

        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_BackupIpv4ManualAddress", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_BackupIpv4ManualAddress(IntPtr instance, uint ifIndex);

        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_RestoreIpv4ManualAddress", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_RestoreIpv4ManualAddress(IntPtr instance, uint ifIndex);

        /// <summary>
        /// 0 when the address answers within the PING timeout, else a negative CnwidifError.
        /// </summary>
        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_Ping", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int CNWIDIF_Ping(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string ipAddress);

        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_DisableNetworkLocationWizard", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_DisableNetworkLocationWizard(IntPtr instance);

        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_RestoreNetworkLocationWizard", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_RestoreNetworkLocationWizard(IntPtr instance);

        /// <summary>
        /// The signal qualities (0 to 100) of the access points with the SSID: signalQualityList
        /// receives an array of 32-bit values.
        /// </summary>
        [DllImport(CNWIDIFDLL, EntryPoint = "CNWIDIF_GetSignalQuality", CallingConvention = CallingConvention.StdCall)]
        public static extern int CNWIDIF_GetSignalQuality(IntPtr instance, uint ifIndex, byte[] ssid, out IntPtr signalQualityList);
        #endregion

        #region x64
        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_CreateInstance", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CNWIDIF_CreateInstance64();

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_DestroyInstance", CallingConvention = CallingConvention.StdCall)]
        public static extern void CNWIDIF_DestroyInstance64(IntPtr instance);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_SetTimeout", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_SetTimeout64(IntPtr instance, uint timeoutMillis, CnwidifTimeoutCode type);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_GetIfInfo", CallingConvention = CallingConvention.StdCall)]
        public static extern int CNWIDIF_GetIfInfo64(IntPtr instance, out IntPtr ifInfoList);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_GetApInfo", CallingConvention = CallingConvention.StdCall)]
        public static extern int CNWIDIF_GetApInfo64(IntPtr instance, uint ifIndex, byte[] ssid, out IntPtr apInfoList);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_GetSecurity", CallingConvention = CallingConvention.StdCall)]
        public static extern int CNWIDIF_GetSecurity64(IntPtr instance, uint ifIndex, byte[] ssid, out IntPtr securityList);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_GetPassword", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern CnwidifError CNWIDIF_GetPassword64(IntPtr instance, uint ifIndex, byte[] ssid, [MarshalAs(UnmanagedType.LPStr)] StringBuilder password, uint passwordSize);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_GetWepPassword", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern CnwidifError CNWIDIF_GetWepPassword64(IntPtr instance, uint ifIndex, byte[] ssid, [MarshalAs(UnmanagedType.LPStr)] StringBuilder password, uint passwordSize, out int keyIndex);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_ConnectAp", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern CnwidifError CNWIDIF_ConnectAp64(IntPtr instance, uint ifIndex, byte[] ssid, [MarshalAs(UnmanagedType.LPStr)] string bssid, [MarshalAs(UnmanagedType.LPStr)] string password, [MarshalAs(UnmanagedType.Bool)] bool isTemporary);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_DisconnectAp", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_DisconnectAp64(IntPtr instance, uint ifIndex);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_DhcpV4LeaseObtain", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_DhcpV4LeaseObtain64(IntPtr instance, uint ifIndex);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_EnableDhcpV4", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_EnableDhcpV464(IntPtr instance, uint ifIndex);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_BackupIpv4ManualAddress", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_BackupIpv4ManualAddress64(IntPtr instance, uint ifIndex);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_RestoreIpv4ManualAddress", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_RestoreIpv4ManualAddress64(IntPtr instance, uint ifIndex);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_Ping", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int CNWIDIF_Ping64(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string ipAddress);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_DisableNetworkLocationWizard", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_DisableNetworkLocationWizard64(IntPtr instance);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_RestoreNetworkLocationWizard", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidifError CNWIDIF_RestoreNetworkLocationWizard64(IntPtr instance);

        [DllImport(CNWIDIFDLL64, EntryPoint = "CNWIDIF_GetSignalQuality", CallingConvention = CallingConvention.StdCall)]
        public static extern int CNWIDIF_GetSignalQuality64(IntPtr instance, uint ifIndex, byte[] ssid, out IntPtr signalQualityList);
        #endregion
    }
}
