/*
 * Describes a printer found as a Wi-Fi access point whose SSID follows the CLS pattern.
 * CreatePrinter parses the SSID into a device ID and a serial tail, repairs a shortened ID against
 * the supported list, and returns null when the SSID does not fit. When parsing succeeds, the
 * constructor copies the access point's radio, profile and adapter details. Identity checks go
 * through the base class, and two CLS printers match by their last five serial characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.EP.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.EP.Setup.Core.CoreObjects.Printers
{
    public class EPClsPrinter : EPPrinterBase, IClsPrinter
    {
        public string EnteredPassword { get; set; } = string.Empty;

        #region Constructors
        /// <summary>
        /// CreatePrinter calls this only after the SSID check succeeds, and that check fails for a
        /// null ap because its SSID is null.
        /// </summary>
        protected EPClsPrinter(IAccessPoint ap, string deviceID, string last5ofSerial) : base(deviceID)
        {
            Last5ofSerial = last5ofSerial;

            MacAddress = ap?.MacAddress;
            Ssid = ap.Ssid;
            // True when the access point's adapter is currently joined to this SSID. With no
            // adapter the left side is null, which never equals the non-null Ssid.
            IsConnected = ap.ConnectNic?.ConnectSsid == Ssid;
            Authentication = ap.Authentication;
            Encryption = ap.Encryption;
            SignalLevel = ap.SignalLevel;
            Channel = ap.Channel;
            Rssi = ap.Rssi;
            Frequency = ap.Frequency;
            ExistProfile = ap.ExistProfile;
            Profile = ap.Profile;
            ConnectNic = ap.ConnectNic;
        }
        #endregion

        #region IClsPrinter Implementation
        #region Properties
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

        public INic ConnectNic { get; }
        #endregion

        #region Methods

        public override bool IsSamePrinter(IPrinter printer)
        {
            // An IPv6 infrastructure printer is never treated as this printer, even if its device
            // ID and serial are the same.
            if (printer is IInfraPrinter infraPrinter && infraPrinter.IsIPv6Printer) return false;
            return IsSamePrinter<IClsPrinter>(printer);
        }

        /// <summary>
        /// For the SSID in the summary below, this gives "6MR2-0296:5W72:" followed by the MAC
        /// address.
        /// </summary>
        public override string ToString() => DeviceID + ":" + Last5ofSerial + ":" + MacAddress;
        #endregion
        #endregion

        #region Static methods

        internal static EPClsPrinter CreatePrinter(IAccessPoint ap, List<string> supportDeviceIDList)
        {
            // Returns null when ap is null, the SSID lacks the CLS marker, or parsing leaves an
            // empty serial tail or device ID.
            if (!IsClsPrinterSsid(ap?.Ssid, out var deviceID, out var last5ofSerial, supportDeviceIDList)) return null;

            return new EPClsPrinter(ap, deviceID, last5ofSerial);
        }

        /// <summary>
        /// Two CLS printers with equal device IDs match only on equal serial tails. Two empty
        /// tails, as setup SSIDs produce, also match.
        /// </summary>
        protected override bool CompareBetweenSameType(IPrinter printer)
            => Last5ofSerial == printer?.Last5ofSerial;

        /// <summary>
        /// CLS Printer SSID is the format like "CLASS_5W72_6MR2-0296"
        /// </summary>
        /// <param name="ssid">SSID</param>
        /// <param name="deviceID">DeviceID like 6MR2-0296</param>
        /// <param name="last5ofSerial">Last 5 of Serial like 5W72</param>
        /// <param name="supportDeviceIDList"></param>
        /// <returns>false: not consistent with SSID's format regulation</returns>
        private static bool IsClsPrinterSsid(string ssid, out string deviceID, out string last5ofSerial, List<string> supportDeviceIDList)
        {
            // Both outs are set to empty first, so every false return leaves them defined.
            deviceID = string.Empty;
            last5ofSerial = string.Empty;

            if (string.IsNullOrEmpty(ssid) || supportDeviceIDList == null) return false;
            // EPCoreConstants.ClsSsid reads the injected Constants, so that must be assigned
            // before any CLS scan, or this line throws.
            if (!ssid.Contains(EPCoreConstants.ClsSsid)) return false;

            // Every occurrence of the marker is removed, not only a prefix, and the rest is split
            // on underscores. If removing the marker from the summary's example leaves
            // "5W72_6MR2-0296", the split gives "5W72" and "6MR2-0296".
            string[] splittedArray = ssid?.Replace(EPCoreConstants.ClsSsid, string.Empty)
                                        ?.Split(EPCoreConstants.ClsSsidDelimiter);
            // A single part means no delimiter remained, so there is no device ID.
            if (splittedArray?.Length < 2) return false;

            last5ofSerial = splittedArray?.ElementAtOrDefault(0);
            deviceID = splittedArray?.ElementAtOrDefault(1);

            // A device ID that itself contains underscores is rebuilt by rejoining the remaining
            // parts, so "A_B_C" yields the tail "A" and the device ID "B_C".
            for (int i = 2; i < splittedArray?.Length; i++)
            {
                deviceID += EPCoreConstants.ClsSsidDelimiter.ElementAtOrDefault(0).ToString();
                deviceID += splittedArray?.ElementAtOrDefault(i);
            }

            // The device ID is repaired before the empty checks below, so a match against the
            // supported list counts.
            deviceID = FixDeviceID(deviceID, supportDeviceIDList);

            if (string.IsNullOrEmpty(last5ofSerial) || string.IsNullOrEmpty(deviceID)) return false;

            // A tail equal to ClsSerialSetup marks an SSID with no serial, so the tail is stored
            // empty. Comparisons with other printer types then treat the serial as unknown and
            // match on device ID alone.
            if (last5ofSerial == EPCoreConstants.ClsSerialSetup) last5ofSerial = string.Empty;

            return true;
        }

        /// <summary>
        /// Compares with spaces removed. An exact match keeps the parsed ID as written, while a
        /// supported ID that starts with the parsed one replaces it, so "6MR2" becomes the first
        /// listed entry that begins with "6MR2". The first hit in list order wins, and with no hit
        /// the ID is returned unchanged.
        /// </summary>
        private static string FixDeviceID(string deviceID, List<string> supportDeviceIDList)
        {
            if (string.IsNullOrWhiteSpace(deviceID) || supportDeviceIDList == null) return deviceID;

            foreach (var item in supportDeviceIDList)
            {
                if (string.IsNullOrWhiteSpace(item)) continue;

                if (deviceID.Replace(" ", string.Empty) == item.Replace(" ", string.Empty)) return deviceID;

                if (item.Replace(" ", string.Empty).StartsWith(deviceID.Replace(" ", string.Empty))) return item;
            }

            return deviceID;
        }
        #endregion
    }
}
