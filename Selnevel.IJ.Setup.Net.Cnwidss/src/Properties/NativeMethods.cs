/*
 * Declares platform-invoke bindings to a native library that ships as two builds: a 32-bit one
 * under x86 and a 64-bit one under x64. Each function is declared once per build, under the same
 * managed name, with the 64-bit copies carrying a 64 suffix. A process can only load a library of
 * its own bitness, so a caller has to keep to one set. Most calls take the IntPtr handle from that
 * set's CreateInstance as their first argument, and the handle is released through the same set's
 * DestroyInstance. The enumeration, ping and setup-version calls take no handle, and text crosses
 * as ANSI strings while SSIDs cross as raw bytes.
 */
using System;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using System.Runtime.InteropServices;
using System.Text;

namespace Selnevel.IJ.Setup.Net.Cnwidss.Properties
{
    /// <summary>
    /// Class that holds methods to native libraries.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Both paths are relative, with one folder per architecture. The runtime resolves a
        /// library when a method bound to it is first called, not when the class loads, so a
        /// missing file surfaces as a DllNotFoundException on that first call. Loading the x86
        /// build into a 64-bit process, or the reverse, fails with a BadImageFormatException.
        /// </summary>
        private const string CNWIDSSDLL = @"x86\cnwidss.dll";
        /// <summary>
        /// The 64-bit build differs in file name as well as folder, while every EntryPoint string
        /// below stays the same, so both builds must export identical function names.
        /// </summary>
        private const string CNWIDSSDLL64 = @"x64\cnwidss6.dll";

        /// <summary>
        /// Produces the handle that every instance-taking call below expects. Nothing here checks
        /// for an IntPtr.Zero result, so it comes back to the caller unchanged.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_CreateInstance", CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr CnwidssCreateInstance();

        /// <summary>
        /// Releases a handle from CnwidssCreateInstance, after which that IntPtr must not reach any
        /// other call. A handle from the 64-bit set goes to CnwidssDestroyInstance64 instead.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_DestroyInstance", CallingConvention = CallingConvention.StdCall)]
        internal static extern void CnwidssDestroyInstance(IntPtr instance);

