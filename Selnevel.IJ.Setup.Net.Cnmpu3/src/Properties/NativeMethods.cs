/*
 * Declares the native entry points of cnmpu3.dll twice, once bound to an x86 copy and once to an
 * x64 copy, with the same export names and signatures. Cnmpu3Wrapper chooses between each pair by
 * Environment.Is64BitProcess, so a process calls only the declarations that match its bitness. The
 * handle returned by pu3Open is what the close, set, read and write calls take.
 */
using Selnevel.IJ.Setup.Core.IDllWrappers;
using System;
using System.Runtime.InteropServices;

namespace Selnevel.IJ.Setup.Net.Cnmpu3.Properties
{
    internal static class NativeMethods
    {
        /// <summary>
        /// These relative paths resolve through the normal DLL search, so the x86 and x64
        /// subfolders must sit where the loader looks; a DLL of the wrong bitness fails to load
        /// with BadImageFormatException.
        /// </summary>
        const string CNMPU3DLL = "x86\\cnmpu3.dll";
        const string CNMPU3DLL64 = "x64\\cnmpu3.dll";

        /// <summary>
        /// Every import uses Cdecl, which must match how the native exports are built, or the stack
        /// is unbalanced on x86.
        /// </summary>
        [DllImport(CNMPU3DLL, EntryPoint = "pu3Open", CallingConvention = CallingConvention.Cdecl)]
        internal static extern nint CNMPU3_pu3Open();

        [DllImport(CNMPU3DLL, EntryPoint = "pu3Close", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3Close(nint handle);

        /// <summary>
        /// EnumDeviceInfo calls this twice. The first call passes a zero pointer so the library
        /// reports the needed byte size with INSUFFICIENT_BUFFER. The second call passes a buffer
        /// of that size, and count comes back as the number of TagDeviceInfo records laid out back
        /// to back.
        /// </summary>
        [DllImport(CNMPU3DLL, EntryPoint = "pu3EnumDeviceInfo", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3EnumDeviceInfo(
            nint deviceInfoBuffer, /* OUT */
            ref uint bufferSize,       /* IN/OUT */
            ref uint count);           /* IN */

        /// <summary>
        /// deviceInfo points to a TagDeviceInfo that the wrapper marshals into a buffer of
        /// DevInfoSize bytes.
        /// </summary>
        [DllImport(CNMPU3DLL, EntryPoint = "pu3SetDeviceInfo", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3SetDeviceInfo(nint handle, nint deviceInfo);

        /// <summary>
        /// Strings are marshalled as null-terminated UTF-16.
        /// </summary>
        [DllImport(CNMPU3DLL, EntryPoint = "pu3SetPortName", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3SetPortName(nint handle, [MarshalAs(UnmanagedType.LPWStr)] String portName);

        [DllImport(CNMPU3DLL, EntryPoint = "pu3SetPrinterName", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3SetPrinterName(nint handle, [MarshalAs(UnmanagedType.LPWStr)] String printerName);

        [DllImport(CNMPU3DLL, EntryPoint = "pu3SetUrl", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3SetUrl(nint handle, [MarshalAs(UnmanagedType.LPWStr)] String url);

        /// <summary>
        /// sendBuffer holds UTF-8 bytes and bufferSize is their count; the wrapper passes
        /// CNMPU3_FALSE for needContinue.
        /// </summary>
        [DllImport(CNMPU3DLL, EntryPoint = "pu3Write", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3Write(
            nint handle,
            nint sendBuffer,
            Int32 bufferSize,
            Cnmpu3Bool needContinue);

        /// <summary>
        /// bufferSize goes in as the buffer capacity and comes back as the number of bytes filled.
        /// needContinue comes back TRUE while more data remains, which keeps the wrapper's read
        /// loop going.
        /// </summary>
        [DllImport(CNMPU3DLL, EntryPoint = "pu3Read", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3Read(
            nint handle,
            nint recvBuffer,
            ref Int32 bufferSize,
            ref Cnmpu3Bool needContinue);

        /// <summary>
        /// On success, bufferSize holds the byte length of the ID in readBuffer, which the wrapper
        /// decodes as UTF-8.
        /// </summary>
        [DllImport(CNMPU3DLL, CharSet = CharSet.Ansi, EntryPoint = "pu3GetDeviceID", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3GetDeviceID(nint handle, nint readBuffer, ref Int32 bufferSize);

        //
        // For 64 bit
        //
        [DllImport(CNMPU3DLL64, EntryPoint = "pu3Open", CallingConvention = CallingConvention.Cdecl)]
        internal static extern nint CNMPU3_pu3Open64();

        /// <summary>
        /// Each 64-bit declaration mirrors its x86 counterpart, so any signature change must be
        /// made in both places.
        /// </summary>
        [DllImport(CNMPU3DLL64, EntryPoint = "pu3Close", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3Close64(nint handle);
        
        [DllImport(CNMPU3DLL64, EntryPoint = "pu3EnumDeviceInfo", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3EnumDeviceInfo64(
            nint deviceInfoBuffer, /* OUT */
            ref uint bufferSize,       /* IN/OUT */
            ref uint count);           /* IN */

        [DllImport(CNMPU3DLL64, EntryPoint = "pu3SetDeviceInfo", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3SetDeviceInfo64(nint handle, nint deviceInfo);

        [DllImport(CNMPU3DLL64, EntryPoint = "pu3SetPortName", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3SetPortName64(nint handle, [MarshalAs(UnmanagedType.LPWStr)] String portName);

        [DllImport(CNMPU3DLL64, EntryPoint = "pu3SetPrinterName", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3SetPrinterName64(nint handle, [MarshalAs(UnmanagedType.LPWStr)] String printerName);

        [DllImport(CNMPU3DLL64, EntryPoint = "pu3SetUrl", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3SetUrl64(nint handle, [MarshalAs(UnmanagedType.LPWStr)] String url);

        [DllImport(CNMPU3DLL64, EntryPoint = "pu3Write", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3Write64(
            nint handle,
            nint sendBuffer,
            Int32 bufferSize,
            Cnmpu3Bool needContinue);

        /// <summary>
        /// Follows the same in/out size and continuation protocol as the x86 pu3Read.
        /// </summary>
        [DllImport(CNMPU3DLL64, EntryPoint = "pu3Read", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3Read64(
            nint handle,
            nint recvBuffer,
            ref Int32 bufferSize,
            ref Cnmpu3Bool needContinue);

        [DllImport(CNMPU3DLL64, CharSet = CharSet.Ansi, EntryPoint = "pu3GetDeviceID", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Cnmpu3Error CNMPU3_pu3GetDeviceID64(nint handle, nint readBuffer, ref Int32 bufferSize);
    }
}
