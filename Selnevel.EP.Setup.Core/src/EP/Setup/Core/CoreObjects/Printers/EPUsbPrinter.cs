/*
 * Describes a printer attached over USB, identified by device name and serial number.
 * CreatePrinter returns null for an empty name or port. When no serial is given, the constructor
 * uses the port name in its place, so printers without a serial are told apart by port. Two USB
 * printers match when their device IDs and serials are equal.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

namespace Selnevel.EP.Setup.Core.CoreObjects.Printers
{
    public class EPUsbPrinter : EPPrinterBase, IUsbPrinter
    {
        #region Constructors
        public EPUsbPrinter(string deviceName, string serialNumber, string portName) : base(deviceName, serialNumber)
        {
            PortName = portName;
            
            if (string.IsNullOrEmpty(serialNumber))
            {
                // Only SerialNumber is replaced here. Last5ofSerial stays empty, because the base
                // constructor already ran with the missing serial.
                SerialNumber = portName;
            }
        }
        #endregion

        #region IUsbPrinter Implementation
        #region Properties
        public string PortName { get; }

        public string InstanceID { get; }
        #endregion

        #region Methods
        public override bool IsSamePrinter(IPrinter printer)
        {
            return IsSamePrinter<IUsbPrinter>(printer);
        }

        public override string ToString() => DeviceID + ":" + SerialNumber;
        #endregion
        #endregion

        #region Static methods

        internal static IPrinter CreatePrinter(string deviceName, string serialNumber, string portName)
        {
            if (string.IsNullOrEmpty(deviceName) || string.IsNullOrEmpty(portName))
                return null;

            return new EPUsbPrinter(deviceName, serialNumber, portName);
        }

        protected override bool CompareBetweenSameType(IPrinter printer)
        {
            return SerialNumber == printer?.SerialNumber;
        }
        #endregion
    }
}
