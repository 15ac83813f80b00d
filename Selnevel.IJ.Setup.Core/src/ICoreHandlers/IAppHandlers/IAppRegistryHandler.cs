namespace Selnevel.IJ.Setup.Core.ICoreHandlers.IAppHandlers
{
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// AppRegistryHandler Interface
    /// </summary>
    internal interface IAppRegistryHandler
    {
        /// <summary>
        /// Create App Installer Registry.
        /// </summary>
        /// <param name="appInstaller">The app installer.</param>
        /// <param name="subKey">The sub key.</param>
        /// <returns>The result.</returns>
        bool CreateAppInstallRegistry(IAppInstaller appInstaller, out string subKey);

        /// <summary>
        /// Delete App Install Root Registry.
        /// </summary>
        /// <returns>The result.</returns>
        bool DeleteAppInstallRootRegistry();

        /// <summary>
        /// Gets the is need reboot.
        /// </summary>
        /// <param name="appID">The app ID.</param>
        /// <param name="isNeedReboot">Is need reboot.</param>
        /// <returns>The result.</returns>
        bool IsNeedReboot(string appID, out bool isNeedReboot);

        /// <summary>
        /// Determines whether [is success installer] [the specified sub key].
        /// </summary>
        /// <param name="appID">The app ID.</param>
        /// <param name="isSuccess">Is success.</param>
        /// <returns>The result.</returns>
        bool IsSuccessInstaller(string appID, out bool isSuccess);

        /// <summary>
        /// Deletes the registry sub key.
        /// </summary>
        /// <param name="subKey">The sub key.</param>
        void DeleteRegistrySubKey(string subKey);

        /// <summary>
        /// Creates the installed device reg sub key.
        /// </summary>
        /// <param name="printerCategory">The printer category.</param>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="value">The value.</param>
        /// <returns>The result.</returns>
        bool CreateInstalledDeviceRegSubKey(string printerCategory, string deviceID, out string value);

        /// <summary>
        /// The create installed device serial registry sub key
        /// </summary>
        /// <param name="printerCategory">The printer category.</param>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="value">The value.</param>
        /// <returns>The result</returns>
        bool CreateInstalledDeviceSerialRegSubKey(string printerCategory, string deviceID, string serialNumber, out string value);

        /// <summary>
        /// Creates the latest device reg sub key.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The reesult.</returns>
        bool CreateLatestDeviceRegSubKey(out string value);

        /// <summary>
        /// Creates the execution log reg sub key.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The reesult.</returns>
        bool CreateExecutionLogRegSubKey(out string value);

        /// <summary>
        /// Gets the other app registry value.
        /// </summary>
        /// <param name="readRegType">Type of the read reg.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="value">String value.</param>
        /// <returns>The result.</returns>
        bool GetOtherAppRegistryValue(ReadOnlyRegistrySubKey readRegType, string entry, out string value);

        /// <summary>
        /// Gets the other app registry value.
        /// </summary>
        /// <param name="readRegType">Type of the read reg.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="value">Unsigned int value.</param>
        /// <returns>The result.</returns>
        bool GetOtherAppRegistryValue(ReadOnlyRegistrySubKey readRegType, string entry, out uint value);

        /// <summary>
        /// The get send info agree registry value.
        /// </summary>
        /// <param name="readRegType">The type of send info agree entry.</param>
        /// <param name="value">Unsigned int value.</param>
        /// <returns>The result.</returns>
        bool GetSendInfoAgreeRegistryValue(SendInfoAgreeType readRegType, out uint value);

        /// <summary>
        /// The set send info agree registry value.
        /// </summary>
        /// <param name="readRegType">The type of send info agree entry.</param>
        /// <param name="value">String value.</param>
        /// <returns>The result.</returns>
        bool SetSendInfoAgreeRegistryValue(SendInfoAgreeType readRegType, string value);

        /// <summary>
        /// The get registry  value.
        /// </summary>
        /// <param name="subKey">The sub key.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="value">String value.</param>
        /// <returns>The result.</returns>
        bool GetRegistryValue(string subKey, string entry, out string value);

        /// <summary>
        /// The get registry  value.
        /// </summary>
        /// <param name="subKey">The sub key.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="value">Unsigned int value.</param>
        /// <returns>The result.</returns>
        bool GetRegistryValue(string subKey, string entry, out uint value);

        /// <summary>
        /// The set registry value.
        /// </summary>
        /// <param name="subKey">The sub key.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="entryType">The entry type.</param>
        /// <param name="value">String value.</param>
        /// <returns>The result.</returns>
        bool SetRegistry(string subKey, string entry, RegistryEntryType entryType, string value);

        /// <summary>
        /// Determines whether [is exist registry send info agree].
        /// </summary>
        /// <returns>The result.</returns>
        bool IsExistRegistrySendInfoAgree();
    }
}
