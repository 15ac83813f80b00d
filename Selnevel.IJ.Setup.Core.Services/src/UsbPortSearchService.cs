using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Provides services for USB port search.
    /// </summary>
    public class UsbPortSearchService : ServiceBase, IUsbSearchService
    {
        private readonly ICnmpu3Wrapper cnmpu3Wrapper;
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="UsbPortSearchService"/> class with collection of DLL wrappers.
        /// </summary>
        /// <param name="dllWrapperList">The collection of DLL wrappers.</param>
        public UsbPortSearchService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            this.cnmpu3Wrapper = LoggerFactory.CreateAutoLogger<ICnmpu3Wrapper>(
                dllWrapperList.FirstOrDefault(d => d is ICnmpu3Wrapper) as ICnmpu3Wrapper);
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger<ICnwwapiWrapper>(
                dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        /// <summary>
        /// Gets or sets the callback action to execute when searching printer.
        /// </summary>
        public Action<IPrinter> SearchCallBackAction { get; set; }

        /// <summary>
        /// Searches USB printers.
        /// </summary>
        /// <returns>Whether search is success or not.</returns>
        public bool SearchUsbPrinters()
        {
            if (this.cnwwapiWrapper is null)
            {
                return false;
            }

            if (!this.cnwwapiWrapper.CnwwapiEnumPorts(out List<string> portNameList))
            {
                return false;
            }

            if (portNameList?.Count > 0)
            {
                foreach (string portName in portNameList)
                {
                    if (this.GetDeviceIDByPortName(portName, out string deviceIdStr) && this.IsSupporUSBDevice(deviceIdStr))
                    {
                        IPrinter printer = this.WrapCreateUsbPrinter(deviceIdStr, portName);

                        this.SearchCallBackAction.Invoke(printer);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Searches USB printers.
        /// </summary>
        /// <param name="searchTimeoutMilliSec">Parameter is not used.</param>
        /// <returns>Whether search is success or not.</returns>
        public bool SearchUsbPrinters(int searchTimeoutMilliSec)
        {
            return this.SearchUsbPrinters();
        }

        /// <summary>
        /// Searches for the specified USB printer.
        /// </summary>
        /// <param name="printer">printer to be acquired.</param>
        /// <returns>search result.</returns>
        /// <exception cref="ArgumentNullException">Thrown when 'printer' is specified null.</exception>
        public bool SearchTargetUsbPrinter(IPrinter printer)
        {
            if (printer is null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            if (this.cnwwapiWrapper is null)
            {
                return false;
            }

            if (this.cnwwapiWrapper.CnwwapiEnumPorts(out List<string> portNameList) && portNameList?.Count > 0)
            {
                foreach (string portName in portNameList)
                {
                    if (this.GetDeviceIDByPortName(portName, out string deviceIdStr) && this.IsSupporUSBDevice(deviceIdStr))
                    {
                        IPrinter findingPrinter = this.WrapCreateUsbPrinter(deviceIdStr, portName);

                        if (findingPrinter.IsSamePrinter(printer))
                        {
                            this.SearchCallBackAction.Invoke(findingPrinter);
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Searches for the specified USB printer.
        /// </summary>
        /// <param name="printer">printer to be acquired.</param>
        /// <param name="searchTimeoutMilliSec">Parameter is not used.</param>
        /// <returns>search result.</returns>
        /// <exception cref="ArgumentNullException">Thrown when 'printer' is specified null.</exception>
        public bool SearchTargetUsbPrinter(IPrinter printer, int searchTimeoutMilliSec)
        {
            return this.SearchTargetUsbPrinter(printer);
        }

        /// <summary>
        /// Wrap PrinterFacotry.CreateUsbPrinter.
        /// </summary>
        /// <param name="deviceIdStr">The deviceIdStr.</param>
        /// <param name="portName">The portName.</param>
        /// <returns>The IPrinter object.</returns>
        internal IPrinter WrapCreateUsbPrinter(string deviceIdStr, string portName)
        {
            string productName = ParseDeviceID(deviceIdStr, DeviceIDTagType.ModelName);
            string productCode = ParseDeviceID(deviceIdStr, DeviceIDTagType.ProductCode);

            return PrinterFactory.CreateUsbPrinter(productName, productCode, portName);
        }

        /// <summary>
        /// Determines whether supported USB device.
        /// </summary>
        /// <param name="deviceIDStr">The device id string.</param>
        /// <returns>Whether the device is supported or not.</returns>
        internal bool IsSupporUSBDevice(string deviceIDStr)
        {
            if (string.IsNullOrEmpty(deviceIDStr))
            {
                return false;
            }

            var commandSet = ParseDeviceID(deviceIDStr, DeviceIDTagType.CommandSet);
            if (commandSet.Contains("CHMPu"))
            {
                return true;
            }

            return false;
        }

        internal bool GetDeviceIDByPortName(string portName, out string deviceID)
        {
            deviceID = string.Empty;

            if (this.cnmpu3Wrapper is null || string.IsNullOrEmpty(portName))
            {
                return false;
            }

            var handle = this.cnmpu3Wrapper.Pu3Open();
            if (handle == IntPtr.Zero)
            {
                return false;
            }

            string url = "/selnevel/ij/command1/port1";

            bool isSuccess = false;
            if (this.cnmpu3Wrapper.Pu3SetUrl(handle, url) == Cnmpu3Error.SUCCESS
                && this.cnmpu3Wrapper.Pu3SetPortName(handle, portName) == Cnmpu3Error.SUCCESS
                && this.cnmpu3Wrapper.Pu3GetDeviceID(handle, out deviceID) == Cnmpu3Error.SUCCESS)
            {
                isSuccess = true;
            }

            this.cnmpu3Wrapper.Pu3Close(handle);

            return isSuccess;
        }

        /// <summary>
        /// Parse device ID.
        /// </summary>
        /// <param name="deviceIdStr">The device id string.</param>
        /// <param name="tagType">Tag type.</param>
        /// <returns>MDL section value.</returns>
        internal static string ParseDeviceID(string deviceIdStr, DeviceIDTagType tagType)
        {
            if (string.IsNullOrEmpty(deviceIdStr))
            {
                throw new ArgumentNullException(nameof(deviceIdStr));
            }

            string wantTag = string.Empty;
            foreach (var item in CoreDictionaries.DeviceIDTagDictionary)
            {
                if (item.Key == tagType)
                {
                    wantTag = item.Value;
                    break;
                }
            }

            if (string.IsNullOrEmpty(wantTag))
            {
                throw new ArgumentNullException(nameof(tagType));
            }

            // For Taking out 'Model' section value.
            string returnValue = string.Empty;

            // Split by semicolon.
            string[] deviceIDs = deviceIdStr.Split(';');

            foreach (var section in deviceIDs)
            {
                // Find the section including MDL tag.
                if (section.Contains(wantTag))
                {
                    // Find index of MDL tag.
                    int index = section.IndexOf(wantTag, StringComparison.Ordinal) + wantTag.Length;

                    if (index <= 0)
                    {
                        break;
                    }

                    returnValue = section.Substring(index);
                    break;
                }
            }

            return returnValue;
        }
    }
}
