/*
 * Runs a printer driver installation in two phases through the cnwiimm wrapper and publishes each
 * phase's outcome to shared storage. InstallDriver and AfterInstallDriver both call
 * CreateDrvInstance, which loads the native library and opens a driver session handle kept in the
 * instance field; later calls reuse that handle. InstallDriver installs the driver, while
 * AfterInstallDriver creates a network port where needed and resolves the printer friendly name.
 * Each phase builds a fresh installer record, copies the caller's settings into it, and replaces
 * whatever the shared IDrvInstaller storage held. TerminateInstallDriver releases the session and
 * then the library.
 */
namespace Selnevel.IJ.Setup.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Common.Core.Storage;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.CoreObjects.Installers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// The Driver Setup Service.
    /// </summary>
    public class DriverSetupService : ServiceBase, IDriverSetupService
    {
        /// <summary>
        /// The Library Path(x86).
        /// </summary>
        private const string LibPath_x86 = @"LIB\cnwiimm.dll";

        /// <summary>
        /// The Library Path(x64).
        /// </summary>
        private const string LibPath_x64 = @"LIB64\cnwiimm6.dll";

        /// <summary>
        /// The Cnwiimm Wrapper.
        /// </summary>
        private readonly ICnwiimmWrapper cnwiimmWrapper;

        /// <summary>
        /// The is success load cnwiimm library.
        /// </summary>
        private bool isSuccessLoadLibrary;

        /// <summary>
        /// The handle of driver session.
        /// </summary>
        private IntPtr instance = IntPtr.Zero;

        /// <summary>
        /// Gets or sets the printer friendly name.
        /// </summary>
        public string PrinterFriendlyName { get; internal set; } = string.Empty;

        /// <summary>
        /// Initializes a new instance of the DriverSetupService Class.
        /// </summary>
        /// <param name="dllWrapperList">List of DllWrapper</param>
        public DriverSetupService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // Only the first element implementing ICnwiimmWrapper is used, wrapped for automatic
            // logging.
            this.cnwiimmWrapper = LoggerFactory.CreateAutoLogger<ICnwiimmWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwiimmWrapper) as ICnwiimmWrapper);
        }

        /// <summary>
        /// Install driver.
        /// </summary>
        /// <param name="drvInstaller">The IDrvInstaller Object.</param>
        /// <param name="targetPrinter">The target printer.</param>
        /// <returns>True if install success, false otherwise.</returns>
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

            // Reuses an already open session, so targetPrinter.DeviceID only matters when no
            // session exists yet.
            if (!this.CreateDrvInstance(drvInstaller, targetPrinter.DeviceID))
            {
                return false;
            }

            var resultInstaller = this.CreateDrvInstallerInfo();
            if (resultInstaller == null)
            {
                return false;
            }

            resultInstaller.AppID = drvInstaller.AppID;
            resultInstaller.ExePath = drvInstaller.ExePath;
            resultInstaller.LangID = drvInstaller.LangID;
            resultInstaller.IsGASendAgree = drvInstaller.IsGASendAgree;
            // Success here reflects only the driver install call; IsNeedReboot then queries the
            // same session for its reboot flag.
            resultInstaller.IsSuccess = this.IsSuccessInstallDriver(targetPrinter);
            resultInstaller.IsNeedReboot = this.IsNeedReboot();
            // The friendly name is only known after the post-install step in AfterInstallDriver,
            // so this phase records an empty name.
            resultInstaller.PrinterName = string.Empty;
            // Clearing before adding keeps exactly one record in shared storage, so readers see
            // only the latest phase's result.
            StorageFactory.GetSharedInstance<IDrvInstaller>().RemoveAll();
            StorageFactory.GetSharedInstance<IDrvInstaller>().Add(resultInstaller);

            return resultInstaller.IsSuccess;
        }

        /// <summary>
        /// After Install driver.
        /// </summary>
        /// <param name="drvInstaller">The IDrvInstaller Object.</param>
        /// <param name="targetPrinter">The target printer.</param>
        /// <returns>True if install success, false otherwise.</returns>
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

            if (!this.CreateDrvInstance(drvInstaller, targetPrinter.DeviceID))
            {
                return false;
            }

            var resultInstaller = this.CreateDrvInstallerInfo();
            if (resultInstaller == null)
            {
                return false;
            }

            resultInstaller.AppID = drvInstaller.AppID;
            resultInstaller.ExePath = drvInstaller.ExePath;
            resultInstaller.LangID = drvInstaller.LangID;
            resultInstaller.IsGASendAgree = drvInstaller.IsGASendAgree;
            // Unlike InstallDriver, success here means port creation (for network printers) and
            // the post-install step both succeeded; the call also sets PrinterFriendlyName, which
            // is read two lines below.
            resultInstaller.IsSuccess = this.IsSuccessCreatePort(targetPrinter);
            resultInstaller.IsNeedReboot = this.IsNeedReboot();
            resultInstaller.PrinterName = this.PrinterFriendlyName;
            StorageFactory.GetSharedInstance<IDrvInstaller>().RemoveAll();
            StorageFactory.GetSharedInstance<IDrvInstaller>().Add(resultInstaller);

            return resultInstaller.IsSuccess;
        }

        /// <summary>
        /// Terminate install driver.
        /// </summary>
        public void TerminateInstallDriver()
        {
            // The session is destroyed before the library is freed, and both fields are reset, so
            // a repeated call does nothing.
            if (this.instance != IntPtr.Zero)
            {
                this.cnwiimmWrapper.DestroyInstance(this.instance);
                this.instance = IntPtr.Zero;
            }

            if (this.isSuccessLoadLibrary)
            {
                this.cnwiimmWrapper.FreeLibraryCnwiimm();
                this.isSuccessLoadLibrary = false;
            }
        }

        /// <summary>
        /// Create a IDrvInstaller Object.
        /// </summary>
        /// <returns>The IDrvInstaller Object.</returns>
        public IDrvInstaller CreateDrvInstallerInfo()
        {
            var drvInstaller = new DrvInstaller();
            if (drvInstaller == null)
            {
                return null;
            }

            return drvInstaller;
        }

        /// <summary>
        /// Open Add printers and scanners.
        /// </summary>
        public void OpenAddPrintersAndScanners()
        {
            var navigateUri = CoreConstants.PrintersScannersScheme;
            // The scheme string is passed to Process.Start, which hands it to the shell to open
            // the matching system page.
            Process.Start(navigateUri);
        }

        /// <summary>
        /// check wether driver installation was successful.
        /// </summary>
        /// <param name="targetPrinter">target printer</param>
        /// <returns>True if install success, false otherwise.</returns>
        private bool IsSuccessInstallDriver(IPrinter targetPrinter)
        {
            if (targetPrinter == null)
            {
                throw new ArgumentNullException(nameof(targetPrinter));
            }

            // Without an open session there is nothing to install into.
            if (this.instance == IntPtr.Zero)
            {
                return false;
            }

            CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "DriverSetupService InstallDriver :{0}", this.instance));

            // USB printers need only the driver install; every other printer is installed together
            // with an IP address port built from its IP address and MAC address.
            if (targetPrinter is IUsbPrinter)
            {
                if (this.cnwiimmWrapper.InstallDriver(this.instance) != CnwiimmErrorCode.CNWIIMM_ERROR_CODE_SUCCESS)
                {
                    return false;
                }
            }
            else
            {
                var infraPrinter = targetPrinter as IInfraPrinter;
                var portType = CnwiimmPortType.CNWIIMM_PORT_TYPE_IPADDRESS;
                if (this.cnwiimmWrapper.InstallDriverAndCheckPortType(this.instance, infraPrinter.IPAddressStr, string.Empty, infraPrinter.MacAddress, portType, true) != CnwiimmErrorCode.CNWIIMM_ERROR_CODE_SUCCESS)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// check wether port creation was successful.
        /// </summary>
        /// <param name="targetPrinter">target printer</param>
        /// <returns>True if install success, false otherwise.</returns>
        private bool IsSuccessCreatePort(IPrinter targetPrinter)
        {
            // Cleared first so a failed attempt never leaves a name from an earlier call.
            this.PrinterFriendlyName = string.Empty;

            if (this.instance == IntPtr.Zero || targetPrinter == null)
            {
                return false;
            }

            // Only network printers get a port created here; USB printers go straight to the
            // post-install step.
            var infraPrinter = targetPrinter as IInfraPrinter;
            if (infraPrinter != null)
            {
                var portType = CnwiimmPortType.CNWIIMM_PORT_TYPE_IPADDRESS;
                if (this.cnwiimmWrapper.CreateNetworkPort(this.instance, infraPrinter.IPAddressStr, string.Empty, infraPrinter.MacAddress, portType, true) != CnwiimmErrorCode.CNWIIMM_ERROR_CODE_SUCCESS)
                {
                    return false;
                }
            }

            List<ICnwiimmPrinterQueueInfo> printerQueueInfoList = null;
            // The post-install step reports the print queues it produced for the session.
            if (this.cnwiimmWrapper.ExecuteAfterInstallAndCreatePort(this.instance, true, out printerQueueInfoList) != CnwiimmErrorCode.CNWIIMM_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            if (printerQueueInfoList?.Count > 0)
            {
                // Defaults to the first queue's name; for USB printers the loop below overrides it
                // with the first queue whose name is non-empty and whose port equals the printer's
                // PortName. Example: queues A on USB001 and B on USB002 with PortName USB002 give
                // B; with no match the name stays A.
                this.PrinterFriendlyName = printerQueueInfoList[0]?.PrinterFriendlyName;

                var usbPrinter = targetPrinter as IUsbPrinter;
                if (usbPrinter != null)
                {
                    foreach (var printerQueueInfo in printerQueueInfoList)
                    {
                        if (string.IsNullOrEmpty(printerQueueInfo?.PrinterFriendlyName))
                        {
                            continue;
                        }

                        if (usbPrinter.PortName != printerQueueInfo?.PortName)
                        {
                            continue;
                        }

                        this.PrinterFriendlyName = printerQueueInfo.PrinterFriendlyName;
                        break;
                    }
                }
            }

            // Returns true even when no queues were reported, in which case PrinterFriendlyName
            // remains empty.
            return true;
        }

        /// <summary>
        /// Create driver session instance.
        /// </summary>
        /// <param name="drvInstaller">IDrvInstaller Object.</param>
        /// <param name="deviceID">Device ID of target printer.</param>
        /// <returns>True if create success, false otherwise.</returns>
        private bool CreateDrvInstance(IDrvInstaller drvInstaller, string deviceID)
        {
            // An open session short-circuits here, so the library path and settings of a later
            // drvInstaller are not applied.
            if (this.instance != IntPtr.Zero)
            {
                return true;
            }

            string dllPath;
            // The native library must match the process bitness: 64-bit processes load
            // LIB64\cnwiimm6.dll under ExePath, others LIB\cnwiimm.dll.
            if (Environment.Is64BitProcess)
            {
                dllPath = Path.Combine(drvInstaller.ExePath, LibPath_x64);
            }
            else
            {
                dllPath = Path.Combine(drvInstaller.ExePath, LibPath_x86);
            }

            // The flag records the load so TerminateInstallDriver knows whether to free the
            // library.
            this.isSuccessLoadLibrary = this.cnwiimmWrapper.LoadLibraryCnwiimm(dllPath);
            if (!this.isSuccessLoadLibrary)
            {
                return false;
            }

            this.instance = this.cnwiimmWrapper.CreateInstance(
                drvInstaller.ExePath,
                deviceID,
                true,
                drvInstaller.IsGASendAgree,
                drvInstaller.LangID);
            // If no session is created the library is unloaded at once, leaving nothing for
            // TerminateInstallDriver to release and letting the next call start over.
            if (this.instance == IntPtr.Zero)
            {
                this.cnwiimmWrapper.FreeLibraryCnwiimm();
                this.isSuccessLoadLibrary = false;
                return false;
            }

            // The mode type from the caller is applied to each newly created session; its return
            // value is not checked.
            this.cnwiimmWrapper.SetModeType(this.instance, drvInstaller.ModeType);

            return true;
        }

        /// <summary>
        /// Determines whether need reboot.
        /// </summary>
        /// <returns>Bool.</returns>
        private bool IsNeedReboot()
        {
            bool needReboot;
            // Any error from the reboot query is read as no reboot needed.
            if (this.cnwiimmWrapper.GetRebootInfo(this.instance, out needReboot) != CnwiimmErrorCode.CNWIIMM_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            return needReboot;
        }
    }
}
