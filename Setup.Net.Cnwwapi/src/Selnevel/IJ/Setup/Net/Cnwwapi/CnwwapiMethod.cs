using System;
using System.Runtime.InteropServices;

namespace Selnevel.IJ.Setup.Net.Cnwwapi
{
    /// <summary>
    /// This class allows you to use the Win API.
    /// </summary>
    static class CnwwapiMethod
    {
        #region  StructLayout

        /// <summary>
        /// This structure stores the nettools DLL link information.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct TagAdaptersInfo
        {
            /// <summary>
            /// Adapter index value
            /// </summary>
            internal uint IfIndex;

            /// <summary>
            /// Adapter connection status
            /// </summary>
            /// <remarks>
            /// This flag is true if the adapter is connected.
            /// </remarks>
            [MarshalAs(UnmanagedType.I1)]
            internal bool IsConnect;

            /// <summary>
            /// IP resolution method
            /// </summary>
            internal int ConnectMode;

            /// <summary>
            /// Adapter Description
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            internal string Description;

            /// <summary>
            /// Adapter FriendlyName
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            internal string FriendlyName;

            /// <summary>
            /// Default gateway (IPv4)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            internal string Ipv4DefaultGateway;
        }

        /// <summary>
        /// This structure is used to pass proxy information to the NETTOOLSAPI_GetHTTPProxyInfo function.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct TagInputProxyInfo
        {
            /// <summary>
            /// Window handle of the window you are calling this function
            /// </summary>
            /// <remarks>
            /// Set NULL if irrelevant.
            /// </remarks>
            internal IntPtr HandleWnd;

            /// <summary>
            /// Dialog bar title string
            /// </summary>
            /// <remarks>
            /// Set Null if irrelevant.
            /// </remarks>
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string Caption;

            /// <summary>
            /// Dialog instruction string
            /// </summary>
            /// <remarks>
            /// Set Null if irrelevant.
            /// </remarks>
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string Message;

            /// <summary>
            /// Passes the specified state of the store user name and password check box in the dialog to the caller
            /// </summary>
            /// <remarks>
            /// Set true to display the Save your login credentials as follow check in the dialog.
            /// </remarks>
            [MarshalAs(UnmanagedType.I1)]
            internal bool IsSave;

            /// <summary>
            /// Authentication user name (one-byte character only)
            /// </summary>
            /// <remarks>
            /// At the time of input,
            /// specify the maximum length:
            /// Include the size of the NULL termination character.
            /// </remarks>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
            internal string UserName;

            /// <summary>
            /// Authentication password (one-byte character only)
            /// </summary>
            /// <remarks>
            /// At the time of input,
            /// specify the maximum length:
            /// Include the size of the NULL termination character.
            /// </remarks>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string Password;
        }

        /// <summary>
        /// This structure stores the Get Proxy Information.
        /// </summary>
        /// <remarks>
        /// The string pointer contained in this structure,
        /// freed from the use of the NETTOOLSAPI_FreeProxyInfo function.
        /// </remarks>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct TagProxyInfo
        {
            /// <summary>
            /// This is a reconstructed URL for the request. Only the scheme and server name are set. Null is a valid return
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string TargetName;

            /// <summary>
            /// Inline fixed buffer of 513 UTF-16 chars, so the marshaler copies at most 512
            /// characters plus the terminator. It must stay the same size as UserName in
            /// TagInputProxyInfo, or the native side reads past the field into the next one.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
            internal string UserName;

            /// <summary>
            /// Inline buffer of 256 UTF-16 chars, so at most 255 characters plus the terminator.
            /// The length and order of these two buffers fix the struct layout the native routine
            /// expects. Reordering or resizing them shifts every later offset.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string Password;
        }

        /// <summary>
        /// This structure provides an overview of the local port.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct PORT_INFO_1
        {
            /// <summary>
            /// Marshaled as a pointer to a null-terminated UTF-16 string, not an inline buffer. An
            /// array of these structs is laid out pointer-sized per entry, so reading n ports means
            /// stepping by Marshal.SizeOf(PORT_INFO_1). For example, that step is 8 bytes in a
            /// 64-bit process and 4 bytes in a 32-bit one.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string PortName;
        }

        #endregion
    }
}
