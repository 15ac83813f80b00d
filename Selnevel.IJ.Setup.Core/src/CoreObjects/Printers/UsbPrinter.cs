/*
 * Represents a USB-attached printer identified by device name, serial number and port name.
 * CreatePrinter returns null when the device name or port name is empty, but it accepts an empty
 * or null serial. In that case PrinterBase stores an empty serial and an empty last-five value.
 * Matching passes IUsbPrinter as the same-type marker, so two USB printers compare full serial
 * numbers.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Printers
{
    internal class UsbPrinter : PrinterBase, IUsbPrinter
    {
        public string PortName { get; }

        public string InstanceID { get; }

        public UsbPrinter(string deviceName, string serialNumber, string portName)
            : base(deviceName, serialNumber)
        {
            PortName = portName;
        }

        public override bool IsSamePrinter(IPrinter printer)
        {
            return IsSamePrinter<IUsbPrinter>(printer);
        }

        public override string ToString()
        {
            return DeviceID + ":" + SerialNumber;
        }

        internal static IPrinter CreatePrinter(string deviceName, string serialNumber, string portName)
        {
            if (string.IsNullOrEmpty(deviceName) || string.IsNullOrEmpty(portName))
            {
                return null;
            }

            return new UsbPrinter(deviceName, serialNumber, portName);
        }

        protected override bool CompareBetweenSameType(IPrinter printer)
        {
            return SerialNumber == printer.SerialNumber;
        }
    }
}
