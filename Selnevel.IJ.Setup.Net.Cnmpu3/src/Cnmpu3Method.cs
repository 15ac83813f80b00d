using System.Runtime.InteropServices;

namespace Selnevel.IJ.Setup.Net.Cnmpu3
{
    /// <summary>
    /// u3 DLL enquiry method.
    /// </summary>
    internal static class Cnmpu3Method
    {
        /// <summary>
        /// Device information
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct TagDeviceInfo
        {
            /// <summary>Device model name</summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string ModelName;

            /// <summary>Parent name indicating the printer server</summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string ParentName;

            /// <summary>Interface information length insofar as consolidating it below this structure</summary>
            public int DevInfoSize;
            /// <summary>The number of interface information described below</summary>
            public int InterfaceCount;
            /// <summary>
            /// Native pointer to the first of InterfaceCount consecutive TagInterfaceInfo entries;
            /// it is read field by field in ConvertCnmpu3DeviceInfo and must stay pointer-sized to
            /// match the native layout on both bitnesses.
            /// </summary>
            public nint InterfaceList;
        }

        /// <summary>
        /// Interface information
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct TagInterfaceInfo
        {
            /// <summary>Device path</summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string DevicePath;

            /// <summary>Device instance ID</summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string DeviceInstanceID;
        }
    }
}
