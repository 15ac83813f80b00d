/*
 * Declares the calls into CNMPU3.DLL, each reporting a Cnmpu3Error except Pu3Open. Pu3Open returns
 * the IntPtr handle that the other calls take as their first argument. The one exception is
 * Pu3EnumDeviceInfo, which takes no handle, so devices can be listed before any handle exists.
 */
using IntPtr = System.IntPtr;
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// CNMPU3.DLL данные
    /// </summary>
    public interface ICnmpu3Wrapper
    {
        IntPtr Pu3Open();

        Cnmpu3Error Pu3Close(IntPtr handle);

        Cnmpu3Error Pu3SetPortName(IntPtr handle, string portName);

        Cnmpu3Error Pu3EnumDeviceInfo(out List<ICnmpu3DeviceInfo> deviceInfoList);

        /// <summary>
        /// modelName and instanceID have the same types as ICnmpu3DeviceInfo.ModelName and
        /// ICnmpu3InterfaceInfo.DeviceInstanceID, so one entry from Pu3EnumDeviceInfo can supply
        /// both.
        /// </summary>
        Cnmpu3Error Pu3SetDeviceInfo(
            IntPtr handle,
            string modelName,
            string instanceID);

        Cnmpu3Error Pu3SetPrinterName(IntPtr handle, string printerName);

        Cnmpu3Error Pu3SetUrl(IntPtr handle, string url);

        Cnmpu3Error Pu3Write(IntPtr handle, string sendString);

        Cnmpu3Error Pu3Read(IntPtr handle, out string recvString, int timeout);

        Cnmpu3Error Pu3GetDeviceID(IntPtr handle, out string deviceID);
    }
}
