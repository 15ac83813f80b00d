/*
 * Exposes driver setup, default-printer, test-print, LAN-search, registry and web-manual
 * operations as one use case by forwarding each call to one of six services. The services are
 * taken from the list given to the constructor, passed through LoggerFactory.CreateAutoLogger, and
 * the returned objects are kept in readonly fields. Most methods pass arguments and results
 * through unchanged. The connection check, the start-time read and the combined manual-and-dialog
 * method add a little logic of their own. This class enforces no order between the installation
 * calls.
 */
using System;
using System.Collections.Generic;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.UseCase.DriverSetup
{
    public class DriverSetupUseCase : UseCaseBase, IDriverSetupUseCase
    {
        /// <summary>
        /// Each of these six fields is assigned once in the constructor and only read afterwards,
        /// so every method below uses the same service objects for the life of the instance.
        /// </summary>
        private readonly IDriverSetupService driverSetupService;
        private readonly ITestPrintService testPrintService;
        private readonly IDefaultPrinterService defaultPrinterService;
        private readonly ISnmpLanSearchService lanSearchService;
        private readonly IAppInfoRegisterService appInfoRegisterService;
        private readonly IWebManualService webManualService;

        /// <summary>
        /// The whole list also goes to the base class. ExtractService picks an entry by interface
        /// type, and the as cast yields null instead of throwing when the extracted object does not
        /// implement that interface.
        /// </summary>
        public DriverSetupUseCase(IEnumerable<object> serviceList)
            : base(serviceList)
        {
            driverSetupService = LoggerFactory.CreateAutoLogger<IDriverSetupService>(ExtractService(typeof(IDriverSetupService)) as IDriverSetupService);
            testPrintService = LoggerFactory.CreateAutoLogger<ITestPrintService>(ExtractService(typeof(ITestPrintService)) as ITestPrintService);
            defaultPrinterService = LoggerFactory.CreateAutoLogger<IDefaultPrinterService>(ExtractService(typeof(IDefaultPrinterService)) as IDefaultPrinterService);
            lanSearchService = LoggerFactory.CreateAutoLogger<ISnmpLanSearchService>(ExtractService(typeof(ISnmpLanSearchService)) as ISnmpLanSearchService);
            appInfoRegisterService = LoggerFactory.CreateAutoLogger<IAppInfoRegisterService>(ExtractService(typeof(IAppInfoRegisterService)) as IAppInfoRegisterService);
            webManualService = LoggerFactory.CreateAutoLogger<IWebManualService>(ExtractService(typeof(IWebManualService)) as IWebManualService);
        }

        /// <summary>
        /// The three registry setters and CreateConnectInfo forward their arguments unchanged to
        /// the app-info register service.
        /// </summary>
        public void SetRegistryInstalledDevice(string printerCategory, string deviceID, string entry, RegistryEntryType regType, string value)
        {
            appInfoRegisterService.SetRegistryInstalledDevice(printerCategory, deviceID, entry, regType, value);
        }

        public void SetRegistryInstalledSerealDevice(string printerCategory, string deviceID, string serialNumber, string entry, RegistryEntryType regType, string value)
        {
            appInfoRegisterService.SetRegistryInstalledSerealDevice(printerCategory, deviceID, serialNumber, entry, regType, value);
        }

        public void SetRegistryLatestDevice(string entry, RegistryEntryType regType, string value)
        {
            appInfoRegisterService.SetRegistryLatestDevice(entry, regType, value);
        }

        public void CreateConnectInfo(IPrinter printer)
        {
            appInfoRegisterService.CreateConnectInfo(printer);
        }

        /// <summary>
        /// InstallDriver and AfterInstallDriver are separate calls, and nothing here checks that
        /// the first ran before the second.
        /// </summary>
        public bool InstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter)
        {
            return driverSetupService.InstallDriver(drvInstaller, targetPrinter);
        }

        public bool AfterInstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter)
        {
            return driverSetupService.AfterInstallDriver(drvInstaller, targetPrinter);
        }

        public void TerminateInstaller()
        {
            driverSetupService.TerminateInstallDriver();
        }

        public void SetPrinterIconAsDefault(string targetIcon)
        {
            defaultPrinterService.SetAsDefaultPrinter(targetIcon);
        }

        /// <summary>
        /// Returns the PrinterFriendlyName property held by the driver setup service, so the result
        /// depends on that service's current state rather than on a fresh query.
        /// </summary>
        public string GetInstalledPrinterIcon()
        {
            return driverSetupService.PrinterFriendlyName;
        }

        public string GetPrinterIconAsDefault()
        {
            return defaultPrinterService.GetDefaultPrinter();
        }

        public bool SendTestPrint(string printerName)
        {
            return testPrintService.SendTestPrintData(printerName);
        }

        public bool IsAvailableDefaultPrinterSetting()
        {
            return defaultPrinterService.IsLegacyDefaultPrinterMode();
        }

        public IDrvInstaller CreateDrvInstallerInfo()
        {
            return driverSetupService.CreateDrvInstallerInfo();
        }

        /// <summary>
        /// A null argument throws ArgumentNullException before IPAddress is read. Otherwise the
        /// printer counts as reachable exactly when the search by its IP address returns a non-null
        /// result.
        /// </summary>
        public bool CheckInfraPrinterConnection(IInfraPrinter infraPrinter)
        {
            if (infraPrinter == null)
            {
                throw new ArgumentNullException("infraPrinter");
            }

            return lanSearchService.SearchInfraPrinterByIp(infraPrinter.IPAddress) != null;
        }

        public bool GetSetupStartTimeForApps(out string timeStr)
        {
            // The out value is set to empty first so callers get a defined string on the failure
            // path. For example, if the service returns false, the caller gets false and an empty
            // string.
            timeStr = string.Empty;
            string setupStartTimeForApps;

            if (appInfoRegisterService.GetSetupStartTimeForApps(out setupStartTimeForApps) == false)
            {
                return false;
            }

            timeStr = setupStartTimeForApps;
            return true;
        }

        /// <summary>
        /// The browser call runs first. If it throws, the Add Printers and Scanners call is never
        /// reached.
        /// </summary>
        public void OpenAddPrintersAndScannersAndWebManual(string url)
        {
            webManualService.OpenWebManualViaBrowser(url);
            driverSetupService.OpenAddPrintersAndScanners();
        }
    }
}
