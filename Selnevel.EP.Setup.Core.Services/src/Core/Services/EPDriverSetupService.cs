/*
 * Installs a printer driver through a native library loaded at run time, and records each outcome
 * in shared storage. InstallDriver and AfterInstallDriver both go through CreateDrvInstance, which
 * loads the library and creates one native instance. They then run the USB or network install, or
 * the post-install step, and replace the shared IDrvInstaller store with a single result record.
 * The instance handle and the library-loaded flag are fields kept across these calls, and in the
 * shown code only TerminateInstallDriver releases them after a successful creation.
 * CreateDrvInstallerInfo fills the most recent driver selection with the package's program files
 * and, for a network printer, the print languages that printer reports.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Selnevel.EP.Setup.Core.CoreObjects.Printers;
using Selnevel.EP.Setup.Core.Factories;
using Selnevel.EP.Setup.Core.IDllWrappers;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;

namespace Selnevel.EP.Setup.Core.Services
{
    /// <summary>
    /// EP driver setup service class.
    /// </summary>
    public class EPDriverSetupService : Selnevel.IJ.Common.Core.ModelBase.ServiceBase, IDriverSetupService
    {
        /// <summary>
        /// Taken from the constructor's list as the first entry implementing IEPCnwiimmWrapper,
        /// then wrapped by LoggerFactory.CreateAutoLogger; every native call in this class goes
        /// through it.
        /// </summary>
        private readonly IEPCnwiimmWrapper cnwiimmWrapper;

        /// <summary>
        /// Path for dll x86.
        /// </summary>
        private const string LibPath_x86 = @"x86\epcnwiimm.dll";

        /// <summary>
        /// Path for dll x64.
        /// </summary>
        private const string LibPath_x64 = @"x64\epcnwiimm.dll";

        /// <summary>
        /// The kinds of file of a driver package that run, and so carry a signature.
        /// </summary>
        private static readonly string[] InstallerExtensions = { ".exe", ".dll", ".msi" };

        /// <summary>
        /// Scheme for opening the printers and scanners settings.
        /// </summary>
        private const string PrintersScannersScheme = "ms-settings:printers";

        /// <summary>
        /// True from a successful LoadLibraryCnwiimm until the matching FreeLibraryCnwiimm;
        /// TerminateInstallDriver reads it to decide whether the library still has to be freed.
        /// </summary>
        private bool isSuccessLoadLibrary;
        /// <summary>
        /// IntPtr.Zero means no instance. A non-zero handle is reused by CreateDrvInstance, so the
        /// device ID, language and path of the first successful creation stay in effect until
        /// TerminateInstallDriver resets it.
        /// </summary>
        private IntPtr instance = IntPtr.Zero;

        /// <summary>
        /// Gets the printer friendly name.
        /// </summary>
        public string PrinterFriendlyName { get; internal set; } = string.Empty;

        public EPDriverSetupService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Get cnwiim wrapper
            cnwiimmWrapper = LoggerFactory.CreateAutoLogger<IEPCnwiimmWrapper>
                (dllWrapperList.FirstOrDefault(d => d is IEPCnwiimmWrapper) as IEPCnwiimmWrapper);
        }

        /// <summary>
        /// Installs the driver.
        /// </summary>
        /// <param name="drvInstaller">Driver installer.</param>
        /// <param name="targetPrinter">Target printer.</param>
        /// <returns>true if succeeded in installing driver, otherwise false.</returns>
        public bool InstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter)
        {
            if (drvInstaller == null)
            {
                throw new ArgumentNullException(nameof(drvInstaller));
            }

            if (targetPrinter == null)
            {
                throw new ArgumentNullException(nameof(targetPrinter));
            }

            // Creates the instance only if none exists yet; on failure nothing is written to
            // storage and the method reports false.
            if (!CreateDrvInstance(drvInstaller, targetPrinter.DeviceID))
            {
                return false;
            }

            var drvInstallerInfo = EPInstallerFactory.CreateDrvInstallerInfo();

            if (drvInstallerInfo == null)
            {
                return false;
            }

            drvInstallerInfo.AppID = drvInstaller.AppID;
            drvInstallerInfo.ExePath = drvInstaller.ExePath;
            drvInstallerInfo.LangID = drvInstaller.LangID;
            drvInstallerInfo.IsGASendAgree = drvInstaller.IsGASendAgree;
            // IsSuccessInstallDriver performs the actual USB or network install, and its result is
            // also this method's return value.
            drvInstallerInfo.IsSuccess = IsSuccessInstallDriver(targetPrinter);
            // At this stage the reboot flag and printer name are not yet known; AfterInstallDriver
            // stores real values for both.
            drvInstallerInfo.IsNeedReboot = false;
            drvInstallerInfo.PrinterName = string.Empty;

            var driverInfo = StorageFactory.GetSharedInstance<IDrvInstaller>();
            // The shared store holds only the latest result: it is emptied, then given this one
            // record.
            driverInfo.RemoveAll();
            driverInfo.Add(drvInstallerInfo);

            return drvInstallerInfo.IsSuccess;
        }

        /// <summary>
        /// Executes the after install driver action.
        /// </summary>
        /// <param name="drvInstaller">Driver installer.</param>
        /// <param name="targetPrinter">Target printer.</param>
        /// <returns>true if install completed process end, otherwise false.</returns>
        public bool AfterInstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter)
        {
            if (drvInstaller == null)
            {
                throw new ArgumentNullException(nameof(drvInstaller));
            }

            if (targetPrinter == null)
            {
                throw new ArgumentNullException(nameof(targetPrinter));
            }

            // Reuses the instance left by InstallDriver while it is alive; only after
            // TerminateInstallDriver does this call create a new one from its own arguments.
            if (!CreateDrvInstance(drvInstaller, targetPrinter.DeviceID))
            {
                return false;
            }

            var drvInstallerInfo = EPInstallerFactory.CreateDrvInstallerInfo();

            if (drvInstallerInfo == null)
            {
                return false;
            }

            drvInstallerInfo.AppID = drvInstaller.AppID;
            drvInstallerInfo.ExePath = drvInstaller.ExePath;
            drvInstallerInfo.LangID = drvInstaller.LangID;
            drvInstallerInfo.IsGASendAgree = drvInstaller.IsGASendAgree;
            // Must run before the PrinterFriendlyName assignment below, because
            // IsSuccessExecuteAfterInstall clears and then sets that property; reading it first
            // would store the name from an earlier call.
            drvInstallerInfo.IsSuccess = IsSuccessExecuteAfterInstall(targetPrinter);
            // Queries the same instance; a failed query counts as no reboot needed.
            drvInstallerInfo.IsNeedReboot = IsNeedReboot();
            drvInstallerInfo.PrinterName = PrinterFriendlyName;

            var driverInfo = StorageFactory.GetSharedInstance<IDrvInstaller>();
            driverInfo.RemoveAll();
            driverInfo.Add(drvInstallerInfo);

            return drvInstallerInfo.IsSuccess;
        }

        /// <summary>
        /// Terminates the installer driver.
        /// </summary>
        public void TerminateInstallDriver()
        {
            // Destroy instance
            if (instance != IntPtr.Zero)
            {
                // The instance is destroyed before the library is freed, since destroying it is
                // itself a call into that library.
                cnwiimmWrapper.DestroyInstance(instance);
                // Resetting the handle makes a repeated call do nothing and lets CreateDrvInstance
                // start afresh.
                instance = IntPtr.Zero;
            }

            // Free library
            if (isSuccessLoadLibrary)
            {
                cnwiimmWrapper.FreeLibraryCnwiimm();
                isSuccessLoadLibrary = false;
            }
        }

        /// <summary>
        /// Creates driver installer info object for EP.
        /// <para>Set PDL infos by the API for getting PDL info.</para>
        /// </summary>
        /// <returns>Drv installer info object.</returns>
        public IDrvInstaller CreateDrvInstallerInfo()
        {
            var drvInstallerInfo = EPInstallerFactory.CreateDrvInstallerInfo();

            if (drvInstallerInfo == null)
            {
                return null;
            }

            // Uses the most recently stored printer.
            var targetPrinter = StorageFactory.GetSharedInstance<IPrinter>().ListAllAsReadOnly().LastOrDefault();
            // The most recent driver selection; without one, the returned object is left with
            // default language and path.
            var driverSelect = StorageFactory.GetSharedInstance<IESelectDriverInfo>().ListAllAsReadOnly().LastOrDefault();
            if (driverSelect == null)
            {
                return drvInstallerInfo;
            }

            // The package's programs, whose signatures are checked before the install
            // (IsInstallPackSelnevelCert); read once, from the package the selection names.
            if (driverSelect.InstallerPathList.Count == 0 && Directory.Exists(driverSelect.DriverPath))
            {
                // Collects every .exe, .dll or .msi under DriverPath, including subfolders. The
                // extension is lowercased before the check, so "Setup.EXE" is taken and
                // "readme.txt" is not. This only runs while the list is empty, so repeat calls add
                // no duplicates.
                foreach (var path in Directory.GetFiles(driverSelect.DriverPath, "*.*", SearchOption.AllDirectories)
                    .Where(f => InstallerExtensions.Contains(Path.GetExtension(f).ToLowerInvariant())))
                {
                    driverSelect.InstallerPathList.Add(path);
                }
            }

            // The print languages of the package that the network printer has, which the app
            // model merges with the printer's own (MergePdlList); a USB install takes none.
            if (targetPrinter is IInfraPrinter infraPrinter && driverSelect.PackagePdlList.Count == 0)
            {
                // Copied onto the new info object first because CreateDrvInstance reads its LangID
                // and ExePath; they are ignored if an instance already exists.
                drvInstallerInfo.LangID = driverSelect.LangID;
                drvInstallerInfo.ExePath = driverSelect.DriverPath;

                // A failure here returns null rather than the partly filled object.
                if (!CreateDrvInstance(drvInstallerInfo, targetPrinter.DeviceID))
                {
                    return null;
                }

                // Asks the printer at its IP address which print languages the package supports; a
                // non-success code returns null and leaves the selection's PDL list empty.
                if (cnwiimmWrapper.GetSupportPdl(instance, infraPrinter.IPAddressStr, out int defaultPdl, out int[] pdlList) !=
                    EPCnwiimmErrorCode.CNWIIMM_ERROR_CODE_SUCCESS)
                {
                    return null;
                }

                // PackagePdlList was empty on entry, so afterwards it holds exactly the reported
                // languages.
                foreach (var pdl in pdlList)
                {
                    driverSelect.PackagePdlList.Add(pdl);
                }

                driverSelect.PackageDefaultPdl = defaultPdl;

                var eSelectStorage = StorageFactory.GetSharedInstance<IESelectDriverInfo>();
                // The store is replaced by this one updated selection, so later reads of its last
                // entry see the PDL lists and the collected installer paths.
                eSelectStorage.RemoveAll();
                eSelectStorage.Add(driverSelect);
            }

            return drvInstallerInfo;
        }

        /// <summary>
        /// Opens add printers and scanners.
        /// </summary>
        public void OpenAddPrintersAndScanners()
        {
            // Passes the settings URI to Process.Start instead of a file path; nothing waits for
            // or checks what is started.
            Process.Start(PrintersScannersScheme);
        }

        /// <summary>
        /// Checks whether the driver was successfully installed.
        /// </summary>
        /// <param name="targetPrinter">Target printer.</param>
        /// <returns>true if succeeded in installing driver, otherwise false.</returns>
        private bool IsSuccessInstallDriver(IPrinter targetPrinter)
        {
            if (targetPrinter == null)
            {
                throw new ArgumentNullException(nameof(targetPrinter));
            }

            // Without an instance, either because CreateDrvInstance failed or
            // TerminateInstallDriver already ran, no install is attempted.
            if (instance == IntPtr.Zero)
            {
                return false;
            }

            CrossModelHandler.TraceLog(
                string.Format(CultureInfo.InvariantCulture, "EPDriverSetupService InstallDriver :{0}", instance),
                nameof(IsSuccessInstallDriver));

            // USB/Network
            if (targetPrinter is IUsbPrinter)
            {
                // USB
                if (cnwiimmWrapper.InstallDriverByUSB(instance) != EPCnwiimmErrorCode.CNWIIMM_ERROR_CODE_SUCCESS)
                {
                    return false;
                }
            }
            else
            {
                // Network
                var supportPdlList = Array.Empty<int>();
                // A network install sends the SelectedPdlList of the latest selection; with no
                // selection, an empty array and a count of 0 are passed.
                var printerSelect = StorageFactory.GetSharedInstance<IESelectDriverInfo>().ListAllAsReadOnly().LastOrDefault();
                if (printerSelect != null)
                {
                    supportPdlList = printerSelect.SelectedPdlList.ToArray();
                }

                // Every printer that is not USB takes this branch and is read as an IInfraPrinter
                // for its IP and MAC address.
                var infraPrinter = targetPrinter as IInfraPrinter;
                if (cnwiimmWrapper.InstallDriverByNetwork(
                        instance, infraPrinter.IPAddressStr, infraPrinter.MacAddress, supportPdlList, supportPdlList.Length) !=
                    EPCnwiimmErrorCode.CNWIIMM_ERROR_CODE_SUCCESS)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks whether the after install process has been success or not.
        /// </summary>
        /// <param name="targetPrinter">The target printer.</param>
        /// <returns>Returns true if succeeded in executing after install driver, otherwise false.</returns>
        private bool IsSuccessExecuteAfterInstall(IPrinter targetPrinter)
        {
            // Cleared first so any early return below leaves no name from a previous run for
            // AfterInstallDriver to store.
            PrinterFriendlyName = string.Empty;

            if (Equals(instance, IntPtr.Zero) || targetPrinter == null)
            {
                return false;
            }

            // The native step reports the print queues it created and the name of the default
            // queue.
            if (cnwiimmWrapper.ExecuteAfterInstall(instance, out var printQueueInfoList, out string defaultQueue) !=
                EPCnwiimmErrorCode.CNWIIMM_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            // If no queues are reported, the step still counts as success and the stored selection
            // is left unchanged.
            if (printQueueInfoList?.Count > 0)
            {
                var printerSelect = StorageFactory.GetSharedInstance<IESelectDriverInfo>().ListAllAsReadOnly().LastOrDefault();

                if (printerSelect == null)
                {
                    // Returns false even though the native step succeeded, because there is no
                    // selection to record the queues in.
                    return false;
                }

                printerSelect.InstalledPrinterList.Clear();
                printerSelect.DefaultPrinter = defaultQueue;
                // Starting choice is the first queue's name, which may be null; USB handling below
                // may replace it.
                PrinterFriendlyName = printQueueInfoList[0]?.PrinterFriendlyName;

                // A USB install picks the queue whose PortName equals the printer's port. For
                // example, with queues A on USB001 and B on USB002 and the printer on USB002, both
                // the name and the default become B. With no match, the first queue's name and the
                // native default stay.
                var usbPrinter = targetPrinter as IUsbPrinter;
                if (usbPrinter != null)
                {
                    foreach (var printerInfo in printQueueInfoList)
                    {
                        if (string.IsNullOrEmpty(printerInfo?.PrinterFriendlyName))
                        {
                            continue;
                        }

                        if (!(usbPrinter.PortName == printerInfo?.PortName))
                        {
                            continue;
                        }

                        PrinterFriendlyName = printerInfo.PrinterFriendlyName;
                        printerSelect.DefaultPrinter = printerInfo.PrinterFriendlyName;
                        break;
                    }

                    // Exactly one name is recorded for USB: the chosen one, even when it is null
                    // or empty because the first queue had no name.
                    printerSelect.InstalledPrinterList.Add(PrinterFriendlyName);
                }
                else
                {
                    // A network install records every named queue, while PrinterFriendlyName and
                    // the default stay as set above.
                    foreach (var printer in printQueueInfoList)
                    {
                        if (!string.IsNullOrEmpty(printer?.PrinterFriendlyName))
                        {
                            printerSelect.InstalledPrinterList.Add(printer.PrinterFriendlyName);
                        }
                    }
                }

                var printerInfoStorage = StorageFactory.GetSharedInstance<IESelectDriverInfo>();

                printerInfoStorage.RemoveAll();
                printerInfoStorage.Add(printerSelect);
            }

            return true;
        }

        /// <summary>
        /// Creates an instance of cnwiimm.
        /// </summary>
        /// <param name="drvInstaller">The driver install.</param>
        /// <param name="deviceID">Target device ID.</param>
        /// <returns>true success create instance, false otherwise.</returns>
        private bool CreateDrvInstance(IDrvInstaller drvInstaller, string deviceID)
        {
            // Keeps one instance per service; while it lives, the arguments of later calls are not
            // used.
            if (instance != IntPtr.Zero)
            {
                return true;
            }

            string dllPath;
            // The subfolder under the application base follows the process bitness, because a
            // native DLL loads only into a process of the same bitness.
            if (Environment.Is64BitProcess)
            {
                dllPath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, LibPath_x64);
            }
            else
            {
                dllPath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, LibPath_x86);
            }

            // The library is loaded again on each call that finds no instance.
            isSuccessLoadLibrary = cnwiimmWrapper.LoadLibraryCnwiimm(dllPath);

            if (!isSuccessLoadLibrary)
            {
                return false;
            }

            // A LangID of 0 falls back to the current culture name. A non-zero value is read as a
            // Windows LCID, for example 1033 gives "en-US", and an ID that names no culture makes
            // GetCultureInfo throw.
            string languageName = CultureInfo.CurrentCulture.Name;

            if (drvInstaller.LangID != 0)
            {
                languageName = CultureInfo.GetCultureInfo((int)drvInstaller.LangID)?.Name;
            }

            instance = cnwiimmWrapper.CreateInstance(
                deviceID, languageName, drvInstaller.ExePath);

            if (instance == IntPtr.Zero)
            {
                // On a failed creation the library is freed at once, so the next call starts again
                // from loading and TerminateInstallDriver has nothing left to release.
                cnwiimmWrapper.FreeLibraryCnwiimm();
                isSuccessLoadLibrary = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks whether reboot after install driver or not.
        /// </summary>
        /// <returns>true if need reboot, otherwise false.</returns>
        private bool IsNeedReboot()
        {
            // Reads the reboot flag from the current instance; any non-success code is turned into
            // false, meaning no reboot is requested.
            var result = cnwiimmWrapper.GetRebootInfo(instance, out var isNeedReboot);
            if (result != EPCnwiimmErrorCode.CNWIIMM_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            return isNeedReboot;
        }
    }
}
