/*
 * Public entry points for creating printer objects from USB port data or from a scanned access
 * point. Both methods can return null when the input does not describe a printer, so callers must
 * check the result.
 */
using System.Collections.Generic;
using Selnevel.EP.Setup.Core.CoreObjects.Printers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

namespace Selnevel.EP.Setup.Core.Factories
{
    public static class EPPrinterFactory
    {
        public static IPrinter CreateUsbPrinter(string deviceName, string serialNumber, string portName)
            => EPUsbPrinter.CreatePrinter(deviceName, serialNumber, portName);

        public static IPrinter CreateClsPrinter(IAccessPoint ap, List<string> supportDeviceIDList)
            => EPClsPrinter.CreatePrinter(ap, supportDeviceIDList);
    }
}
