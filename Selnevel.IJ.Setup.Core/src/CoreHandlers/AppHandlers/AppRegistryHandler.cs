namespace Selnevel.IJ.Setup.Core.CoreHandlers.AppHandlers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.ICoreHandlers.IAppHandlers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// AppRegistryHandler
    /// </summary>
    internal class AppRegistryHandler : IAppRegistryHandler
    {
        /// <summary>
        /// The cnwwapi wrapper
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="AppRegistryHandler"/> class.
        /// </summary>
        /// <param name="cnwwapiWrapper">The cnwwapi wrapper.</param>
        internal AppRegistryHandler(ICnwwapiWrapper cnwwapiWrapper)
        {
            this.cnwwapiWrapper = cnwwapiWrapper;
        }

        /// <summary>
        /// Create App Installer Registry.
        /// </summary>
        /// <param name="appInstaller">The app installer.</param>
        /// <param name="subKey">The sub key.</param>
        /// <returns>The result.</returns>
        public bool CreateAppInstallRegistry(IAppInstaller appInstaller, out string subKey)
        {
            bool success = true;
            subKey = string.Empty;

            if (appInstaller == null)
            {
                return false;
            }

            subKey = this.GetAppInstallRegSubKeyName(appInstaller.AppID);
            if (string.IsNullOrEmpty(subKey))
            {
                return false;
            }

            if (this.CreateRegistrySubKey(subKey) == false)
            {
                return false;
            }

            // Each write is folded into success with &=, which does not short-circuit. Every entry
            // is attempted even after one fails, and the result is false if any single write
            // failed.
            success &= this.SetRegistry(subKey, "DEVICEID", Selnevel.IJ.Setup.Core.Properties.RegistryEntryType.REGENTRY_STRING, appInstaller.DeviceID);
            success &= this.SetRegistry(subKey, "DEVICENAME", Selnevel.IJ.Setup.Core.Properties.RegistryEntryType.REGENTRY_STRING, appInstaller.DeviceName);
            success &= this.SetRegistry(subKey, "REGION", Selnevel.IJ.Setup.Core.Properties.RegistryEntryType.REGENTRY_STRING, appInstaller.Region);
            success &= this.SetRegistry(subKey, "RESIDENCE", Selnevel.IJ.Setup.Core.Properties.RegistryEntryType.REGENTRY_STRING, appInstaller.Residence);
            // SEND_INFO_AGREE is always written as 1 here, whatever the HKCU send-info-agree
            // entries hold.
            success &= this.SetRegistry(subKey, "SEND_INFO_AGREE", Selnevel.IJ.Setup.Core.Properties.RegistryEntryType.REGENTRY_DWORD, "1");
            // Formatting with the invariant culture keeps the digits plain, so the DWORD
            // conversion in SetRegistry parses them back. For example, PrimaryLangID 17 becomes
            // "17" and is stored as DWORD 17.
            string primaryLandId = string.Format(CultureInfo.InvariantCulture, "{0}", appInstaller.PrimaryLangID);
            string subLandId = string.Format(CultureInfo.InvariantCulture, "{0}", appInstaller.SubLangID);
            success &= this.SetRegistry(subKey, "PRIMARY_LANGID", Selnevel.IJ.Setup.Core.Properties.RegistryEntryType.REGENTRY_DWORD, primaryLandId);
            success &= this.SetRegistry(subKey, "SUB_LANGID", Selnevel.IJ.Setup.Core.Properties.RegistryEntryType.REGENTRY_DWORD, subLandId);
            // The completion and reboot flags start at 0. IsSuccessInstaller and IsNeedReboot
            // treat only the value 1 as set, so anything other than 1 reads as not completed or
            // not needing a reboot.
            success &= this.SetRegistry(subKey, "APPLICATION_COMPLETED", Selnevel.IJ.Setup.Core.Properties.RegistryEntryType.REGENTRY_DWORD, "0");
            success &= this.SetRegistry(subKey, "EMERGENCY_REBOOT", Selnevel.IJ.Setup.Core.Properties.RegistryEntryType.REGENTRY_DWORD, "0");
            success &= this.SetRegistry(subKey, "REBOOT", Selnevel.IJ.Setup.Core.Properties.RegistryEntryType.REGENTRY_DWORD, "0");
            return success;
        }

        /// <summary>
        /// Delete App Install Root Registry.
        /// </summary>
        /// <returns>The result.</returns>
        public bool DeleteAppInstallRootRegistry()
        {
            string subKey = GetSubKeyFormat(RegistrySubKey.INSTALL_APPROOT);
            if (string.IsNullOrEmpty(subKey))
            {
                return false;
            }

            // The delete is skipped when the key does not exist. Its outcome is not checked, so
            // this returns true whenever the root path format is known.
            this.DeleteRegistrySubKey(subKey);
            return true;
        }

        /// <summary>
        /// Gets the is need reboot.
        /// </summary>
        /// <param name="appID">The app ID.</param>
        /// <param name="isNeedReboot">Is need reboot.</param>
        /// <returns>The result.</returns>
        public bool IsNeedReboot(string appID, out bool isNeedReboot)
        {
            string subKey = this.GetAppInstallRegSubKeyName(appID);
            isNeedReboot = false;

            uint reboot;
            bool res1 = this.cnwwapiWrapper.CnwwapiGetRegValue<uint>(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, subKey, "REBOOT", out reboot);

            uint emReboot;
            bool res2 = this.cnwwapiWrapper.CnwwapiGetRegValue<uint>(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, subKey, "EMERGENCY_REBOOT", out emReboot);

            // Both entries must be readable for a valid result. If either read fails, isNeedReboot
            // stays false and the method returns false.
            if (res1 && res2)
            {
                // Either the ordinary or the emergency flag alone is enough to require a reboot.
                if (reboot == 1u || emReboot == 1u)
                {
                    isNeedReboot = true;
                }
            }

            return res1 && res2;
        }

        /// <summary>
        /// Determines whether [is success installer] [the specified sub key].
        /// </summary>
        /// <param name="appID">The app ID.</param>
        /// <param name="isSuccess">Is success.</param>
        /// <returns>The result.</returns>
        public bool IsSuccessInstaller(string appID, out bool isSuccess)
        {
            string subKey = this.GetAppInstallRegSubKeyName(appID);
            isSuccess = false;

            uint success;
            bool res = this.cnwwapiWrapper.CnwwapiGetRegValue<uint>(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, subKey, "APPLICATION_COMPLETED", out success);

            // isSuccess is true only when the read succeeds and the stored value is exactly 1.
            if (res && success == 1u)
            {
                isSuccess = true;
            }

            return res;
        }

        /// <summary>
        /// Deletes the registry sub key.
        /// </summary>
        /// <param name="subKey">The sub key.</param>
        public void DeleteRegistrySubKey(string subKey)
        {
            if (this.cnwwapiWrapper.CnwwapiIsExistsRegKey(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, subKey))
            {
                this.cnwwapiWrapper.CnwwapiDeleteRegKey(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, subKey);
            }
        }

        /// <summary>
        /// Creates the installed device reg sub key.
        /// </summary>
        /// <param name="printerCategory">The printer category.</param>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="value">The value.</param>
        /// <returns>The result.</returns>
        public bool CreateInstalledDeviceRegSubKey(string printerCategory, string deviceID, out string value)
        {
            value = string.Empty;

            var subKey = GetSubKeyFormat(RegistrySubKey.INSTALLED_DEVICE);
            if (string.IsNullOrEmpty(subKey))
            {
                return false;
            }

            switch (printerCategory)
            {
                case "MFP":
                    // The INSTALLED_DEVICE entry is a format string, and the device ID is wrapped
                    // into a name before it fills {0}. MFP adds a " Printer" suffix and SFP does
                    // not. Any other category leaves value empty, and the method returns false
                    // without creating anything.
                    value = string.Format(CultureInfo.InvariantCulture, subKey, "Selnevel " + deviceID + " Printer");
                    break;
                case "SFP":
                    value = string.Format(CultureInfo.InvariantCulture, subKey, "Selnevel " + deviceID);
                    break;
                default:
                    break;
            }

            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            return this.CreateRegistrySubKey(value);
        }

        /// <summary>
        /// The create installed device serial registry sub key
        /// </summary>
        /// <param name="printerCategory">The printer category.</param>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="value">The value.</param>
        /// <returns>The result</returns>
        public bool CreateInstalledDeviceSerialRegSubKey(string printerCategory, string deviceID, string serialNumber, out string value)
        {
            value = string.Empty;
            string keyValue;
            if (this.CreateInstalledDeviceRegSubKey(printerCategory, deviceID, out keyValue) == false)
            {
                return false;
            }

            // The serial-number key is nested one level below the device key, so the device key is
            // created first and the serial key after it.
            value = keyValue + @"\" + serialNumber;
            return this.CreateRegistrySubKey(value);
        }

        /// <summary>
        /// Creates the latest device reg sub key.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The reesult.</returns>
        public bool CreateLatestDeviceRegSubKey(out string value)
        {
            // No empty check is made here. If the format is unknown, the empty value is passed
            // straight to CreateRegistrySubKey.
            value = GetSubKeyFormat(RegistrySubKey.LATEST_DEVICE);
            return this.CreateRegistrySubKey(value);
        }

        /// <summary>
        /// Creates the execution log reg sub key.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The reesult.</returns>
        public bool CreateExecutionLogRegSubKey(out string value)
        {
            value = GetSubKeyFormat(RegistrySubKey.EXECUTIONLOG);
            return this.CreateRegistrySubKey(value);
        }

        /// <summary>
        /// Gets the other app registry value.
        /// </summary>
        /// <param name="readRegType">Type of the read reg.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="value">String value.</param>
        /// <returns>The result.</returns>
        public bool GetOtherAppRegistryValue(ReadOnlyRegistrySubKey readRegType, string entry, out string value)
        {
            string readSubKey = GetSubKeyFormat(readRegType);
            string readvalue;
            var result = this.GetRegistryValue(readSubKey, entry, out readvalue);
            value = readvalue;
            return result;
        }

        /// <summary>
        /// Gets the other app registry value.
        /// </summary>
        /// <param name="readRegType">Type of the read reg.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="value">Unsigned int value.</param>
        /// <returns>The result.</returns>
        public bool GetOtherAppRegistryValue(ReadOnlyRegistrySubKey readRegType, string entry, out uint value)
        {
            string readSubKey = GetSubKeyFormat(readRegType);
            uint readvalue;
            var result = this.GetRegistryValue(readSubKey, entry, out readvalue);
            value = readvalue;
            return result;
        }

        /// <summary>
        /// The get send info agree registry value.
        /// </summary>
        /// <param name="readRegType">The type of send info agree entry.</param>
        /// <param name="value">Unsigned int value.</param>
        /// <returns>The result.</returns>
        public bool GetSendInfoAgreeRegistryValue(SendInfoAgreeType readRegType, out uint value)
        {
            var entryName = GetRegEntryName(readRegType);
            // The send-info-agree entries live under HKCU, so they are per user. All the other
            // entries in this class use HKLM.
            return this.GetRegistryValue(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKCU, CoreConstants.RegistryKeyForSendInfoAgree, entryName, out value);
        }

        /// <summary>
        /// The set send info agree registry  value.
        /// </summary>
        /// <param name="readRegType">The type of send info agree entry.</param>
        /// <param name="value">string value.</param>
        /// <returns>The result.</returns>
        public bool SetSendInfoAgreeRegistryValue(SendInfoAgreeType readRegType, string value)
        {
            var entryName = GetRegEntryName(readRegType);
            return this.SetRegistry(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKCU, CoreConstants.RegistryKeyForSendInfoAgree, entryName, Selnevel.IJ.Setup.Core.Properties.RegistryEntryType.REGENTRY_DWORD, value);
        }

        /// <summary>
        /// The get registry  value.
        /// </summary>
        /// <param name="subKey">The sub key.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="value">String value.</param>
        /// <returns>The result.</returns>
        public bool GetRegistryValue(string subKey, string entry, out string value)
        {
            return this.GetRegistryValue(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, subKey, entry, out value);
        }

        /// <summary>
        /// The get registry  value.
        /// </summary>
        /// <param name="subKey">The sub key.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="value">Unsigned int value.</param>
        /// <returns>The result.</returns>
        public bool GetRegistryValue(string subKey, string entry, out uint value)
        {
            return this.GetRegistryValue(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, subKey, entry, out value);
        }

        /// <summary>
        /// The set registry value.
        /// </summary>
        /// <param name="subKey">The sub key.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="entryType">The entry type.</param>
        /// <param name="value">String value.</param>
        /// <returns>The result.</returns>
        public bool SetRegistry(string subKey, string entry, RegistryEntryType entryType, string value)
        {
            return this.SetRegistry(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, subKey, entry, entryType, value);
        }

        /// <summary>
        /// Determines whether [is exist registry send info agree].
        /// </summary>
        /// <returns>The result.</returns>
        public bool IsExistRegistrySendInfoAgree()
        {
            return this.cnwwapiWrapper.CnwwapiIsExistsRegKey(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKCU, CoreConstants.RegistryKeyForSendInfoAgree);
        }

        /// <summary>
        /// The set registry.
        /// </summary>
        /// <param name="rootKey">The root key.</param>
        /// <param name="subKey">The sub key.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="entryType">The entry type.</param>
        /// <param name="value">The value.</param>
        /// <returns>The result.</returns>
        private bool SetRegistry(CnwwapiHkeyFlag rootKey, string subKey, string entry, RegistryEntryType entryType, string value)
        {
            // An empty sub key or entry name is rejected before any registry access.
            if (string.IsNullOrEmpty(subKey) || string.IsNullOrEmpty(entry))
            {
                return false;
            }

            // The key is created on demand, so a value can be written without a separate create
            // step. If neither the existence check nor the create succeeds, no value is written.
            if (this.cnwwapiWrapper.CnwwapiIsExistsRegKey(rootKey, subKey) == false &&
                this.cnwwapiWrapper.CnwwapiCreateRegKey(rootKey, subKey) == false)
            {
                return false;
            }

            bool result = false;
            if (entryType == RegistryEntryType.REGENTRY_DWORD)
            {
                try
                {
                    // DWORD values arrive as text. Non-numeric, negative or too-large text throws
                    // here, and the exception is logged and turned into false.
                    uint setValue = Convert.ToUInt32(value, CultureInfo.InvariantCulture);
                    result = this.cnwwapiWrapper.CnwwapiSetRegValue<uint>(rootKey, subKey, entry, setValue);
                }
                catch (Exception e)
                {
                    CrossModelHandler.TraceLog(e.Message);
                    return false;
                }
            }

            // An entry type other than DWORD, STRING or QWORD writes nothing, and the method
            // returns false.
            if (entryType == RegistryEntryType.REGENTRY_STRING)
            {
                result = this.cnwwapiWrapper.CnwwapiSetRegValue<string>(rootKey, subKey, entry, value);
            }

            if (entryType == RegistryEntryType.REGENTRY_QWORD)
            {
                try
                {
                    // QWORD values are parsed as a signed 64-bit number, unlike the unsigned DWORD
                    // path.
                    long setValue = Convert.ToInt64(value, CultureInfo.InvariantCulture);
                    result = this.cnwwapiWrapper.CnwwapiSetRegValue<long>(rootKey, subKey, entry, setValue);
                }
                catch (Exception e)
                {
                    CrossModelHandler.TraceLog(e.Message);
                    return false;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the registry  value.
        /// </summary>
        /// <param name="rootKey">The root key.</param>
        /// <param name="subKey">The sub key.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="value">String value.</param>
        /// <returns>The result.</returns>
        private bool GetRegistryValue(CnwwapiHkeyFlag rootKey, string subKey, string entry, out string value)
        {
            // A missing key gives an empty string and false without trying the read.
            if (this.cnwwapiWrapper.CnwwapiIsExistsRegKey(rootKey, subKey) == false)
            {
                value = string.Empty;
                return false;
            }

            string readValue;
            bool result = this.cnwwapiWrapper.CnwwapiGetRegValue<string>(rootKey, subKey, entry, out readValue);
            value = readValue;
            return result;
        }

        /// <summary>
        /// Gets the registry  value.
        /// </summary>
        /// <param name="rootKey">The root key.</param>
        /// <param name="subKey">The sub key.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="value">Unsigned int value.</param>
        /// <returns>The result.</returns>
        private bool GetRegistryValue(CnwwapiHkeyFlag rootKey, string subKey, string entry, out uint value)
        {
            // A missing key gives 0 and false without trying the read.
            if (this.cnwwapiWrapper.CnwwapiIsExistsRegKey(rootKey, subKey) == false)
            {
                value = 0;
                return false;
            }

            uint readValue;
            bool result = this.cnwwapiWrapper.CnwwapiGetRegValue<uint>(rootKey, subKey, entry, out readValue);
            value = readValue;
            return result;
        }

        /// <summary>
        /// Creates the registry sub key.
        /// </summary>
        /// <param name="subKey">The sub key.</param>
        /// <returns>The result.</returns>
        private bool CreateRegistrySubKey(string subKey)
        {
            // This succeeds if the key already exists or can be created, and it always targets
            // HKLM.
            if (this.cnwwapiWrapper.CnwwapiIsExistsRegKey(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, subKey) == false &&
                this.cnwwapiWrapper.CnwwapiCreateRegKey(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, subKey) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the application install reg sub key name.
        /// </summary>
        /// <param name="appID">The application identifier.</param>
        /// <returns>The format strings.</returns>
        private string GetAppInstallRegSubKeyName(string appID)
        {
            var subKey = string.Empty;

            string format = GetSubKeyFormat(RegistrySubKey.INSTALL_APP);
            if (string.IsNullOrEmpty(format))
            {
                return string.Empty;
            }

            // target app.
            if (appID == "EXSP" || appID == "EIR_")
            {
                // The INSTALL_APP entry is a format string whose {0} placeholder takes the app ID.
                subKey = string.Format(CultureInfo.InvariantCulture, format, appID);
            }

            return subKey;
        }

        /// <summary>
        /// Gets the sub key format.
        /// </summary>
        /// <param name="registrySub">The registry sub.</param>
        /// <returns>The format strings.</returns>
        private static string GetSubKeyFormat(RegistrySubKey registrySub)
        {
            var result = string.Empty;

            IReadOnlyDictionary<RegistrySubKey, string> sub = null;
            // The sub key paths depend on process bitness, so a 32-bit and a 64-bit process read
            // and write different path sets for the same enum value.
            if (Environment.Is64BitProcess)
            {
                sub = CoreDictionaries.RegistrySubKeyDictionary_64;
            }
            else
            {
                sub = CoreDictionaries.RegistrySubKeyDictionary_86;
            }

            // A linear scan is used in place of a keyed lookup. An enum value that is absent from
            // the dictionary gives an empty string, and callers treat that as failure.
            foreach (KeyValuePair<RegistrySubKey, string> key in sub)
            {
                if (key.Key == registrySub)
                {
                    result = key.Value;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the sub key format.
        /// </summary>
        /// <param name="registrySub">The registry sub.</param>
        /// <returns>The format strings.</returns>
        private static string GetSubKeyFormat(ReadOnlyRegistrySubKey registrySub)
        {
            var result = string.Empty;

            IReadOnlyDictionary<ReadOnlyRegistrySubKey, string> sub;
            if (Environment.Is64BitProcess)
            {
                sub = CoreDictionaries.ReadRegistrySubKeyDictionary_64;
            }
            else
            {
                sub = CoreDictionaries.ReadRegistrySubKeyDictionary_86;
            }

            foreach (KeyValuePair<ReadOnlyRegistrySubKey, string> key in sub)
            {
                if (key.Key == registrySub)
                {
                    result = key.Value;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the send info agree registry entry name.
        /// </summary>
        /// <param name="registrySub">The registry sub.</param>
        /// <returns>The format strings.</returns>
        private static string GetRegEntryName(SendInfoAgreeType registrySub)
        {
            if (CoreDictionaries.RegistrySubKeyDictionary_ForSendInfoAgree.TryGetValue(registrySub, out string entry))
            {
                return entry;
            }

            return null;
        }
    }
}