        /// <summary>
        /// No CharSet is given because no strings cross here; the two integers are forwarded
        /// unchanged.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_OptSetting", CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwidssError CnwidssOptSetting(IntPtr instance,
            int settingFlags, uint settingInfo);

        /// <summary>
        /// CharSet.Ansi with BestFitMapping off and ThrowOnUnmappableChar on means a character with
        /// no exact match in the system ANSI code page raises an exception. It is not silently
        /// replaced by a look-alike or '?'. oInfo is caller-owned unmanaged memory whose size and
        /// layout this declaration does not describe.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_GetInfo", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssGetInfo(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            int infoFlags,
            IntPtr oInfo);

        /// <summary>
        /// Same parameter shape as CnwidssGetInfo but bound to a separate export, with the IPv6
        /// form of the address passed in the same ANSI string slot.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_GetInfoByIpv6", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssGetInfoByIpv6(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            int infoFlags,
            IntPtr oInfo);

        /// <summary>
        /// iInfo is a raw pointer, so the marshaler passes the address only and never touches the
        /// data behind it. That buffer must stay allocated and correctly laid out until the call
        /// returns.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_SetInfo", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssSetInfo(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            int currentConnectMode, int infoFlags, IntPtr iInfo);

        /// <summary>
        /// IPv6 counterpart of CnwidssSetInfo, with the same connect-mode, flag and pointer
        /// parameters.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_SetInfoByIpv6", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssSetInfoByIpv6(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            int currentConnectMode, int infoFlags, IntPtr iInfo);

        /// <summary>
        /// count travels as a separate uint beside oInfoList. The caller must size the buffer
        /// behind oInfoList for that many entries, since the declaration cannot check it.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_GetApSearchInfoList", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssGetApSearchInfoList(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            uint count, IntPtr oInfoList);

        /// <summary>
        /// IPv6 counterpart of CnwidssGetApSearchInfoList, with the same count and list buffer
        /// rules.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_GetApSearchInfoListByIpv6", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssGetApSearchInfoListByIpv6(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            uint count, IntPtr oInfoList);

        /// <summary>
        /// paramIndex and paramInfo pass through as an int and a raw pointer, so any structure
        /// behind paramInfo must already sit in unmanaged memory before the call.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_ApSearchExecuteWithParams", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssApSearchExecuteWithParams(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            int paramIndex, IntPtr paramInfo);

        /// <summary>
        /// IPv6 counterpart of CnwidssApSearchExecuteWithParams, with identical parameter handling.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_ApSearchExecuteWithParamsByIpv6", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssApSearchExecuteWithParamsByIpv6(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            int paramIndex, IntPtr paramInfo);

        /// <summary>
        /// ssid is a byte array rather than a string, so its bytes reach native code without ANSI
        /// conversion and the unmappable-character check does not apply; no length accompanies it.
        /// oIpAddress is an LPStr StringBuilder, which the marshaler treats as a writable buffer
        /// sized from its Capacity and copies back into the builder after the call. The caller
        /// therefore sets Capacity large enough for the address it expects back.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_ConnectCLS", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssConnectCLS(IntPtr instance,
            int nicIndex,
            byte[] ssid,
            [MarshalAs(UnmanagedType.LPStr)] string bssid,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder oIpAddress);

        /// <summary>
        /// Takes only the handle and a raw pointer, so the string settings on this attribute have
        /// no parameter to act on.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_DisConnectCLS", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssDisConnectCLS(IntPtr instance, IntPtr info);

        /// <summary>
        /// Pairs the NIC index and byte-array SSID used by CnwidssConnectCLS with an int type and
        /// an infraInfo pointer to caller-owned unmanaged data.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_ExecuteCablelessSetup", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssExecuteCablelessSetup(IntPtr instance,
            int nicIndex,
            byte[] ssid,
            [MarshalAs(UnmanagedType.LPStr)] string bssid,
            int type, IntPtr infraInfo);

        /// <summary>
        /// Returns a plain int rather than CnwidssError and needs no instance handle. ioSize is
        /// passed by reference, so native code can read the caller's value and write a new one
        /// back, which the caller sees in its own variable after the call.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_EnumNicInfo", CallingConvention = CallingConvention.StdCall)]
        internal static extern int CnwidssEnumNicInfo(IntPtr oInfoList, ref uint ioSize);

        /// <summary>
        /// The bool return uses default marshaling as a 4-byte Win32 BOOL, so any nonzero result,
        /// such as 1 or -1, becomes true.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_ScanAps", CallingConvention = CallingConvention.StdCall)]
        internal static extern bool CnwidssScanAps(IntPtr instance, uint timeout, uint pollingWaitTime);

        /// <summary>
        /// Same int-result, by-reference ioSize pattern as CnwidssEnumNicInfo, again without an
        /// instance handle.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_EnumApInfo", CallingConvention = CallingConvention.StdCall)]
        internal static extern int CnwidssEnumApInfo(IntPtr oInfoList, ref uint ioSize);

        /// <summary>
        /// Follows the same int-result and by-reference ioSize pattern as the other two enumeration
        /// calls.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_EnumProfileInfo", CallingConvention = CallingConvention.StdCall)]
        internal static extern int CnwidssEnumProfileInfo(IntPtr oInfoList, ref uint ioSize);

        /// <summary>
        /// Needs no instance handle; the address follows the same ANSI rules as elsewhere, and the
        /// int result is returned untouched.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_Ping", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int CnwidssPing([MarshalAs(UnmanagedType.LPStr)] string ipAddressStr);

        /// <summary>
        /// The In attribute on ipAddressStr matches the default direction for string parameters, so
        /// all four strings here marshal the same way.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_SaveConnectInfo", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssSaveConnectInfo(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr), In] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string serialNumberStr,
            [MarshalAs(UnmanagedType.LPStr)] string modelName);

        /// <summary>
        /// IPv6 counterpart of CnwidssSaveConnectInfo, taking the same four ANSI strings after the
        /// handle.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_SaveConnectInfoByIpv6", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssSaveConnectInfoByIpv6(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string serialNumberStr,
            [MarshalAs(UnmanagedType.LPStr)] string modelName);

        /// <summary>
        /// Takes only a model name, with no instance handle, and returns an int.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_GetSetupVersion", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int CnwidssGetSetupVersion([MarshalAs(UnmanagedType.LPStr)] string model);

        /// <summary>
        /// Passes the handle plus one ANSI string, under the same unmappable-character rule as the
        /// other string calls.
        /// </summary>
        [DllImport(CNWIDSSDLL, EntryPoint = "CNWIDSS_SetCommunityName", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssSetCommunityName(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string communityName);

        /// <summary>
        /// Each declaration from here on repeats one above, bound to CNWIDSSDLL64 with the same
        /// EntryPoint and parameter list, so a signature change has to be made in both places. On
        /// x64 the StdCall setting is ignored, since that platform has a single calling convention.
        /// </summary>
        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_CreateInstance", CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr CnwidssCreateInstance64();

        /// <summary>
        /// Accepts only a handle from CnwidssCreateInstance64, never one from the 32-bit
        /// CnwidssCreateInstance.
        /// </summary>
        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_DestroyInstance", CallingConvention = CallingConvention.StdCall)]
        internal static extern void CnwidssDestroyInstance64(IntPtr instance);

        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_OptSetting", CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwidssError CnwidssOptSetting64(IntPtr instance,
            int settingFlags, uint settingInfo);

        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_GetInfo", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssGetInfo64(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            int infoFlags,
            IntPtr oInfo);

        /// <summary>
        /// IntPtr is 8 bytes in a 64-bit process, so pointer parameters such as oInfo carry full
        /// 64-bit addresses with no change to the declaration.
        /// </summary>
        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_GetInfoByIpv6", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssGetInfoByIpv6_64(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            int infoFlags,
            IntPtr oInfo);

        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_SetInfo", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssSetInfo64(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            int currentConnectMode, int infoFlags, IntPtr iInfo);

        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_SetInfoByIpv6", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssSetInfoByIpv6_64(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            int currentConnectMode, int infoFlags, IntPtr iInfo);

        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_GetApSearchInfoList", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssGetApSearchInfoList64(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            uint count, IntPtr oInfoList);

        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_GetApSearchInfoListByIpv6", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssGetApSearchInfoListByIpv6_64(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            uint count, IntPtr oInfoList);

        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_ApSearchExecuteWithParams", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssApSearchExecuteWithParams64(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            int paramIndex, IntPtr paramInfo);

        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_ApSearchExecuteWithParamsByIpv6", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssApSearchExecuteWithParamsByIpv6_64(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            int paramIndex, IntPtr paramInfo);

        /// <summary>
        /// As in the 32-bit CnwidssConnectCLS, the StringBuilder's Capacity bounds how much of the
        /// returned address fits.
        /// </summary>
        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_ConnectCLS", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssConnectCLS64(IntPtr instance,
            int nicIndex,
            byte[] ssid,
            [MarshalAs(UnmanagedType.LPStr)] string bssid,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder oIpAddress);

        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_DisConnectCLS", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssDisConnectCLS64(IntPtr instance, IntPtr info);

        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_ExecuteCablelessSetup", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssExecuteCablelessSetup64(IntPtr instance,
            int nicIndex,
            byte[] ssid,
            [MarshalAs(UnmanagedType.LPStr)] string bssid,
            int type, IntPtr infraInfo);

        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_EnumNicInfo", CallingConvention = CallingConvention.StdCall)]
        internal static extern int CnwidssEnumNicInfo64(IntPtr oInfoList, ref uint ioSize);

        /// <summary>
        /// Same 4-byte BOOL handling as CnwidssScanAps: any nonzero native result becomes true.
        /// </summary>
        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_ScanAps", CallingConvention = CallingConvention.StdCall)]
        internal static extern bool CnwidssScanAps64(IntPtr instance, uint timeout, uint pollingWaitTime);

        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_EnumApInfo", CallingConvention = CallingConvention.StdCall)]
        internal static extern int CnwidssEnumApInfo64(IntPtr oInfoList, ref uint ioSize);

        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_EnumProfileInfo", CallingConvention = CallingConvention.StdCall)]
        internal static extern int CnwidssEnumProfileInfo64(IntPtr oInfoList, ref uint ioSize);

        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_Ping", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int CnwidssPing64([MarshalAs(UnmanagedType.LPStr)] string ipAddressStr);

        /// <summary>
        /// As in the 32-bit version, the explicit In on ipAddressStr leaves marshaling unchanged.
        /// </summary>
        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_SaveConnectInfo", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssSaveConnectInfo64(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr), In] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string serialNumberStr,
            [MarshalAs(UnmanagedType.LPStr)] string modelName);

        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_SaveConnectInfoByIpv6", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssSaveConnectInfoByIpv6_64(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string ipAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string macAddressStr,
            [MarshalAs(UnmanagedType.LPStr)] string serialNumberStr,
            [MarshalAs(UnmanagedType.LPStr)] string modelName);

        /// <summary>
        /// Mirrors CnwidssGetSetupVersion: no handle, one ANSI model string, int result.
        /// </summary>
        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_GetSetupVersion", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int CnwidssGetSetupVersion64([MarshalAs(UnmanagedType.LPStr)] string model);

        /// <summary>
        /// Mirrors CnwidssSetCommunityName and takes a handle from the 64-bit CreateInstance.
        /// </summary>
        [DllImport(CNWIDSSDLL64, EntryPoint = "CNWIDSS_SetCommunityName", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern CnwidssError CnwidssSetCommunityName64(IntPtr instance,
            [MarshalAs(UnmanagedType.LPStr)] string communityName);
    }
}
