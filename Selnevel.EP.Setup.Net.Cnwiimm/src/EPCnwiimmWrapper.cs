using Selnevel.EP.Setup.Core.IDllWrappers;
using Selnevel.EP.Setup.Net.Cnwiimm.Properties;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Selnevel.EP.Setup.Net.Cnwiimm
{
    /// <summary>
    ///     CNWIIMM.DLL All Api.
    /// </summary>
    public class EPCnwiimmWrapper : DllWrapperBase, IEPCnwiimmWrapper
    {
        /// <summary>
        ///     Function pointer.
        /// </summary>
        private NativeMethods.CNWIIMM_CreateInstance cnwiimmCreateInstance;
        private NativeMethods.CNWIIMM_DestroyInstance cnwiimmDestroyInstance;
        private nint hCnwiimmLib = IntPtr.Zero;
        private NativeMethods.CNWIIMM_InstallDriverByNetwork cnwiimmInstallDriverByNetwork;
        private NativeMethods.CNWIIMM_InstallDriverByUSB cnwiimmInstallDriverByUSB;
        private NativeMethods.CNWIIMM_ExecuteAfterInstall cnwiimmExecuteAfterInstall;
        private NativeMethods.CNWIIMM_GetRebootInfo cnwiimmGetRebootInfo;
        private NativeMethods.CNWIIMM_GetSupportPDL cnwiimmGetSupportPdl;

        /// <summary>
        /// Load cnwiimm library
        /// </summary>
        /// <param name="cnwiimmLibPath">Library path.</param>
        /// <returns>True if the library and all functions were loaded.</returns>
        public bool LoadLibraryCnwiimm(string cnwiimmLibPath)
        {
            // A zero handle means the library could not be loaded, and no exports are looked up in
            // that case.
            hCnwiimmLib = NativeMethods.LoadLibraryEx(cnwiimmLibPath, IntPtr.Zero, 0);
            if (hCnwiimmLib == IntPtr.Zero)
            {
                return false;
            }

            cnwiimmCreateInstance = (NativeMethods.CNWIIMM_CreateInstance)GetDelegateFromCnwiimmLib("CNWIIMM_CreateInstance", typeof(NativeMethods.CNWIIMM_CreateInstance));
            cnwiimmDestroyInstance = (NativeMethods.CNWIIMM_DestroyInstance)GetDelegateFromCnwiimmLib("CNWIIMM_DestroyInstance", typeof(NativeMethods.CNWIIMM_DestroyInstance));
            cnwiimmInstallDriverByNetwork = (NativeMethods.CNWIIMM_InstallDriverByNetwork)GetDelegateFromCnwiimmLib("CNWIIMM_InstallDriverByNetwork", typeof(NativeMethods.CNWIIMM_InstallDriverByNetwork));
            cnwiimmInstallDriverByUSB = (NativeMethods.CNWIIMM_InstallDriverByUSB)GetDelegateFromCnwiimmLib("CNWIIMM_InstallDriverByUSB", typeof(NativeMethods.CNWIIMM_InstallDriverByUSB));
            cnwiimmExecuteAfterInstall = (NativeMethods.CNWIIMM_ExecuteAfterInstall)GetDelegateFromCnwiimmLib("CNWIIMM_ExecuteAfterInstall", typeof(NativeMethods.CNWIIMM_ExecuteAfterInstall));
            cnwiimmGetRebootInfo = (NativeMethods.CNWIIMM_GetRebootInfo)GetDelegateFromCnwiimmLib("CNWIIMM_GetRebootInfo", typeof(NativeMethods.CNWIIMM_GetRebootInfo));
            cnwiimmGetSupportPdl = (NativeMethods.CNWIIMM_GetSupportPDL)GetDelegateFromCnwiimmLib("CNWIIMM_GetSupportPDL", typeof(NativeMethods.CNWIIMM_GetSupportPDL));

            // Every entry point must resolve; a single missing export makes the load fail,
            // although the library handle stays loaded and the delegates that did resolve stay
            // set.
            if (cnwiimmCreateInstance == null ||
                cnwiimmDestroyInstance == null ||
                cnwiimmInstallDriverByNetwork == null ||
                cnwiimmInstallDriverByUSB == null ||
                cnwiimmExecuteAfterInstall == null ||
                cnwiimmGetRebootInfo == null ||
                cnwiimmGetSupportPdl == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Free cnwiimm library
        /// </summary>
        public void FreeLibraryCnwiimm()
        {
            // The handle is not reset to zero after freeing, so a second call frees it again, and
            // the delegates still point into the unloaded library.
            if (hCnwiimmLib != IntPtr.Zero)
            {
                NativeMethods.FreeLibrary(hCnwiimmLib);
            }
        }

        /// <summary>
        ///     Create an instance.
        /// </summary>
        /// <param name="modelName">Model Name.</param>
        /// <param name="language">Language.</param>
        /// <param name="driverPath">Driver Path.</param>
        /// <returns>Driver instance. Zero is a failure.</returns>
        public nint CreateInstance(string modelName, string language, string driverPath)
        {
            // Returns zero instead of throwing when the library was not loaded, matching the
            // documented failure value.
            if (cnwiimmCreateInstance == null)
            {
                return IntPtr.Zero;
            }

            try
            {
                return cnwiimmCreateInstance(modelName, language, driverPath);
            }
            catch (Exception e)
            {
                CrossModelHandler.TraceLog(
                    string.Format(CultureInfo.InvariantCulture, "EPCnwiimmWrapper CreateInstance Exception:{0}", e), "CreateInstance");
                // Native exceptions are logged and rethrown unchanged, so callers still see the
                // failure.
                throw;
            }
        }

        /// <summary>
        ///     Destroy a driver instance.
        /// </summary>
        /// <param name="instance">Driver instance.</param>
        public void DestroyInstance(nint instance)
        {
            // Does nothing when the library was not loaded, so cleanup paths can call it
            // unconditionally.
            cnwiimmDestroyInstance?.Invoke(instance);
        }

        /// <summary>
        ///     Install Driver by Network.
        /// </summary>
        /// <param name="instance">Driver instance.</param>
        /// <param name="ipAddress">IP Address.</param>
        /// <param name="macAddress">MAC Address.</param>
        /// <param name="pdls">CPDL or UFR.</param>
        /// <param name="pdlCount">Count for CPDL and UFR.</param>
        /// <returns>Driver install result. 0 is success. Others are failures.</returns>
        public EPCnwiimmErrorCode InstallDriverByNetwork(
            nint instance, string ipAddress, string macAddress, int[] pdls, int pdlCount)
        {
            // Returns OTHER without tracing when the entry point is missing, so only real
            // install attempts are logged.
            if (cnwiimmInstallDriverByNetwork == null)
            {
                return EPCnwiimmErrorCode.CNWIIMM_ERROR_CODE_OTHER;
            }

            CrossModelHandler.TraceLog(
                string.Format(CultureInfo.InvariantCulture, "EPCnwiimmWrapper InstallDriverByNetwork :{0}", instance),
                "InstallDriverByNetwork");

            // pdls and pdlCount go to native code as given; the count is not checked against the
            // array length here.
            var iRet = cnwiimmInstallDriverByNetwork(instance, ipAddress, macAddress, pdls, pdlCount);
            // Enum.ToObject does not validate, so a native code with no matching member is still
            // returned as that numeric value.
            var retCode = (EPCnwiimmErrorCode)Enum.ToObject(typeof(EPCnwiimmErrorCode), iRet);
            return retCode;
        }

        /// <summary>
        ///     Install Driver by USB.
        /// </summary>
        /// <param name="instance">Driver instance.</param>
        /// <returns>Driver install result. 0 is success. Others are failures.</returns>
        public EPCnwiimmErrorCode InstallDriverByUSB(nint instance)
        {
            if (cnwiimmInstallDriverByUSB == null)
            {
                return EPCnwiimmErrorCode.CNWIIMM_ERROR_CODE_OTHER;
            }

            CrossModelHandler.TraceLog(
                string.Format(CultureInfo.InvariantCulture, "EPCnwiimmWrapper InstallDriverByUSB :{0}", instance),
                "InstallDriverByUSB");

            var iRet = cnwiimmInstallDriverByUSB(instance);
            var retCode = (EPCnwiimmErrorCode)Enum.ToObject(typeof(EPCnwiimmErrorCode), iRet);
            return retCode;
        }

        /// <summary>
        ///     Execute after install.
        /// </summary>
        /// <param name="instance">Driver instance.</param>
        /// <param name="printerInfoList">Installed printer queue info list.</param>
        /// <param name="defaultPrinter">Default printer name.</param>
        /// <returns>Driver install result. 0 is success. Others are failures.</returns>
        public EPCnwiimmErrorCode ExecuteAfterInstall(nint instance, out List<ICnwiimmPrinterQueueInfo> printerInfoList, out string defaultPrinter)
        {
            // Outputs are set before any early return so callers always get a non-null list and
            // string, even when the library is not loaded or on a native error.
            printerInfoList = [];
            defaultPrinter = string.Empty;

            if (cnwiimmExecuteAfterInstall == null)
            {
                return EPCnwiimmErrorCode.CNWIIMM_ERROR_CODE_OTHER;
            }

            //Call API->CNWIIMM_ExecuteAfterInstall
            var iRet = cnwiimmExecuteAfterInstall(instance, out var printerQueueInfoList);
            var error = (EPCnwiimmErrorCode)Enum.ToObject(typeof(EPCnwiimmErrorCode), iRet);
            // On a native error the list is never parsed, so the outputs stay empty.
            if (error != EPCnwiimmErrorCode.CNWIIMM_ERROR_CODE_SUCCESS)
            {
                return error;
            }

            //Parse printer queue info list
            var intPtr = printerQueueInfoList;
            // Walks a native singly linked list through Next until a null pointer; each node is
            // copied into a managed struct before its fields are read, and the list memory itself
            // is not freed here.
            while (intPtr != IntPtr.Zero)
            {
                var printerInfo = Marshal.PtrToStructure<NativeMethods.PrinterQueueInfoList>(intPtr);
                // Only entries flagged as printer drivers become queues; other nodes are skipped,
                // but Next is still followed so the walk continues past them.
                if (printerInfo.IsPrinterDriver)
                {
                    // The default queue is inserted at index 0 so callers can rely on it being
                    // first; if several nodes claim default, the last one wins both the name and
                    // the front slot.
                    if (printerInfo.IsDefault)
                    {
                        defaultPrinter = printerInfo.QueueName;
                        printerInfoList.Insert(0, ConvertCnwiimmPrinterInfo(printerInfo));
                    }
                    else
                    {
                        printerInfoList.Add(ConvertCnwiimmPrinterInfo(printerInfo));
                    }
                }

                intPtr = printerInfo.Next;
            }

            //If there is no default printer, set it to the first printer.
            if (string.IsNullOrEmpty(defaultPrinter) && printerInfoList.Count > 0)
            {
                defaultPrinter = printerInfoList[0].PrinterFriendlyName;
            }

            return error;
        }

        /// <summary>
        /// Get reboot info.
        /// </summary>
        /// <param name="instance">Driver instance.</param>
        /// <param name="needReboot">Whether a reboot is needed.</param>
        /// <returns>Result code.</returns>
        public EPCnwiimmErrorCode GetRebootInfo(nint instance, out bool needReboot)
        {
            if (cnwiimmGetRebootInfo == null)
            {
                // needReboot must be assigned on this path because it is an out parameter; false
                // is reported when the library is not loaded.
                needReboot = false;
                return EPCnwiimmErrorCode.CNWIIMM_ERROR_CODE_OTHER;
            }

            //Call API->CNWIIMM_GetRebootInfo
            var iRet = cnwiimmGetRebootInfo(instance, out needReboot);
            var error = (EPCnwiimmErrorCode)Enum.ToObject(typeof(EPCnwiimmErrorCode), iRet);

            return error;
        }

        /// <summary>
        /// Get support PDLs.
        /// </summary>
        /// <param name="instance">Driver instance.</param>
        /// <param name="ipAddress">IP Address. If empty, get extended. If not empty, get by network.</param>
        /// <param name="defaultPdl">Default Pdl.</param>
        /// <param name="pdls">Supported Pdls.</param>
        /// <returns>Result code.</returns>
        public EPCnwiimmErrorCode GetSupportPdl(nint instance, string ipAddress, out int defaultPdl, out int[] pdls)
        {
            defaultPdl = 0;
            pdls = Array.Empty<int>();

            if (cnwiimmGetSupportPdl == null)
            {
                return EPCnwiimmErrorCode.CNWIIMM_ERROR_CODE_OTHER;
            }

            //Call API->CNWIIMM_GetSupportPDL
            var iRet = cnwiimmGetSupportPdl(instance, ipAddress, out var iDefaultPdl, out var pIniPdls, out var pdlCount);
            var error = (EPCnwiimmErrorCode)Enum.ToObject(typeof(EPCnwiimmErrorCode), iRet);

            // The PDL array is copied only on success with a non-null pointer and a positive
            // count; otherwise defaultPdl stays 0 and pdls stays empty even when the call
            // succeeded.
            if (error == EPCnwiimmErrorCode.CNWIIMM_ERROR_CODE_SUCCESS
                && pIniPdls != IntPtr.Zero
                && pdlCount > 0)
            {
                defaultPdl = iDefaultPdl;
                pdls = new int[pdlCount];
                // Copies pdlCount ints out of native memory, for example a count of 3 copies 12
                // bytes into a new three-element array.
                Marshal.Copy(pIniPdls, pdls, 0, pdlCount);
            }

            return error;
        }

        /// <summary>
        ///     Get delegate from the cnwiimm library.
        /// </summary>
        /// <param name="method">Interface Method.</param>
        /// <param name="type">Delegate Type.</param>
        /// <returns>Delegate, or null if the function is not found.</returns>
        private Delegate GetDelegateFromCnwiimmLib(string method, Type type)
        {
            try
            {
                // Looks up the export by its exact name in the loaded module; a missing export
                // yields null rather than an exception.
                var pAddress = NativeMethods.GetProcAddress(hCnwiimmLib, method);
                if (pAddress == IntPtr.Zero)
                {
                    return null;
                }

                // The delegate type must match the native signature, because the marshaller trusts
                // this type to build the call.
                return Marshal.GetDelegateForFunctionPointer(pAddress, type);
            }
            catch (Exception e)
            {
                CrossModelHandler.TraceLog(
                    string.Format(CultureInfo.InvariantCulture, "EPCnwiimmWrapper GetDelegateFromCnwiimmLib Exception:{0}", e),
                    "GetDelegateFromCnwiimmLib");
                throw;
            }
        }

        /// <summary>
        /// Convert CNWIIMM printer info to common printer info
        /// </summary>
        /// <param name="info">Native printer queue info.</param>
        private static ICnwiimmPrinterQueueInfo ConvertCnwiimmPrinterInfo(NativeMethods.PrinterQueueInfoList info)
        {
            // Only the queue name, port and driver version are carried over; the default and
            // printer-driver flags are already reflected in list order and filtering.
            return new EPCnwiimmPrinterFriendlyNameInfo
            {
                PrinterFriendlyName = info.QueueName,
                PortName = info.PortName,
                DriverVersion = info.DriverVersion
            };
        }
    }

    /// <summary>
    /// Printer friendly name with port name and driver version.
    /// </summary>
    [Serializable]
    public class EPCnwiimmPrinterFriendlyNameInfo : ICnwiimmPrinterQueueInfo
    {
        public string PrinterFriendlyName { get; set; }
        public string PortName { get; set; }
        public ulong DriverVersion { get; set; }
    }
}
