/*
 * Declares stdcall P/Invoke bindings to the native download library in two sets: plain names bound
 * to the x86 DLL and names ending in 64 bound to the x64 DLL. The 64-bit set uses EntryPoint to
 * reach the same unsuffixed exports, so both sets call identically named functions. The wrapper
 * picks one set per call by process bitness, and because DllImport binds on first call, only the
 * DLL for the running bitness has to load.
 */
using Selnevel.IJ.Setup.Core.IDllWrappers;
using System.Runtime.InteropServices;

namespace Selnevel.IJ.Setup.Net.Cnwhdl.Properties
{
    internal static class NativeMethods
    {
        /// <summary>
        /// Relative paths select a bitness subfolder; the 64-bit file name differs as well as its
        /// folder.
        /// </summary>
        const string CNWHDLDLL = "x86\\cnwhdl.dll";
        const string CNWHDLDLL64 = "x64\\cnwhdl6.dll";

        [DllImport(CNWHDLDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern System.IntPtr CNWHDL_CreateInstance();

        [DllImport(CNWHDLDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void CNWHDL_DestroyInstance(System.IntPtr instance);

        /// <summary>
        /// The credential struct is marshaled by value and carries raw pointers, so its strings are
        /// not converted here.
        /// </summary>
        [DllImport(CNWHDLDLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern CnwhdlError CNWHDL_SetCredential(System.IntPtr instance, CnwhdlMethod.TagProxyCredential proxyCredential);

        [DllImport(CNWHDLDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwhdlError CNWHDL_SetSecureProtocol(System.IntPtr instance, System.UInt64 secureProtocolSetting);

        /// <summary>
        /// Each LPWStr argument is marshaled as a null-terminated UTF-16 copy for the call, and
        /// cbDLStateInfo is a raw function pointer from the wrapper's delegate.
        /// </summary>
        [DllImport(CNWHDLDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwhdlError CNWHDL_StartDownload(System.IntPtr instance,
            System.IntPtr libCallerInstance,
            [MarshalAs(UnmanagedType.LPWStr)] string userAgent,
            [MarshalAs(UnmanagedType.LPWStr)]string url,
            [MarshalAs(UnmanagedType.LPWStr)]string outputPath,
            System.IntPtr cbDLStateInfo);

        [DllImport(CNWHDLDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwhdlError CNWHDL_CancelDownload(System.IntPtr instance);

        /// <summary>
        /// EntryPoint maps this suffixed managed name to the unsuffixed export in the 64-bit DLL;
        /// the bindings that follow do the same.
        /// </summary>
        [DllImport(CNWHDLDLL64, EntryPoint = "CNWHDL_CreateInstance", CallingConvention = CallingConvention.StdCall)]
        internal static extern System.IntPtr CNWHDL_CreateInstance64();

        [DllImport(CNWHDLDLL64, EntryPoint = "CNWHDL_DestroyInstance", CallingConvention = CallingConvention.StdCall)]
        internal static extern void CNWHDL_DestroyInstance64(System.IntPtr instance);

        [DllImport(CNWHDLDLL64, EntryPoint = "CNWHDL_SetCredential", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern CnwhdlError CNWHDL_SetCredential64(System.IntPtr instance, CnwhdlMethod.TagProxyCredential proxyCredential);

        [DllImport(CNWHDLDLL64, EntryPoint = "CNWHDL_SetSecureProtocol", CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwhdlError CNWHDL_SetSecureProtocol64(System.IntPtr instance, System.UInt64 secureProtocolSetting);

        /// <summary>
        /// Same signature and marshaling as the 32-bit StartDownload, so the wrapper passes
        /// identical arguments to both.
        /// </summary>
        [DllImport(CNWHDLDLL64, EntryPoint = "CNWHDL_StartDownload", CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwhdlError CNWHDL_StartDownload64(System.IntPtr instance,
            System.IntPtr libCallerInstance,
            [MarshalAs(UnmanagedType.LPWStr)] string userAgent,
            [MarshalAs(UnmanagedType.LPWStr)]string url,
            [MarshalAs(UnmanagedType.LPWStr)]string outputPath,
            System.IntPtr cbDLStateInfo);

        [DllImport(CNWHDLDLL64, EntryPoint = "CNWHDL_CancelDownload", CallingConvention = CallingConvention.StdCall)]
        internal static extern CnwhdlError CNWHDL_CancelDownload64(System.IntPtr instance);
    }
}
