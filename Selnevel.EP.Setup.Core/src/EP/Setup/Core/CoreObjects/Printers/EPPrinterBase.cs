/*
 * Shared state and identity rule for EP printers. The device ID is fixed at construction, and
 * subclasses set the serial and its last five characters. IsSamePrinter<T> first requires equal
 * device IDs, ignoring spaces. A printer of the same type is then judged by the subclass's
 * CompareBetweenSameType. A mixed pair compares serial tails when either side is CLS and full
 * serials otherwise, and a missing value on either side counts as a match.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

namespace Selnevel.EP.Setup.Core.CoreObjects.Printers
{
    public abstract class EPPrinterBase : IPrinter
    {
        #region Properties

        public string DeviceID { get ; } = string.Empty;

        public string SerialNumber { get; protected set; } = string.Empty;

        public string Last5ofSerial { get; protected set; } = string.Empty;

        public string Pdr { get; set; } = string.Empty;
        public string CurrentSupportCode { get; set; } = string.Empty;
        public string GotoWebType { get; set; } = string.Empty;
        #endregion

        protected EPPrinterBase(string deviceID)
        {
            // A null device ID becomes empty, so DeviceID is never null.
            DeviceID = deviceID ?? string.Empty;
        }

        protected EPPrinterBase(string deviceID, string serialNumber) :this(deviceID)
        {
            SerialNumber = serialNumber ?? string.Empty;
            // A serial shorter than five characters gives an empty tail, and "ABC123456" gives
            // "23456". A null serial passes this test and ends with an empty tail through the
            // null-coalescing fallback below.
            if (serialNumber?.Length < 5)
            {
                Last5ofSerial = string.Empty;
                return;
            }
            Last5ofSerial = serialNumber?.Substring(serialNumber.Length-5) ?? string.Empty;
        }

        public bool? IsSupportAppSmartGS { get; set; }
        public bool? IsSupportSubscription { get; set; }
        public bool? IsSupportAutoRomUpdate { get; set;}

        #region Methods
        public abstract bool IsSamePrinter(IPrinter printer);

        protected abstract bool CompareBetweenSameType(IPrinter printer);

        protected bool IsSamePrinter<T>(IPrinter printer) where T : IPrinter
        {
            if (printer == null) return false;
            // Spaces are ignored, so "ABC 100" and "ABC100" count as the same device ID.
            if (printer.DeviceID?.Replace(" ", string.Empty) != DeviceID?.Replace(" ", string.Empty)) return false;
            // Passes when the other printer implements T, letting the subclass compare by its own
            // key.
            if (typeof(T).IsAssignableFrom(printer.GetType())) return CompareBetweenSameType(printer);

            // A CLS printer knows only the serial tail, so a mixed pair with a CLS side compares
            // tails, and an empty tail on either side is taken as a match.
            if (printer is IClsPrinter || this is IClsPrinter)
            {
                if (string.IsNullOrEmpty(Last5ofSerial) || string.IsNullOrEmpty(printer.Last5ofSerial)) return true;
                return printer.Last5ofSerial == Last5ofSerial;
            }
            else
            {
                if (string.IsNullOrEmpty(SerialNumber) || string.IsNullOrEmpty(printer.SerialNumber)) return true;
                return printer.SerialNumber == SerialNumber;
            }
        }
        #endregion
    }
}
