using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using System;
using System.Linq;
using System.Runtime.ExceptionServices;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Printers
{
    /// <summary>
    /// This class defines the ClsPrinter object.
    /// </summary>
    internal class ClsPrinter : PrinterBase, IClsPrinter
    {
        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Initializes a new instance of the <see cref="ClsPrinter"/> class from an access point.
        /// </summary>
        /// <param name="ap">The access point of the printer.</param>
        /// <param name="deviceID">Text of the DeviceID</param>
        /// <param name="last5ofSerial">Text of the Last 5 Serial Number.</param>
        protected ClsPrinter(IAccessPoint ap, string deviceID, string last5ofSerial)
            : base(deviceID)
        {
            // Snapshot of the access point at discovery; only IPv4AddressStr, IsConnected and
            // EnteredPassword can change afterwards.
            this.Last5ofSerial = last5ofSerial;
            this.MacAddress = ap.MacAddress;
            this.Ssid = ap.Ssid;
            // True only when the adapter the access point reports is joined to this very SSID; a
            // null ConnectNic yields false rather than throwing.
            this.IsConnected = ap.ConnectNic?.ConnectSsid == this.Ssid;
            this.Authentication = ap.Authentication;
            this.Encryption = ap.Encryption;
            this.SignalLevel = ap.SignalLevel;
            this.Channel = ap.Channel;
            this.Rssi = ap.Rssi;
            this.Frequency = ap.Frequency;
            this.ExistProfile = ap.ExistProfile;
            this.Profile = ap.Profile;
            this.ConnectNic = ap.ConnectNic;
        }

        public string IPv4AddressStr { get; set; }

        public string MacAddress { get; }

        public string Ssid { get; }

        public bool IsConnected { get; set; }

        public ApPassAuthentication Authentication { get; }

        public int Encryption { get; }

        public int SignalLevel { get; }

        public uint Channel { get; }

        public int Rssi { get; }

        public WifiFrequencyBand Frequency { get; }

        public bool ExistProfile { get; }

        public ICnwidssSetupProfileInfo Profile { get; }

        public ICoreObjects.INic ConnectNic { get; }

        /// <summary>
        /// Starts empty so callers can test for a typed password without a null check.
        /// </summary>
        public string EnteredPassword { get; set; } = string.Empty;

        public override bool IsSamePrinter(IPrinter printer)
        {
            // Identity is decided by the shared generic comparison, which for two printers of this
            // type ends in CompareBetweenSameType.
            return this.IsSamePrinter<IClsPrinter>(printer);
        }

        /// <summary>
        /// Other code depends on this exact "DeviceID:Last5ofSerial:MacAddress" layout, so the
        /// order and the colon separators must stay as they are.
        /// </summary>
        public override string ToString()
        {
            // WATCH OUT! If this function is changed, please check the where is using this function.
            return this.DeviceID + ":" + this.Last5ofSerial + ":" + this.MacAddress;
        }
        /// <summary>
        /// Factory that returns null when the SSID is null, empty or not in the setup format;
        /// callers must check for null before use.
        /// </summary>
        internal static ClsPrinter CreatePrinter(IAccessPoint ap)
        {
            if (IsClsPrinterSsid(ap?.Ssid, out var deviceID, out var last5ofSerial))
            {
                return new ClsPrinter(ap, deviceID, last5ofSerial);
            }

            return null;
        }

        /// <inheritdoc/>
        protected override bool CompareBetweenSameType(IPrinter printer)
        {
            // Two printers of this type count as the same when their serial fragments match, even
            // if MAC or SSID differ; both empty serials also count as equal.
            return this.Last5ofSerial == printer.Last5ofSerial;
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Get the Device ID from the SSID
        /// A attached printer SSID has formed as "XXX_LAST5OFSERIAL_SETUP_DEVICEID",
        /// seperating the ssid via "_SETUP_" delimiter char,
        /// the deviceID string will be in the last block.
        /// </summary>
        /// <param name="ssid">Text of the SSID.</param>
        /// <param name="deviceID">Text of the DeviceID.</param>
        /// <param name="last5ofSerial">Text of the Last 5 Serial Number.</param>
        /// <returns>True if the target printer is with the CLS SSID format.</returns>
        private static bool IsClsPrinterSsid(string ssid, out string deviceID, out string last5ofSerial)
        {
            // Outputs are set to empty first so every false return leaves them empty rather than
            // null.
            deviceID = string.Empty;
            last5ofSerial = string.Empty;
            if (string.IsNullOrEmpty(ssid))
            {
                return false;
            }

            if (!ssid.Contains(CoreConstants.ClsSsid))
            {
                return false;
            }

            // Removing the marker leaves the serial fragment and the device ID joined by the
            // delimiter; fewer than two pieces means there is nothing to split into serial and ID.
            var clsSsidSplit = ssid?.Replace(CoreConstants.ClsSsid, string.Empty)?.Split(CoreConstants.ClsSsidDelimiter);
            if (clsSsidSplit?.Length < 2)
            {
                return false;
            }

            last5ofSerial = clsSsidSplit?.ElementAtOrDefault(0);
            deviceID = clsSsidSplit?.ElementAtOrDefault(1);
            // Device IDs may themselves contain the delimiter, so every piece after the second is
            // joined back with the first delimiter character; with pieces "A", "B", "C" and
            // delimiter '_' the ID becomes "B_C".
            for (var i = 2; i < clsSsidSplit?.Length; i++)
            {
                deviceID += CoreConstants.ClsSsidDelimiter.ElementAtOrDefault(0).ToString();
                deviceID += clsSsidSplit?.ElementAtOrDefault(i);
            }

            // An empty serial or device ID, as with a leading or doubled delimiter, rejects the
            // SSID.
            if (string.IsNullOrEmpty(last5ofSerial) || string.IsNullOrEmpty(deviceID))
            {
                return false;
            }

            // A serial slot holding the placeholder constant is accepted but reported as an empty
            // serial, so such printers all compare equal by serial.
            if (last5ofSerial == CoreConstants.ClsSerialSetup)
            {
                last5ofSerial = string.Empty;
            }

            return true;
        }
    }
}
