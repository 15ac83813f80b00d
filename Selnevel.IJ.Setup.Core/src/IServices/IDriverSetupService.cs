namespace Selnevel.IJ.Setup.Core.IServices
{
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

    /// <summary>
    /// This class provides the interface of DriverSetupService.
    /// </summary>
    public interface IDriverSetupService
    {
        /// <summary>
        /// Friendly name of the printer for which the driver was set up.
        /// </summary>
        string PrinterFriendlyName { get; }

        /// <summary>
        /// This method advances the processing of driver setup.
        /// </summary>
        /// <param name="drvInstaller">Installed information of drivers used for installation.</param>
        /// <param name="targetPrinter">Printer to which the print driver is installed.</param>
        /// <returns>Whether the step of driver setup is successful or not.</returns>
        bool InstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter);

        /// <summary>
        /// Runs the steps that follow InstallDriver for the same installer and printer.
        /// </summary>
        bool AfterInstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter);

        /// <summary>
        /// This method shutdown the process launched by IJPWizard UI.
        /// </summary>
        void TerminateInstallDriver();

        /// <summary>
        /// This method creates instance of IDrvInstaller.
        /// </summary>
        /// <returns>Instance of IDrvInstaller.</returns>
        IDrvInstaller CreateDrvInstallerInfo();

        /// <summary>
        /// This method open "Devices and Printers" window.
        /// </summary>
        void OpenAddPrintersAndScanners();
    }
}
