/*
 * Represents a printer found by device ID and serial number. A serial of five characters or fewer
 * is taken as only the trailing part of a serial. In that case the device ID is matched against
 * the supported model names in shared IESetupDeviceInfo storage, and SerialNumber stays empty.
 * IsSamePrinter compares device IDs first, then accepts an equal serial or a missing one on the
 * other printer.
 */
#region using
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
#endregion

namespace Selnevel.IJ.ESetup.AppModel.ESetupObjects
{
    #region ESetupUluruPrinter
    /// <summary>
    /// Eplus can uluru printer
    /// </summary>
    public class ESetupUluruPrinter : IPrinter
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ESetupUluruPrinter"/> class.
        /// </summary>
        /// <param name="deviceID">Device Id</param>
        /// <param name="serialNumber">Serial Number</param>
        public ESetupUluruPrinter(string deviceID, string serialNumber)
        {
            // A null serial makes the lifted comparison false and takes the else branch, where
            // SerialNumber becomes null and Last5ofSerial becomes empty. Examples: "123" gives an
            // empty Last5ofSerial, and "ABCDE" gives "ABCDE".
            if (serialNumber?.Length <= 5)
            {
                this.DeviceID = FixDeviceID(deviceID, GetSupportDeviceIDList());
                // SerialNumber is left at its empty default in this branch.
                this.Last5ofSerial = serialNumber?.Length < 5 ? string.Empty : serialNumber;
            }
            else
            {
                this.DeviceID = deviceID;
                this.SerialNumber = serialNumber;
                // The length is above five here, so Substring takes the last five characters. For
                // example, "ABCDEFGH" gives "DEFGH".
                this.Last5ofSerial = serialNumber?.Substring(serialNumber.Length - 5) ?? string.Empty;
            }
        }
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets support for App smart connection (Selnevel Print,PPbox) or not.
        /// </summary>
        public bool? IsSupportAppSmartGS { get; set; }

        /// <summary>
        /// Gets printer model ID. read only, cannot be changed.
        /// </summary>
        public string DeviceID { get; } = string.Empty;

        /// <summary>
        /// Gets serial number. read only, cannot be changed.
        /// </summary>
        public string SerialNumber { get; protected set; } = string.Empty;

        /// <summary>
        /// Gets last 5 of serial number. read only, cannot be changed.
        /// </summary>
        public string Last5ofSerial { get; protected set; } = string.Empty;

        /// <summary>
        /// Gets or sets PDR.
        /// </summary>
        public string Pdr { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets current support code
        /// </summary>
        public string CurrentSupportCode { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets support subscription
        /// </summary>
        public bool? IsSupportSubscription { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether automatic ROM update is available.
        /// </summary>
        public bool? IsSupportAutoRomUpdate { get; set; }

        /// <summary>
        /// Gets or sets the go-to-web type.
        /// </summary>
        public string GotoWebType { get; set; } = string.Empty;

        #endregion

        #region public methods

        /// <summary>
        /// Check whether the same printer.
        /// </summary>
        /// <param name="printer">Printer to check</param>
        /// <returns>Is the same printer</returns>
        public bool IsSamePrinter(IPrinter printer)
        {
            // A null printer yields null for every member, so it fails here unless this DeviceID
            // is also null.
            if (printer?.DeviceID != this.DeviceID)
            {
                return false;
            }

            // Equal serials match, and this includes both sides being empty.
            if (printer?.SerialNumber == this.SerialNumber)
            {
                return true;
            }

            // A serial missing on the other printer matches any serial here. The reverse does not
            // hold: an empty serial here against a non-empty one there returns false.
            if (string.IsNullOrEmpty(printer?.SerialNumber))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Get support device id list
        /// </summary>
        /// <returns>Support device id list</returns>
        private static List<string> GetSupportDeviceIDList()
        {
            // The names come from the first device info, its first residence and that residence's
            // device list. A null at any step gives an empty list, so no device ID is rewritten.
            var supportDeviceIDList = StorageFactory
                .GetSharedInstanceAsReadOnly<IESetupDeviceInfo>().ListAllAsReadOnly()
                .FirstOrDefault()?.Residences?.FirstOrDefault()?.DeviceList?
                .Select(d => d.ModelName).ToList();
            if (supportDeviceIDList == null)
            {
                supportDeviceIDList = new List<string>();
            }

            return supportDeviceIDList;
        }

        /// <summary>
        /// Fix device id
        /// </summary>
        /// <param name="deviceID">Device id that need fix</param>
        /// <param name="supportDeviceIDList">Support device id list</param>
        /// <returns>Fixed device id</returns>
        private static string FixDeviceID(string deviceID, List<string> supportDeviceIDList)
        {
            // A blank device ID or a missing list returns the input unchanged.
            if (string.IsNullOrWhiteSpace(deviceID) || supportDeviceIDList == null)
            {
                return deviceID;
            }

            // The first item that matches in either way wins. So an earlier prefix match beats a
            // later exact match.
            foreach (var item in supportDeviceIDList)
            {
                if (!string.IsNullOrWhiteSpace(item))
                {
                    // Spaces are removed before comparing. An exact match keeps the caller's
                    // spelling, so "AB 123" and "AB123" return "AB 123".
                    if (deviceID.Replace(" ", string.Empty) == item.Replace(" ", string.Empty))
                    {
                        return deviceID;
                    }

                    // A device ID that is a prefix of a supported name is replaced by that name.
                    // For example, "AB 12" becomes "AB123 series".
                    if (item.Replace(" ", string.Empty).StartsWith(deviceID.Replace(" ", string.Empty)))
                    {
                        return item;
                    }
                }
            }

            // Without any match, the device ID is returned as received.
            return deviceID;
        }
        #endregion
    }
    #endregion
}
