using Selnevel.IJ.Setup.Core.IDllWrappers;
using System;
using System.Runtime.InteropServices;

namespace Selnevel.EP.Setup.Net.Cnwiimm.Properties
{
    /// <summary>
    /// The EP driver library lives in the driver package, not beside the program, so it is loaded
    /// from a path known only at run time: the loader calls come from kernel32, and each export is
    /// reached through GetProcAddress and one of the delegate types below.
    /// </summary>
    internal static class NativeMethods
    {
        private const string KERNEL32DLL = "kernel32.dll";

        /// <summary>
        /// The path is passed as UTF-16 (LoadLibraryExW). Zero means the library could not be
        /// loaded.
        /// </summary>
        [DllImport(KERNEL32DLL, EntryPoint = "LoadLibraryExW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, LoadLibraryFlag dwFlags);

        [DllImport(KERNEL32DLL, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Export names are ANSI only; there is no wide-character GetProcAddress. Zero means the
        /// export is missing.
        /// </summary>
        [DllImport(KERNEL32DLL, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true, SetLastError = true)]
        internal static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        #region delegate

        /// <summary>
        /// Creates the install instance for one model; the strings are UTF-16. Zero is a failure.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal delegate IntPtr CNWIIMM_CreateInstance(
            [MarshalAs(UnmanagedType.LPWStr)] string modelName,
            [MarshalAs(UnmanagedType.LPWStr)] string language,
            [MarshalAs(UnmanagedType.LPWStr)] string driverPath);

        /// <summary>
        /// Releases the instance together with the queue list and the PDL array it handed out.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        internal delegate void CNWIIMM_DestroyInstance(IntPtr instance);

        /// <summary>
        /// pdls points to pdlCount 32-bit PDL numbers.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal delegate int CNWIIMM_InstallDriverByNetwork(
            IntPtr instance,
            [MarshalAs(UnmanagedType.LPWStr)] string ipAddress,
            [MarshalAs(UnmanagedType.LPWStr)] string macAddress,
            [MarshalAs(UnmanagedType.LPArray)] int[] pdls,
            int pdlCount);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        internal delegate int CNWIIMM_InstallDriverByUSB(IntPtr instance);

        /// <summary>
        /// printerQueueInfoList receives the first PrinterQueueInfoList node, or zero; the list
        /// stays owned by the library, so the wrapper only reads it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        internal delegate int CNWIIMM_ExecuteAfterInstall(IntPtr instance, out IntPtr printerQueueInfoList);

        /// <summary>
        /// needReboot is a 4-byte BOOL.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        internal delegate int CNWIIMM_GetRebootInfo(IntPtr instance, [MarshalAs(UnmanagedType.Bool)] out bool needReboot);

        /// <summary>
        /// pdls receives a library-owned array of pdlCount 32-bit PDL numbers. A null ipAddress
        /// asks for the PDLs of the USB printer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal delegate int CNWIIMM_GetSupportPDL(
            IntPtr instance,
            [MarshalAs(UnmanagedType.LPWStr)] string ipAddress,
            out int defaultPdl,
            out IntPtr pdls,
            out int pdlCount);

        #endregion

        #region struct

        /// <summary>
        /// One node of the queue list that CNWIIMM_ExecuteAfterInstall hands out; Next points to
        /// the next node, zero ends the list. Field order and sizes mirror the native struct
        /// (x64: 40 bytes, QueueName@0, PortName@8, DriverVersion@16, IsPrinterDriver@24,
        /// IsDefault@28, Next@32).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct PrinterQueueInfoList
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string QueueName;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string PortName;

            public ulong DriverVersion;

            [MarshalAs(UnmanagedType.Bool)]
            public bool IsPrinterDriver;

            [MarshalAs(UnmanagedType.Bool)]
            public bool IsDefault;

            public IntPtr Next;
        }

        #endregion
    }
}
