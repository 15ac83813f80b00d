namespace Selnevel.IJ.Setup.Core.IUseCases
{
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// Use case for driver install, registry entries, default printer setting and test print.
    /// </summary>
    public interface IDriverSetupUseCase
    {
        /// <summary>
        /// Writes one entry under the installed-device key.
        /// </summary>
        void SetRegistryInstalledDevice(string printerCategory, string deviceID,
            string entry, RegistryEntryType regType, string value);

        /// <summary>
        /// Same as SetRegistryInstalledDevice, with the key further narrowed by serial number.
        /// </summary>
        void SetRegistryInstalledSerealDevice(string printerCategory, string deviceID, string serialNumber,
            string entry, RegistryEntryType regType, string value);

        /// <summary>
        /// Writes one entry under the latest-device key.
        /// </summary>
        void SetRegistryLatestDevice(string entry, RegistryEntryType regType, string value);

        /// <summary>
        /// Returns false when no setup start time is stored.
        /// </summary>
        bool GetSetupStartTimeForApps(out string timeStr);

        /// <summary>
        /// Creates the connection info for the printer.
        /// </summary>
        void CreateConnectInfo(IPrinter printer);

        /// <summary>
        /// This method advances the processing of driver setup.
        /// </summary>
        /// <param name="drvInstaller">Installed information of drivers used for installation.</param>
        /// <param name="targetPrinter">Printer to which the print driver is installed.</param>
        /// <returns>Whether the driver setup step is successful or not.</returns>
        bool InstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter);

        /// <summary>
        /// Runs the steps that follow InstallDriver.
        /// </summary>
        bool AfterInstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter);

        /// <summary>
        /// This method terminates the installer(driver installation or smart gs) launched by Setup UI.
        /// </summary>
        void TerminateInstaller();

        /// <summary>
        /// Makes the printer with the given icon the default printer.
        /// </summary>
        void SetPrinterIconAsDefault(string targetIcon);

        /// <summary>
        /// Returns the icon of the installed printer.
        /// </summary>
        string GetInstalledPrinterIcon();

        /// <summary>
        /// Returns the icon of the default printer.
        /// </summary>
        string GetPrinterIconAsDefault();

        /// <summary>
        /// Sends a test print to the named printer; returns the result.
        /// </summary>
        bool SendTestPrint(string printerName);

        /// <summary>
        /// Reports whether the default printer can be set.
        /// </summary>
        bool IsAvailableDefaultPrinterSetting();

        /// <summary>
        /// This method create instance of IDrvInstaller.
        /// </summary>
        /// <returns>Instance of IDrvInstaller.</returns>
        IDrvInstaller CreateDrvInstallerInfo();

        /// <summary>
        /// Checks whether the infra printer can be reached.
        /// </summary>
        bool CheckInfraPrinterConnection(IInfraPrinter infraPrinter);

        /// <summary>
        /// This method open "Devices and Printers" window.
        /// </summary>
        /// <param name="url">URL path.</param>
        void OpenAddPrintersAndScannersAndWebManual(string url);
    }
}
