using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Net.Cnmpu3.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Selnevel.IJ.Setup.Net.Cnmpu3
{
    /// <summary>
    /// A class that implements u3 DLL.
    /// </summary>
    public class Cnmpu3Wrapper : DllWrapperBase, ICnmpu3Wrapper
    {
        /// <summary>
        ///     Open a communication channel
        /// </summary>
        /// <returns>Communication channel handle.</returns>
        public nint Pu3Open()
        {
            // The process bitness picks the matching x86 or x64 library; loading a DLL of the
            // other bitness would fail.
            return Environment.Is64BitProcess
                ? NativeMethods.CNMPU3_pu3Open64()
                : NativeMethods.CNMPU3_pu3Open();
        }

        /// <summary>
        ///     Close a communication channel
        /// </summary>
        /// <param name="handle">Communication channel handle.</param>
        /// <returns>Result of pu3Close.</returns>
        public Cnmpu3Error Pu3Close(nint handle)
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNMPU3_pu3Close64(handle)
                : NativeMethods.CNMPU3_pu3Close(handle);
        }

        /// <summary>
        ///     Enumerate device information
        /// </summary>
        /// <param name="deviceInfoList">The list to return.</param>
        /// <returns>Result of pu3EnumDeviceInfo.</returns>
        public Cnmpu3Error Pu3EnumDeviceInfo(out List<ICnmpu3DeviceInfo> deviceInfoList)
        {
            deviceInfoList = new List<ICnmpu3DeviceInfo>();
            var ret = Cnmpu3Error.CNMPU3_ERR_SUCCESS;

            Cnmpu3Method.TagDeviceInfo[] deviceInfo;
            ret = EnumDeviceInfo(out deviceInfo);

            // infos stays null when enumeration fails or reports a zero size, and then the list is
            // returned empty alongside the error code.
            if (deviceInfo != null)
            {
                foreach (var info in deviceInfo)
                {
                    deviceInfoList.Add(ConvertCnmpu3DeviceInfo(info));
                }
            }

            return ret;
        }

        /// <summary>
        ///     Sets device information.
        /// </summary>
        /// <param name="handle">Communication channel handle.</param>
        /// <param name="modelName">Model name.</param>
        /// <param name="instanceID">Parent name indicating the print server.</param>
        /// <returns>Result of pu3SetDeviceInfo.</returns>
        public Cnmpu3Error Pu3SetDeviceInfo(nint handle, string modelName, string instanceID)
        {
            var ret = Cnmpu3Error.CNMPU3_ERR_SUCCESS;
            Cnmpu3Method.TagDeviceInfo[] deviceInfoArray;
            ret = EnumDeviceInfo(out deviceInfoArray);

            // On failure deviceInfoArray may be null, so this return also keeps the loop below
            // from iterating a null array.
            if (ret != Cnmpu3Error.CNMPU3_ERR_SUCCESS)
            {
                return ret;
            }

            Cnmpu3Method.TagDeviceInfo deviceInfo = new Cnmpu3Method.TagDeviceInfo();
            foreach (var d in deviceInfoArray)
            {
                // Both the model name and the parent name must match exactly; the first match
                // wins, so duplicate entries after it are ignored.
                if (modelName == d.ModelName && instanceID == d.ParentName)
                {
                    deviceInfo = d;
                    break;
                }
            }

            // A default struct has DevInfoSize 0, so zero here means no entry matched both the
            // model name and the parent name.
            if (deviceInfo.DevInfoSize == 0)
            {
                // If it is not possible to acquire object information from the device name.
                return Cnmpu3Error.CNMPU3_ERR_INTERFACE_NOT_FOUND;
            }

            // The buffer is sized by DevInfoSize as reported natively, not by Marshal.SizeOf, so
            // the interface data that follows the structure has room; the buffer is not freed
            // here.
            nint deviceInfoBuf = Marshal.AllocHGlobal(deviceInfo.DevInfoSize);
            Marshal.StructureToPtr(deviceInfo, deviceInfoBuf, false);

            return Environment.Is64BitProcess
                ? NativeMethods.CNMPU3_pu3SetDeviceInfo64(handle, deviceInfoBuf)
                : NativeMethods.CNMPU3_pu3SetDeviceInfo(handle, deviceInfoBuf);
        }

        /// <summary>
        ///     Sets the port name.
        /// </summary>
        /// <param name="handle">Communication channel handle.</param>
        /// <param name="portName">Port name</param>
        /// <returns>Result of pu3SetPortName.</returns>
        public Cnmpu3Error Pu3SetPortName(nint handle, string portName)
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNMPU3_pu3SetPortName64(handle, portName)
                : NativeMethods.CNMPU3_pu3SetPortName(handle, portName);
        }

        /// <summary>
        ///     Sets printer name.
        /// </summary>
        /// <param name="handle">Communication channel handle.</param>
        /// <param name="printerName">Printer name</param>
        /// <returns>Result of pu3SetPrinterName.</returns>
        public Cnmpu3Error Pu3SetPrinterName(nint handle, string printerName)
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNMPU3_pu3SetPrinterName64(handle, printerName)
                : NativeMethods.CNMPU3_pu3SetPrinterName(handle, printerName);
        }

        /// <summary>
        ///     Sets the URL.
        /// </summary>
        /// <param name="handle">Communication channel handle.</param>
        /// <param name="url">URL</param>
        /// <returns>Result of pu3SetUrl.</returns>
        public Cnmpu3Error Pu3SetUrl(nint handle, string url)
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNMPU3_pu3SetUrl64(handle, url)
                : NativeMethods.CNMPU3_pu3SetUrl(handle, url);
        }

        /// <summary>
        ///     Writes the data to the printer.
        /// </summary>
        /// <param name="handle">The handle of the communication channel.</param>
        /// <param name="sendString">Send string.</param>
        /// <returns>Result of pu3Write.</returns>
        public Cnmpu3Error Pu3Write(nint handle, string sendString)
        {
            byte[] sendData = Encoding.UTF8.GetBytes(sendString);
            // For a byte array this equals the byte count, e.g. "abc" gives 1 * 3 = 3; an empty
            // sendString throws here because sendData[0] does not exist.
            int bufSize = Marshal.SizeOf(sendData[0]) * sendData.Length;
            nint sendBuffer = Marshal.AllocHGlobal(bufSize);
            Marshal.Copy(sendData, 0, sendBuffer, sendData.Length);

            Cnmpu3Error ret = Environment.Is64BitProcess
                ? NativeMethods.CNMPU3_pu3Write64(handle, sendBuffer, bufSize, Cnmpu3Bool.CNMPU3_FALSE)
                : NativeMethods.CNMPU3_pu3Write(handle, sendBuffer, bufSize, Cnmpu3Bool.CNMPU3_FALSE);
            Marshal.FreeHGlobal(sendBuffer);

            return ret;
        }

        /// <summary>
        ///     Reads the data from printer.
        /// </summary>
        /// <param name="handle">The handle of the communication channel.</param>
        /// <param name="recvString">returns receive string.</param>
        /// <param name="timeout">Timeout</param>
        /// <returns>Result of pu3Read.</returns>
        public Cnmpu3Error Pu3Read(nint handle, out string recvString, int timeout)
        {
            Cnmpu3Bool isContinue = Cnmpu3Bool.CNMPU3_TRUE;
            Cnmpu3Error ret = Cnmpu3Error.CNMPU3_ERR_SUCCESS;
            recvString = string.Empty;
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // The library clears isContinue when no more data remains; a timeout sets it back to
            // True so the loop keeps polling.
            while (isContinue == Cnmpu3Bool.CNMPU3_TRUE)
            {
                byte[] recvData = new byte[CoreConstants.PU3READ_BUFSIZE];
                int bufSize = Marshal.SizeOf(recvData[0]) * recvData.Length;
                nint recvBuffer = Marshal.AllocHGlobal(bufSize);

                // bufSize goes in as the buffer capacity and comes back as the number of bytes
                // actually written.
                ret = Environment.Is64BitProcess
                    ? NativeMethods.CNMPU3_pu3Read64(handle, recvBuffer, ref bufSize, ref isContinue)
                    : NativeMethods.CNMPU3_pu3Read(handle, recvBuffer, ref bufSize, ref isContinue);

                if (ret != Cnmpu3Error.CNMPU3_ERR_SUCCESS)
                {
                    Marshal.FreeHGlobal(recvBuffer);
                    if (ret == Cnmpu3Error.CNMPU3_ERR_READING_TIMEOUT)
                    {
                        // Because some printers return "no contents" for various situations,
                        // when we get timeout, we retry until we reach timeout.
                        if (stopWatch.ElapsedMilliseconds < timeout)
                        {
                            Thread.Sleep(CoreConstants.PU3READ_NOCONTENT_RETRY_WAIT);
                            isContinue = Cnmpu3Bool.CNMPU3_TRUE;
                            continue;
                        }
                        else
                        {
                            // Once the overall timeout has elapsed, the reading timeout is
                            // returned.
                            ret = Cnmpu3Error.CNMPU3_ERR_READING_TIMEOUT;
                        }
                    }

                    break;
                }

                // A successful read of zero bytes adds nothing to the string, and the loop goes on
                // while isContinue is still True.
                if (bufSize != 0)
                {
                    Marshal.Copy(recvBuffer, recvData, 0, bufSize);
                    // Each chunk is decoded on its own, so a multi-byte UTF-8 character split
                    // across two reads decodes as replacement characters.
                    recvString += Encoding.UTF8.GetString(recvData, 0, bufSize);
                }

                Marshal.FreeHGlobal(recvBuffer);
            }

            return ret;
        }

        /// <summary>
        ///     Gets the device ID.
        /// </summary>
        /// <param name="handle">The handle of the communication channel.</param>
        /// <param name="deviceID">returns Device ID.</param>
        /// <returns>Result of pu3GetDeviceID.</returns>
        public Cnmpu3Error Pu3GetDeviceID(nint handle, out string deviceID)
        {
            byte[] recvData = new byte[CoreConstants.PU3READ_BUFSIZE];
            int bufSize = Marshal.SizeOf(recvData[0]) * recvData.Length;
            nint readBuffer = Marshal.AllocHGlobal(bufSize);

            deviceID = string.Empty;

            Cnmpu3Error ret = Environment.Is64BitProcess
                ? NativeMethods.CNMPU3_pu3GetDeviceID64(handle, readBuffer, ref bufSize)
                : NativeMethods.CNMPU3_pu3GetDeviceID(handle, readBuffer, ref bufSize);

            if (ret == Cnmpu3Error.CNMPU3_ERR_SUCCESS)
            {
                // bufSize is the byte count reported by the library, and only that many bytes are
                // decoded.
                Marshal.Copy(readBuffer, recvData, 0, bufSize);
                deviceID = Encoding.UTF8.GetString(recvData, 0, bufSize);
            }

            Marshal.FreeHGlobal(readBuffer);

            return ret;
        }

        /// <summary>
        ///     Enumerate of device information
        /// </summary>
        /// <param name="infos">The result of acquisition.</param>
        /// <returns>Result of pu3EnumDeviceInfo.</returns>
        private Cnmpu3Error EnumDeviceInfo(out Cnmpu3Method.TagDeviceInfo[] infos)
        {
            uint size = 0;
            uint count = 0;

            infos = null;

            Cnmpu3Error ret = Environment.Is64BitProcess
                ? NativeMethods.CNMPU3_pu3EnumDeviceInfo64(IntPtr.Zero, ref size, ref count)
                : NativeMethods.CNMPU3_pu3EnumDeviceInfo(IntPtr.Zero, ref size, ref count);

            // The first call passes no buffer only to learn the size; anything but
            // INSUFFICIENT_BUFFER with a nonzero size is returned as is, so an empty device list
            // comes back with that code and infos null.
            if ((int)ret != (int)Cnmpu3Error.CNMPU3_ERR_INSUFFICIENT_BUFFER || size == 0)
            {
                return ret;
            }

            // Sized by the byte count the library reported, which can be larger than count times
            // the struct size because interface data is stored in the same block.
            IntPtr infoBuff = Marshal.AllocHGlobal((int)size);

            ret = Environment.Is64BitProcess
                ? NativeMethods.CNMPU3_pu3EnumDeviceInfo64(infoBuff, ref size, ref count)
                : NativeMethods.CNMPU3_pu3EnumDeviceInfo(infoBuff, ref size, ref count);
            if (ret != Cnmpu3Error.CNMPU3_ERR_SUCCESS)
            {
                Marshal.FreeHGlobal(infoBuff);
                return ret;
            }

            // The buffer is walked as count back-to-back TagDeviceInfo records; it is not freed on
            // success because the string and InterfaceList pointers read from it point into this
            // block.
            infos = new Cnmpu3Method.TagDeviceInfo[count];
            long bytePtr = infoBuff.ToInt64();
            Type type = typeof(Cnmpu3Method.TagDeviceInfo);
            var sizeOfType = Marshal.SizeOf(type);
            for (int index = 0; index < count; index++)
            {
                infos[index] = (Cnmpu3Method.TagDeviceInfo)Marshal.PtrToStructure(new IntPtr(bytePtr), type);
                bytePtr += sizeOfType;
            }

            return ret;
        }

        /// <summary>
        ///     Device information of ConvertCnmpu3C is IJCnmpu3DeviceInfo
        /// </summary>
        /// <param name="deviceInfo">Device information.</param>
        /// <returns>Structure used for passing printer device information to the caller of the u3 library.</returns>
        private Cnmpu3DeviceInfo ConvertCnmpu3DeviceInfo(Cnmpu3Method.TagDeviceInfo deviceInfo)
        {
            var info = new Cnmpu3DeviceInfo
            {
                ModelName = deviceInfo.ModelName,
                ParentName = deviceInfo.ParentName
            };
            // A count of zero gives an empty array, and the pointer is then never dereferenced.
            Cnmpu3Method.TagInterfaceInfo[] ifInfoList = new Cnmpu3Method.TagInterfaceInfo[deviceInfo.InterfaceCount];
            long bytePtr = deviceInfo.InterfaceList;
            Type type = typeof(Cnmpu3Method.TagInterfaceInfo);
            var sizeOfType = Marshal.SizeOf(type);
            for (int index = 0; index < deviceInfo.InterfaceCount; index++)
            {
                ifInfoList[index] = (Cnmpu3Method.TagInterfaceInfo)Marshal.PtrToStructure(new IntPtr(bytePtr), type);
                bytePtr += sizeOfType;
            }

            foreach (Cnmpu3Method.TagInterfaceInfo ifInfo in ifInfoList)
            {
                info.InterfaceList.Add(ConvertCnmpu3InterfaceInfo(ifInfo));
            }

            return info;
        }

        /// <summary>
        ///     Interface Infomaton of ConvertCnmpu3InterfaceInfo is IJCnmpu3InterfaceInfo
        /// </summary>
        /// <param name="ifInfo">Interface Infomaton.</param>
        /// <returns>Structure used for passing interface information to the caller of the u3 library.</returns>
        private static Cnmpu3InterfaceInfo ConvertCnmpu3InterfaceInfo(Cnmpu3Method.TagInterfaceInfo ifInfo)
        {
            return new Cnmpu3InterfaceInfo
            {
                DevicePath = ifInfo.DevicePath,
                DeviceInstanceID = ifInfo.DeviceInstanceID
            };
        }
    }
}
