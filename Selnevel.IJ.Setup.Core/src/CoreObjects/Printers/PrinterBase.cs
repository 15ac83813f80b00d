using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Printers
{
    /// <summary>
    /// Shared identity data for discovered printers; subclasses decide the matching type through
    /// IsSamePrinter&lt;T&gt;.
    /// </summary>
    internal abstract class PrinterBase : IPrinter
    {
        public abstract bool IsSamePrinter(IPrinter printer);
        protected abstract bool CompareBetweenSameType(IPrinter printer);

        /// <summary>
        /// Gets the device Id.
        /// </summary>
        public string DeviceID { get; } = string.Empty;

        /// <summary>
        /// Gets the c serial.
        /// </summary>
        public string SerialNumber { get; } = string.Empty;

        /// <summary>
        /// Gets the serial last5.
        /// </summary>
        public string Last5ofSerial { get; protected set; } = string.Empty;

        /// <summary>
        /// Get or set Pdr value.
        /// </summary>
        public string Pdr { get; set; } = string.Empty;

        /// <summary>
        /// Gets printer current support code.
        /// </summary>
        public string CurrentSupportCode { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets printer GotoWeb type.
        /// </summary>
        public string GotoWebType { get; set; } = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterBase"/> class.
        /// </summary>
        /// <param name="deviceID">device id.</param>
        protected PrinterBase(string deviceID)
        {
            // A null device ID becomes empty, so comparisons never see null from this side.
            DeviceID = deviceID ?? string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterBase"/> class.
        /// </summary>
        /// <param name="deviceID">device id.</param>
        /// <param name="serialNumber">serialNumber data.</param>
        protected PrinterBase(string deviceID, string serialNumber)
            : this(deviceID)
        {
            SerialNumber = serialNumber ?? string.Empty;
            // A null serial skips this branch (null < 5 is false) and reaches the ?? fallback
            // below, which yields empty.
            if (serialNumber?.Length < 5)
            {
                Last5ofSerial = string.Empty;
            }
            else
            {
                // For "AB1234567" this gives "34567".
                Last5ofSerial = serialNumber?.Substring(serialNumber.Length - 5) ?? string.Empty;
            }
        }

        public bool? IsSupportAppSmartGS { get; set; }

        public bool? IsSupportSubscription { get; set; }

        public bool? IsSupportAutoRomUpdate { get; set; }

        /// <summary>
        /// Devices must share a device ID ignoring spaces; same kind T then uses the subclass rule,
        /// otherwise serials are compared.
        /// </summary>
        protected bool IsSamePrinter<T>(IPrinter printer)
            where T : IPrinter
        {
            if (printer == null)
            {
                return false;
            }
            // Spaces are removed on both sides, so "Model X" and "ModelX" count as the same model.
            if (printer.DeviceID?.Replace(" ", string.Empty) != DeviceID?.Replace(" ", string.Empty))
            {
                return false;
            }
            if (typeof(T).IsAssignableFrom(printer.GetType()))
            {
                return CompareBetweenSameType(printer);
            }
            // When either side is an IClsPrinter, only the last five serial characters are
            // compared.
            if (printer is IClsPrinter || this is IClsPrinter)
            {
                // A missing serial on either side counts as a match rather than a mismatch.
                if (string.IsNullOrEmpty(Last5ofSerial) || string.IsNullOrEmpty(printer.Last5ofSerial))
                {
                    return true;
                }
                return printer.Last5ofSerial == Last5ofSerial;
            }
            // Here too an unknown serial is treated as the same printer.
            if (string.IsNullOrEmpty(SerialNumber) || string.IsNullOrEmpty(printer.SerialNumber))
            {
                return true;
            }
            return printer.SerialNumber == SerialNumber;
        }
    }
}
