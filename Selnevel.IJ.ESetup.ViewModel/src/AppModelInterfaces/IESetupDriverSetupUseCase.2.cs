/*
 * Declares what a driver-setup view model can ask for during the install step. It can read and
 * choose page description languages, install a driver, and run the post-install steps. It can also
 * check the printer connection and offer default-printer and test-print options. Methods that
 * return ViewProcessResult report their outcome through that value.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    public interface IESetupDriverSetupUseCase
    {
        PrinterCategory PrinterCategory { get; }

        DriverInstallProcessStep DriverInstallProcessStep { get; set; }

        string DefaultPrinterDriver { get; set; }

        /// <summary>
        /// Returns the supported list and the default through out parameters, which C# requires to
        /// be assigned on every normal return.
        /// </summary>
        ViewProcessResult GetSupportPdl(out PdlType[] pdls, out PdlType defaultPdl);

        ViewProcessResult SetSelectPdl(PdlType[] pdls);

        ViewProcessResult InstallDriver();

        string[] GetInstalledPrinterDrivers();
        
        bool IsNeedSearchForExistenceCheck();

        ViewProcessResult AfterInstallDriver();

        void TerminateInstaller();

        ViewProcessResult CheckPrinterConnection();

        void SetPrinterIconAsDefault(bool isSetInstalledIconAsDefault);

        void SendTestPrint();

        bool IsAvailableDefaultPrinterSetting();

        bool IsCheckedDefaultPrinterSetting();

        bool IsAvailableTestPrint();
    }
}
