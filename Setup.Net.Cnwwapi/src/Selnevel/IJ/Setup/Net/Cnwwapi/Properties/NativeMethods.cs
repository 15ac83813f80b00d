/*
 * Declares platform-invoke bindings to two native libraries and adds no managed logic of its own.
 * The unsuffixed methods bind exports in the library at CNWWAPIDLL, and each method ending in 64
 * binds the export of the same name in CNWWAPIDLL64 with the same parameters, giving two parallel
 * sets of 34. Nothing here chooses between the sets, so the caller must call the set whose library
 * the running process can load. Managed strings, StringBuilder buffers, raw IntPtr buffers and
 * structs go out as arguments. Results come back through the return value (bool, CnwwapiError or a
 * raw uint) and through out and ref parameters.
 */
using System;
using System.Runtime.InteropServices;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Net.Cnwwapi.Properties
{
    /// <summary>
    /// Being internal and static, with no fields beyond two constants, the class keeps no state of
    /// its own; any state shared between calls lives inside the native libraries.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// This is a relative path, so the native loader's search rules resolve it. The library is
        /// loaded on the first call to a method bound to it, so a missing file, or one the process
        /// cannot load, surfaces at that call as DllNotFoundException or BadImageFormatException
        /// rather than when the class is first used.
        /// </summary>
        private const string CNWWAPIDLL = @"x86\cnwwapi.dll";
        /// <summary>
        /// Loaded only when a method suffixed 64 is first called, so a process that only ever calls
        /// the unsuffixed set never needs this file present, and the reverse holds for CNWWAPIDLL.
        /// </summary>
        private const string CNWWAPIDLL64 = @"x64\cnwwapi6.dll";

        /// <summary>
        /// StdCall must match how the export was built, or the stack is left unbalanced after the
        /// call. cmdLine and currentDir are marshaled as null-terminated UTF-16 strings. exitCode
        /// is passed as a pointer and read back after the call, and because it is out the caller
        /// need not set it first.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_CreateProcess")]
        internal static extern CnwwapiError CNWWAPI_CreateProcess([MarshalAs(UnmanagedType.LPWStr)] string cmdLine, [MarshalAs(UnmanagedType.LPWStr)] string currentDir, out uint exitCode, uint waitProcessTimeout);

        /// <summary>
        /// Same signature and marshaling as CNWWAPI_CreateProcess; only the export differs, so both
        /// can be called in the same way.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_CreateProcessUserAuthority")]
        internal static extern CnwwapiError CNWWAPI_CreateProcessUserAuthority([MarshalAs(UnmanagedType.LPWStr)] string cmdLine, [MarshalAs(UnmanagedType.LPWStr)] string currentDir, out uint exitCode, uint waitProcessTimeout);

        /// <summary>
        /// Returns a raw uint rather than CnwwapiError, so callers compare the value to numeric
        /// codes themselves. The CnwwapiHkeyFlag value crosses the boundary as its underlying
        /// integer, so its member values must match what the export expects.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_CreateRegKey")]
        internal static extern uint CNWWAPI_CreateRegKey(CnwwapiHkeyFlag cnwwapiKey, [MarshalAs(UnmanagedType.LPWStr)] string subKey);

        /// <summary>
        /// Unlike CNWWAPI_CreateRegKey this takes no CnwwapiHkeyFlag, so the caller cannot choose
        /// the hive; only the subkey string is passed.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_CreateHKCURegKeyWithImpAuth")]
        internal static extern uint CNWWAPI_CreateHKCURegKeyWithImpAuth([MarshalAs(UnmanagedType.LPWStr)] string subKey);

        /// <summary>
        /// The U1 return reads a single byte, matching a C++ bool. The default bool marshaling
        /// would read a four-byte BOOL and could treat stray upper bytes as true. Every U1 return
        /// in this class relies on the same one-byte contract.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_IsExistsRegKey")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_IsExistsRegKey(CnwwapiHkeyFlag cnwwapiKey, [MarshalAs(UnmanagedType.LPWStr)] string subKey);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_IsExistsHKCURegKeyWithImpAuth")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_IsExistsHKCURegKeyWithImpAuth([MarshalAs(UnmanagedType.LPWStr)] string subKey);

        /// <summary>
        /// setData is a raw pointer, so the caller allocates the unmanaged bytes, fills them,
        /// passes their length in setDataSize and frees them after the call returns. For example, a
        /// single uint value takes 4 bytes, so setDataSize is 4.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SHSetValue")]
        internal static extern uint CNWWAPI_SHSetValue(CnwwapiHkeyFlag cnwwapiKey,
            [MarshalAs(UnmanagedType.LPWStr)] string subKey, [MarshalAs(UnmanagedType.LPWStr)] string value,
            uint type, IntPtr setData, uint setDataSize);

        /// <summary>
        /// Same data-pointer rules as CNWWAPI_SHSetValue, but without the hive flag, so the first
        /// argument is the subkey.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SHSetHKCUValueWithImpAuth")]
        internal static extern uint CNWWAPI_SHSetHKCUValueWithImpAuth(
            [MarshalAs(UnmanagedType.LPWStr)] string subKey, [MarshalAs(UnmanagedType.LPWStr)] string value,
            uint type, IntPtr setData, uint setDataSize);

        /// <summary>
        /// type, getData and setDataSize are all passed by reference, so the native side reads the
        /// caller's values and can overwrite them. getData is the pointer itself passed by
        /// reference, not a buffer, so after the call it may hold a different address. Who frees
        /// that memory is decided by the export, not by this declaration.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SHGetValue")]
        internal static extern uint CNWWAPI_SHGetValue(CnwwapiHkeyFlag cnwwapiKey,
            [MarshalAs(UnmanagedType.LPWStr)] string subKey, [MarshalAs(UnmanagedType.LPWStr)] string value,
            ref uint type, ref IntPtr getData, ref uint setDataSize);

        /// <summary>
        /// Same by-reference triple as CNWWAPI_SHGetValue, without the hive flag.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SHGetHKCUValueWithImpAuth")]
        internal static extern uint CNWWAPI_SHGetHKCUValueWithImpAuth(
            [MarshalAs(UnmanagedType.LPWStr)] string subKey, [MarshalAs(UnmanagedType.LPWStr)] string value,
            ref uint type, ref IntPtr getData, ref uint setDataSize);

        /// <summary>
        /// Like the other registry bindings it returns a raw uint code, not CnwwapiError, so
        /// success must be judged by comparing the number.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SHDeleteKey")]
        internal static extern uint CNWWAPI_SHDeleteKey(CnwwapiHkeyFlag cnwwapiKey, [MarshalAs(UnmanagedType.LPWStr)] string subKey);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SHDeleteValue")]
        internal static extern uint CNWWAPI_SHDeleteValue(CnwwapiHkeyFlag cnwwapiKey,
            [MarshalAs(UnmanagedType.LPWStr)] string subKey, [MarshalAs(UnmanagedType.LPWStr)] string value);

        /// <summary>
        /// ref makes the struct in/out. Its fields are marshaled to native memory before the call
        /// and copied back after it, which is how the read result reaches the caller's variable.
        /// TagProxyInfo's managed layout must match the native struct field for field, or the
        /// copied-back values are misread.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_ReadProxy")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_ReadProxy(ref CnwwapiMethod.TagProxyInfo proxyInfo);

        /// <summary>
        /// Passed by value, so the native side gets a copy and any change it makes is not seen by
        /// the caller, unlike CNWWAPI_ReadProxy, which takes the same struct by ref.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_WriteProxy")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_WriteProxy(CnwwapiMethod.TagProxyInfo proxyInfo);

        /// <summary>
        /// Takes TagInputProxyInfo by ref, so, as with CNWWAPI_ReadProxy, fields go in before the
        /// call and come back after it.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_ShowUIInputProxy")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_ShowUIInputProxy(ref CnwwapiMethod.TagInputProxyInfo proxyInfo);

        /// <summary>
        /// Only a UTF-16 name crosses the boundary; the outcome is the one-byte bool.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_DeleteProxy")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_DeleteProxy([MarshalAs(UnmanagedType.LPWStr)] string targetName);

        /// <summary>
        /// The EntryPoint string must match the exported name character for character. The managed
        /// method name is free to differ because EntryPoint, not the method name, selects the
        /// export. CnwwapiFirewallProfile is passed as its underlying integer.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_AddFireawllSetting")]
        internal static extern CnwwapiError CNWWAPI_AddFireawllSetting([MarshalAs(UnmanagedType.LPWStr)] string lpPath,
            [MarshalAs(UnmanagedType.LPWStr)] string lpName, CnwwapiFirewallProfile fwProfile,
            [MarshalAs(UnmanagedType.LPWStr)] string lpDescription);

        /// <summary>
        /// Returns CnwwapiError like CNWWAPI_AddFireawllSetting, but takes no profile or
        /// description, only the path and name.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_RemoveFirewallSetting")]
        internal static extern CnwwapiError CNWWAPI_RemoveFirewallSetting([MarshalAs(UnmanagedType.LPWStr)] string lpPath,
            [MarshalAs(UnmanagedType.LPWStr)] string lpName);

        /// <summary>
        /// A StringBuilder marshaled as LPWStr hands the native side a buffer of its current
        /// capacity and copies the written characters back after the call. size is in/out, so the
        /// caller sets the capacity, reports the room through size, and reads size again after the
        /// call, since the native side may change it.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_GetDefaultPrinter")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_GetDefaultPrinter([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder getPrinterName, ref uint size);

        /// <summary>
        /// Same buffer and size contract as CNWWAPI_GetDefaultPrinter.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_GetDefaultPrinterWithImpAuth")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_GetDefaultPrinterWithImpAuth([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder getPrinterName, ref uint size);

        /// <summary>
        /// The printer name is an input-only UTF-16 string; only the one-byte bool comes back.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SetDefaultPrinter")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_SetDefaultPrinter([MarshalAs(UnmanagedType.LPWStr)] string setPrinterName);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SetDefaultPrinterWithImpAuth")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_SetDefaultPrinterWithImpAuth([MarshalAs(UnmanagedType.LPWStr)] string setPrinterName);

        /// <summary>
        /// Input-only printer name; success comes back as the one-byte bool.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_TestPrint")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_TestPrint([MarshalAs(UnmanagedType.LPWStr)] string printerName);

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_TestPrintForUserAuthority")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_TestPrintForUserAuthority([MarshalAs(UnmanagedType.LPWStr)] string printerName);

        /// <summary>
        /// Takes no arguments; only the one-byte result crosses the boundary.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_CheckOSDefPrinterFuncStatus")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_CheckOSDefPrinterFuncStatus();

        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_CheckOSDefPrinterFuncStatusWithImpAuth")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_CheckOSDefPrinterFuncStatusWithImpAuth();

        /// <summary>
        /// No length travels with retString, so the StringBuilder's capacity, set by the caller
        /// before the call, is all the room the native side gets. iniPath, section and key are
        /// input-only strings.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_GetStringFromINI")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_GetStringFromINI([MarshalAs(UnmanagedType.LPWStr)] string iniPath, [MarshalAs(UnmanagedType.LPWStr)] string section, [MarshalAs(UnmanagedType.LPWStr)] string key, [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder retString);

        /// <summary>
        /// The list is a raw pointer to memory the caller owns, allocates and frees. count travels
        /// both ways as an int, unlike the uint sizes used elsewhere in this class.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_GetAdaptersInfo")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_GetAdaptersInfo(IntPtr oAdaptersInfoList, ref int count);

        /// <summary>
        /// As with CNWWAPI_GetStringFromINI, the only bound on the output is the capacity the
        /// caller gives retString.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_GetDefaultBrowserPath")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_GetDefaultBrowserPath([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder retString);

        /// <summary>
        /// The two flags use UnmanagedType.Bool, a four-byte Win32 BOOL, while the return is a
        /// one-byte U1. These are separate contracts with the export, and each width must stay as
        /// the native signature declares it.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_CreateLink")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_CreateLink([MarshalAs(UnmanagedType.LPWStr)] string destPath, [MarshalAs(UnmanagedType.LPWStr)] string linkURL, [MarshalAs(UnmanagedType.Bool)] bool isNeedUpdate, [MarshalAs(UnmanagedType.Bool)] bool isCreateDesktop);

        /// <summary>
        /// The result comes back as text in retString, not as a numeric structure, so the caller
        /// parses it; capacity again bounds what can be written.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_GetSystemTimeAsFileTime")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_GetSystemTimeAsFileTime(
        [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder retString);

        /// <summary>
        /// portName is a raw caller-owned buffer whose byte size goes in cbBuf. pcbNeeded and
        /// pcReturned are both in/out and are read after the call to learn how the buffer was used.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_EnumPorts")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_EnumPorts(IntPtr portName, uint cbBuf, ref uint pcbNeeded, ref uint pcReturned);

        /// <summary>
        /// No-argument query; the one-byte bool is the whole result.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_IsInternetEnable")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_IsInternetEnable();

        /// <summary>
        /// No-argument query returning a one-byte bool, like CNWWAPI_IsInternetEnable.
        /// </summary>
        [DllImport(CNWWAPIDLL, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_IsDeniedLocationService")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_IsDeniedLocationService();

        /// <summary>
        /// From here on, each method binds the same export in CNWWAPIDLL64 with the same parameter
        /// types, so the marshaling notes on its unsuffixed twin apply unchanged.
        /// </summary>
        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_CreateProcess")]
        internal static extern CnwwapiError CNWWAPI_CreateProcess64([MarshalAs(UnmanagedType.LPWStr)] string cmdLine, [MarshalAs(UnmanagedType.LPWStr)] string currentDir, out uint exitCode, uint waitProcessTimeout);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_CreateProcessUserAuthority")]
        internal static extern CnwwapiError CNWWAPI_CreateProcessUserAuthority64([MarshalAs(UnmanagedType.LPWStr)] string cmdLine, [MarshalAs(UnmanagedType.LPWStr)] string currentDir, out uint exitCode, uint waitProcessTimeout);

        /// <summary>
        /// Same raw uint return and hive-flag marshaling as CNWWAPI_CreateRegKey.
        /// </summary>
        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_CreateRegKey")]
        internal static extern uint CNWWAPI_CreateRegKey64(CnwwapiHkeyFlag cnwwapiKey, [MarshalAs(UnmanagedType.LPWStr)] string subKey);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_CreateHKCURegKeyWithImpAuth")]
        internal static extern uint CNWWAPI_CreateHKCURegKeyWithImpAuth64([MarshalAs(UnmanagedType.LPWStr)] string subKey);

        /// <summary>
        /// Keeps the one-byte U1 return; dropping it would misread the result just as in the
        /// unsuffixed set.
        /// </summary>
        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_IsExistsRegKey")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_IsExistsRegKey64(CnwwapiHkeyFlag cnwwapiKey, [MarshalAs(UnmanagedType.LPWStr)] string subKey);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_IsExistsHKCURegKeyWithImpAuth")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_IsExistsHKCURegKeyWithImpAuth64([MarshalAs(UnmanagedType.LPWStr)] string subKey);

        /// <summary>
        /// The caller still allocates, fills and frees setData. Because IntPtr is eight bytes in a
        /// 64-bit process, the pointer itself widens, while setDataSize stays a uint.
        /// </summary>
        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SHSetValue")]
        internal static extern uint CNWWAPI_SHSetValue64(CnwwapiHkeyFlag cnwwapiKey,
            [MarshalAs(UnmanagedType.LPWStr)] string subKey, [MarshalAs(UnmanagedType.LPWStr)] string value,
            uint type, IntPtr setData, uint setDataSize);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SHSetHKCUValueWithImpAuth")]
        internal static extern uint CNWWAPI_SHSetHKCUValueWithImpAuth64(
            [MarshalAs(UnmanagedType.LPWStr)] string subKey, [MarshalAs(UnmanagedType.LPWStr)] string value,
            uint type, IntPtr setData, uint setDataSize);

        /// <summary>
        /// The data parameter is named setData here rather than getData. Marshaling depends only on
        /// position and type, so this behaves like CNWWAPI_SHGetValue.
        /// </summary>
        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SHGetValue")]
        internal static extern uint CNWWAPI_SHGetValue64(CnwwapiHkeyFlag cnwwapiKey,
            [MarshalAs(UnmanagedType.LPWStr)] string subKey, [MarshalAs(UnmanagedType.LPWStr)] string value,
            ref uint type, ref IntPtr setData, ref uint setDataSize);

        /// <summary>
        /// Same by-reference triple as CNWWAPI_SHGetHKCUValueWithImpAuth, again with setData naming
        /// the pointer.
        /// </summary>
        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SHGetHKCUValueWithImpAuth")]
        internal static extern uint CNWWAPI_SHGetHKCUValueWithImpAuth64(
            [MarshalAs(UnmanagedType.LPWStr)] string subKey, [MarshalAs(UnmanagedType.LPWStr)] string value,
            ref uint type, ref IntPtr setData, ref uint setDataSize);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SHDeleteKey")]
        internal static extern uint CNWWAPI_SHDeleteKey64(CnwwapiHkeyFlag cnwwapiKey, [MarshalAs(UnmanagedType.LPWStr)] string subKey);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SHDeleteValue")]
        internal static extern uint CNWWAPI_SHDeleteValue64(CnwwapiHkeyFlag cnwwapiKey,
            [MarshalAs(UnmanagedType.LPWStr)] string subKey, [MarshalAs(UnmanagedType.LPWStr)] string value);

        /// <summary>
        /// Same in/out struct copy as CNWWAPI_ReadProxy, so TagProxyInfo's layout must also match
        /// the 64-bit native struct.
        /// </summary>
        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_ReadProxy")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_ReadProxy64(ref CnwwapiMethod.TagProxyInfo proxyInfo);

        /// <summary>
        /// By value, matching CNWWAPI_WriteProxy: native changes to the copy are not seen.
        /// </summary>
        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_WriteProxy")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_WriteProxy64(CnwwapiMethod.TagProxyInfo proxyInfo);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_ShowUIInputProxy")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_ShowUIInputProxy64(ref CnwwapiMethod.TagInputProxyInfo proxyInfo);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_DeleteProxy")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_DeleteProxy64([MarshalAs(UnmanagedType.LPWStr)] string targetName);

        /// <summary>
        /// The EntryPoint string is identical to the 32-bit binding and must match this library's
        /// export exactly.
        /// </summary>
        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_AddFireawllSetting")]
        internal static extern CnwwapiError CNWWAPI_AddFireawllSetting64([MarshalAs(UnmanagedType.LPWStr)] string lpPath,
            [MarshalAs(UnmanagedType.LPWStr)] string lpName, CnwwapiFirewallProfile fwProfile,
            [MarshalAs(UnmanagedType.LPWStr)] string lpDescription);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_RemoveFirewallSetting")]
        internal static extern CnwwapiError CNWWAPI_RemoveFirewallSetting64([MarshalAs(UnmanagedType.LPWStr)] string lpPath,
            [MarshalAs(UnmanagedType.LPWStr)] string lpName);

        /// <summary>
        /// Same buffer-capacity and in/out size contract as CNWWAPI_GetDefaultPrinter.
        /// </summary>
        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_GetDefaultPrinter")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_GetDefaultPrinter64([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder getPrinterName, ref uint size);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_GetDefaultPrinterWithImpAuth")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_GetDefaultPrinterWithImpAuth64([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder getPrinterName, ref uint size);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SetDefaultPrinter")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_SetDefaultPrinter64([MarshalAs(UnmanagedType.LPWStr)] string setPrinterName);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_SetDefaultPrinterWithImpAuth")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_SetDefaultPrinterWithImpAuth64([MarshalAs(UnmanagedType.LPWStr)] string setPrinterName);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_TestPrint")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_TestPrint64([MarshalAs(UnmanagedType.LPWStr)] string printerName);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_TestPrintForUserAuthority")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_TestPrintForUserAuthority64([MarshalAs(UnmanagedType.LPWStr)] string printerName);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_CheckOSDefPrinterFuncStatus")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_CheckOSDefPrinterFuncStatus64();

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_CheckOSDefPrinterFuncStatusWithImpAuth")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_CheckOSDefPrinterFuncStatusWithImpAuth64();

        /// <summary>
        /// The caller still sets the StringBuilder capacity, since no length is passed.
        /// </summary>
        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_GetStringFromINI")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_GetStringFromINI64([MarshalAs(UnmanagedType.LPWStr)] string iniPath, [MarshalAs(UnmanagedType.LPWStr)] string section, [MarshalAs(UnmanagedType.LPWStr)] string key, [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder retString);

        /// <summary>
        /// count remains an int in/out, while the caller-owned pointer widens to eight bytes in
        /// this process.
        /// </summary>
        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_GetAdaptersInfo")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_GetAdaptersInfo64(IntPtr oAdaptersInfoList, ref int count);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_GetDefaultBrowserPath")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_GetDefaultBrowserPath64([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder retString);

        /// <summary>
        /// Keeps the four-byte Bool parameters and one-byte U1 return, as in CNWWAPI_CreateLink.
        /// </summary>
        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_CreateLink")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_CreateLink64([MarshalAs(UnmanagedType.LPWStr)] string destPath, [MarshalAs(UnmanagedType.LPWStr)] string linkURL, [MarshalAs(UnmanagedType.Bool)] bool isNeedUpdate, [MarshalAs(UnmanagedType.Bool)] bool isCreateDesktop);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_GetSystemTimeAsFileTime")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_GetSystemTimeAsFileTime64(
        [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder retString);

        /// <summary>
        /// cbBuf still gives the byte size of the caller's buffer; the two counts come back through
        /// ref.
        /// </summary>
        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_EnumPorts")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_EnumPorts64(IntPtr portName, uint cbBuf, ref uint pcbNeeded, ref uint pcReturned);

        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_IsInternetEnable")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_IsInternetEnable64();

        /// <summary>
        /// Last binding; like every other method here it has no managed body, so its behavior is
        /// entirely the export's.
        /// </summary>
        [DllImport(CNWWAPIDLL64, CallingConvention = CallingConvention.StdCall, EntryPoint = "CNWWAPI_IsDeniedLocationService")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CNWWAPI_IsDeniedLocationService64();
    }
}
