/*
 * Declares the managed shapes shared with the native download library: the stdcall progress
 * callback signature, the progress record it receives by value, and the proxy credential record.
 */
using Selnevel.IJ.Setup.Core.IDllWrappers;
using System.Runtime.InteropServices;

namespace Selnevel.IJ.Setup.Net.Cnwhdl
{
    internal static class CnwhdlMethod
    {
        #region CALLBACK

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        internal delegate void DownloadStateInfoCallback(TagDownloadStateInfo downloadStateInfo);

        #endregion

        internal struct TagDownloadStateInfo
        {
            public System.IntPtr Instance;
            public System.IntPtr LibCallerInstance;
            public System.UInt64 CurrentSize;
            public System.UInt64 TotalSize;
            public CnwhdlDownloadState DownloadState;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct TagProxyCredential
        {
            /// <summary>
            /// Both fields hold unmanaged UTF-16 string pointers that the wrapper allocates, not
            /// managed strings.
            /// </summary>
            public System.IntPtr Username;
            public System.IntPtr Password;
        }
    }
}
