using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.EP.Setup.Core.CoreObjects.Printers;
using Selnevel.EP.Setup.Core.Factories;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.EP.Setup.Core.Services
{
    /// <summary>
    /// Search USB printer related service.
    /// </summary>
    public class EPUsbSearchService : Selnevel.IJ.Common.Core.ModelBase.ServiceBase, IUsbSearchService
    {
        /// <summary>
        /// The CNWIIUS wrapper.
        /// </summary>
        private readonly ICnwiiusWrapper cnwiiusWrapper;

        /// <summary>
        /// The CNMPU3 wrapper.
        /// </summary>
        private readonly ICnmpu3Wrapper cnmpu3Wrapper;

        /// <summary>
        /// The CNWWAPI wrapper.
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// The manufacture string.
        /// </summary>
        private readonly string manufactureStr = "Selnevel";
        /// <summary>
        /// Makes sure only one native device query runs at a time; a search that overlaps another
        /// skips the query and does not wait.
        /// </summary>
        private readonly object lockForUsbSearch = new object();

        /// <summary>
        /// Initializes a new instance of the EPUsbSearchService class.
        /// </summary>
        /// <param name="dllWrapperList">The DLL wrapper list.</param>
        public EPUsbSearchService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Get cnwiius wrapper
            cnwiiusWrapper = LoggerFactory.CreateAutoLogger<ICnwiiusWrapper>
                (dllWrapperList.FirstOrDefault(d => d is ICnwiiusWrapper) as ICnwiiusWrapper);

            // The CNMPU3 wrapper is not checked at the search entry points; GetDeviceIDByPortName
            // returns false on each port when it is missing.
            cnmpu3Wrapper = LoggerFactory.CreateAutoLogger<ICnmpu3Wrapper>
                (dllWrapperList.FirstOrDefault(d => d is ICnmpu3Wrapper) as ICnmpu3Wrapper);

            // Get cnwwapi wrapper
            cnwwapiWrapper = LoggerFactory.CreateAutoLogger<ICnwwapiWrapper>
                (dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        /// <summary>
        /// Gets or sets the action that is called once a printer is found.
        /// </summary>
        public Action<IPrinter> SearchCallBackAction { get; set; }

        /// <summary>
        /// Searches USB printers.
        /// </summary>
        /// <returns>true if succeeded to search USB printers, otherwise false.</returns>
        public bool SearchUsbPrinters()
        {
            // A timeout of 0 means the device query is given no time limit.
            return SearchUsbPrinters(0);
        }

        /// <summary>
        /// Searches USB printers with search time limits.
        /// </summary>
        /// <param name="searchTimeoutMilliSec">timeout in millisec.</param>
        /// <returns>true if succeeded to search USB printers, otherwise false.</returns>
        public bool SearchUsbPrinters(int searchTimeoutMilliSec)
        {
            if (cnwiiusWrapper == null || cnwwapiWrapper == null)
            {
                return false;
            }

            // A search that succeeds but finds no USB device ends here. A failed, skipped or
            // timed-out query still goes on to the port enumeration.
            SearchUsbPrinterByQueryDeviceList(searchTimeoutMilliSec, out bool isSearchSuccess, out bool isDetectUsb);
            if (isSearchSuccess && !isDetectUsb)
            {
                return false;
            }

            if (!cnwwapiWrapper.CnwwapiEnumPorts(out List<string> usbPortNameList))
            {
                return false;
            }

            if (usbPortNameList?.Count > 0)
            {
                foreach (var portName in usbPortNameList)
                {
                    if (!GetDeviceIDByPortName(portName, out string deviceInfoStr))
                    {
                        continue;
                    }

                    var usbPrinter = WrapCreateUsbPrinter(deviceInfoStr, portName);
                    // The callback is called with no null check, so SearchCallBackAction must be
                    // set before searching.
                    SearchCallBackAction(usbPrinter);
                }
            }

            return true;
        }

        /// <summary>
        /// Searches target USB printer.
        /// </summary>
        /// <param name="printer">Target printer.</param>
        /// <returns>True if found the target printer, otherwise false.</returns>
        public bool SearchTargetUsbPrinter(IPrinter printer)
        {
            return SearchTargetUsbPrinter(printer, 0);
        }

        /// <summary>
        /// Searches target USB printer with search time limits
        /// </summary>
        /// <param name="printer">Target printer.</param>
        /// <param name="searchTimeoutMilliSec">timeout in millisec.</param>
        /// <returns>True if found the target printer, otherwise false.</returns>
        public bool SearchTargetUsbPrinter(IPrinter printer, int searchTimeoutMilliSec)
        {
            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            if (cnwiiusWrapper == null || cnwwapiWrapper == null)
            {
                return false;
            }

            SearchUsbPrinterByQueryDeviceList(searchTimeoutMilliSec, out bool isSearchSuccess, out bool isDetectUsb);
            if (isSearchSuccess && !isDetectUsb)
            {
                return false;
            }

            if (cnwwapiWrapper.CnwwapiEnumPorts(out List<string> usbPortNameList) && usbPortNameList?.Count > 0)
            {
                foreach (var portName in usbPortNameList)
                {
                    if (!GetDeviceIDByPortName(portName, out string deviceInfoStr))
                    {
                        continue;
                    }

                    // The as-cast gives null if the factory returns a type other than
                    // EPUsbPrinter, and the next line would then throw.
                    var usbPrinter = WrapCreateUsbPrinter(deviceInfoStr, portName) as EPUsbPrinter;
                    if (usbPrinter.IsSamePrinter(printer))
                    {
                        SearchCallBackAction(usbPrinter);
                        // Stops at the first matching port, so the callback runs at most once.
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Wraps create USB printer object.
        /// </summary>
        /// <param name="deviceIdStr">The device id string.</param>
        /// <param name="portName">The port name.</param>
        /// <returns>IPrinter object.</returns>
        internal IPrinter WrapCreateUsbPrinter(string deviceIdStr, string portName)
        {
            // Create device name
            var deviceName = ParseDeviceID(deviceIdStr, DeviceIDTagType.MDL);
            var modelName = ReplaceDeviceName(deviceName);

            string deviceId = ParseDeviceID(deviceIdStr, DeviceIDTagType.MDL);
            return EPPrinterFactory.CreateUsbPrinter(modelName, deviceId, portName);
        }

        /// <summary>
        /// Gets the device identifier by port name.
        /// </summary>
        /// <param name="portName">Name of the port.</param>
        /// <param name="deviceID">The device identifier.</param>
        /// <returns>True if succeed getting deviceID, otherwise false.</returns>
        internal bool GetDeviceIDByPortName(string portName, out string deviceID)
        {
            deviceID = string.Empty;

            if (cnmpu3Wrapper == null || string.IsNullOrEmpty(portName))
            {
                return false;
            }

            IntPtr instance = cnmpu3Wrapper.Pu3Open();

            if (instance == IntPtr.Zero)
            {
                return false;
            }

            // Fixed command path sent to the port before the device ID is read.
            var urlStr = "/selnevel/ij/command1/port1";

            bool result = false;
            // Short-circuit order: the URL and the port name must both be set before the device ID
            // is read, and a failed step skips the steps after it.
            if (cnmpu3Wrapper.Pu3SetUrl(instance, urlStr) == Cnmpu3Error.CNMPU3_ERR_SUCCESS &&
                cnmpu3Wrapper.Pu3SetPortName(instance, portName) == Cnmpu3Error.CNMPU3_ERR_SUCCESS &&
                cnmpu3Wrapper.Pu3GetDeviceID(instance, out deviceID) == Cnmpu3Error.CNMPU3_ERR_SUCCESS)
            {
                result = true;
            }

            // The handle is closed on every path after a successful open, whatever the result was.
            cnmpu3Wrapper.Pu3Close(instance);
            return result;
        }

        /// <summary>
        /// Parses the device identifier.
        /// </summary>
        /// <param name="deviceIdStr">The device identifier string.</param>
        /// <param name="tagType">Type of the tag.</param>
        /// <returns>The device identifier string.</returns>
        internal static string ParseDeviceID(string deviceIdStr, DeviceIDTagType tagType)
        {
            if (string.IsNullOrEmpty(deviceIdStr))
            {
                throw new ArgumentNullException(nameof(deviceIdStr));
            }

            // Get tag
            string tag = string.Empty;
            foreach (var pairInfo in CoreDictionaries.DeviceIDTagDictionary)
            {
                if (pairInfo.Key == tagType)
                {
                    tag = pairInfo.Value;
                    break;
                }
            }

            if (string.IsNullOrEmpty(tag))
            {
                // Thrown when the tag type has no entry in the dictionary.
                throw new ArgumentNullException(nameof(tagType));
            }

            var targetValue = string.Empty;
            // The device ID is a list of key-value pairs separated by ';'. The first pair that
            // contains the tag wins, and the value is the text after the first occurrence of the
            // tag; for example, with tag "MDL:", "MDL:AB12" gives "AB12".
            var pairList = deviceIdStr.Split(new[] { ';' });
            foreach (var pair in pairList)
            {
                if (!pair.Contains(tag))
                {
                    continue;
                }

                int startId = pair.IndexOf(tag, StringComparison.Ordinal) + tag.Length;
                // IndexOf plus the tag length is never 0 or less for a pair that contains the tag,
                // so this branch is never taken.
                if (startId <= 0)
                {
                    break;
                }

                targetValue = pair.Substring(startId);
                break;
            }

            // An empty string is returned when no pair contains the tag.
            return targetValue;
        }

        /// <summary>
        /// Searches USB printer by IJ system API.
        /// </summary>
        /// <param name="searchTimeoutMilliSec">Search timeout in millisec.</param>
        /// <param name="isSearchSuccess">The search result.</param>
        /// <param name="isDetectUsb">Detect USB communication.</param>
        private void SearchUsbPrinterByQueryDeviceList(int searchTimeoutMilliSec, out bool isSearchSuccess, out bool isDetectUsb)
        {
            bool isSuccess = false;
            bool isDetect = false;
            try
            {
                using CancellationTokenSource cts = new CancellationTokenSource();
                if (searchTimeoutMilliSec > 0)
                {
                    cts.CancelAfter(searchTimeoutMilliSec);
                }

                Task task = Task.Run(() =>
                {
                    bool lockTaken = false;
                    Monitor.TryEnter(lockForUsbSearch, 0, ref lockTaken);
                    if (!lockTaken)
                    {
                        CrossModelHandler.TraceLog("QueryDeviceList is not executed while locked");
                        return;
                    }

                    // A null model filter is passed, so the query returns all devices whose
                    // manufacturer is manufactureStr.
                    var result = cnwiiusWrapper.QueryDeviceList(null, manufactureStr, out var deviceInfoList);

                    // The flags are set only when the query succeeded; a failed query leaves both
                    // flags false.
                    if (result == CnwiiusError.CNWIIUS_ERROR_SUCCESS)
                    {
                        isSuccess = true;
                        isDetect = deviceInfoList?.Count > 0;
                    }

                    // On the paths shown, the lock is released only here; an exception thrown by
                    // QueryDeviceList would leave it held.
                    Monitor.Exit(lockForUsbSearch);
                    return;
                });

                // Busy-waits on the calling thread. With no timeout the token is never cancelled,
                // so the loop lasts as long as the task does. On timeout the task keeps running in
                // the background and still holds the lock.
                while (!task.IsCompleted)
                {
                    if (cts?.IsCancellationRequested == true)
                    {
                        CrossModelHandler.TraceLog("QueryDeviceList is timeout");
                        return;
                    }
                }
            }
            finally
            {
                // The flags are copied in finally, so they are always assigned even on a timeout
                // return, showing whatever the task had written so far.
                isSearchSuccess = isSuccess;
                isDetectUsb = isDetect;
            }
        }

        private static string ReplaceDeviceName(string deviceName)
        {
            if (string.IsNullOrEmpty(deviceName))
            {
                return deviceName;
            }

            // Falls back to the raw name when no stored device has this MDL name.
            return GetDeviceNameByMdlName(deviceName) ?? deviceName;
        }

        private static string GetDeviceNameByMdlName(string mdlName)
        {
            // Only the first stored device info and its first residence are searched.
            var rootDeviceInfo = StorageFactory.GetSharedInstanceAsReadOnly<IESetupDeviceInfo>().ListAllAsReadOnly().FirstOrDefault();

            // Get EP info
            if (rootDeviceInfo == null)
            {
                return null;
            }

            // Get residences
            var residenceList = rootDeviceInfo.Residences;

            // Get default residence
            var residenceInfo = residenceList?.FirstOrDefault();

            // Get device list
            var epDeviceList = residenceInfo?.DeviceList;

            // Get item
            return epDeviceList?
                .Where(d => d.MdlNameList.Contains(mdlName))
                .Select(d => d.ModelName)
                .FirstOrDefault();
        }
    }
}
