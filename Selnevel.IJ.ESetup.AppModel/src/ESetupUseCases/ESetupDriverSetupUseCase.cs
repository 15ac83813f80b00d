/*
 * Drives driver setup for one downloaded driver package by working on records held in shared
 * StorageFactory stores. The downloaded-file list supplies the app ID and package path, the last
 * IESelectDriverInfo record carries the chosen and installed PDL lists, the stored IPrinter is the
 * target device, and ILatestXMLInfo step entries switch optional features on. Callers first
 * prepare or refresh the PDL list, may overwrite the selection, and then run InstallDriver and
 * AfterInstallDriver; each of these runs once and caches its result under its own lock. The
 * default printer in place before installation is captured so it can be restored later, the
 * outcome is written through ESetupJsonHandler, and Terminate shuts the wrapped installer down at
 * most once.
 */
namespace Selnevel.IJ.ESetup.AppModel.ESetupUseCases
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Selnevel.IJ.Common.AppModel.Base;
    using Selnevel.IJ.Common.AppModel.Properties;
    using Selnevel.IJ.Common.Core.Storage;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.ESetup.AppModel.ESetupAppModels;
    using Selnevel.IJ.ESetup.AppModel.Properties;
    using Selnevel.IJ.ESetup.Core.ICoreObjects;
    using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.ESetup.ViewModel.Properties;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.IUseCases;

    /// <summary>
    /// Device work is delegated to the wrapped IDriverSetupUseCase; this class decides when to call
    /// it and keeps the shared selection record consistent between calls.
    /// </summary>
    public sealed class ESetupDriverSetupUseCase : AppUseCaseBase, IESetupDriverSetupUseCase, IESetupCommonAction
    {
        /// <summary>
        /// Wrapped with an auto-logger in the constructor; stays null when the base UseCase does
        /// not implement IDriverSetupUseCase.
        /// </summary>
        private readonly IDriverSetupUseCase driverSetupUseCase;
        /// <summary>
        /// Each lock guards one run-once operation (InstallDriver, AfterInstallDriver,
        /// TerminateInstaller), so those three do not block one another, but repeat calls of the
        /// same operation wait for the first one to finish.
        /// </summary>
        private readonly object syncInstallDriver = new object();
        private readonly object syncPrinterSearch = new object();
        private readonly object syncQueueCreate = new object();
        private readonly object syncInstallComplete = new object();

        /// <summary>
        /// Cache filled on the first successful lookup; it stays empty, and the lookup repeats,
        /// while no file record matches the app ID.
        /// </summary>
        private string driverPath = string.Empty;
        private string appID = string.Empty;
        /// <summary>
        /// Results cached by InstallDriver and AfterInstallDriver; they are only meaningful once
        /// the matching completion flag below is true.
        /// </summary>
        private ViewProcessResult installDriverResult;
        private ViewProcessResult afterInstallDriverResult;
        /// <summary>
        /// Set to true after the first run whatever its outcome, so a later call on this instance
        /// does not retry a failed install.
        /// </summary>
        private bool isInstallDriverComplete;
        private bool isAfterInstallDriverComplete;
        private bool isTerminateInstallerComplete;
        private PrinterCategory printerCategory;

        public ESetupDriverSetupUseCase(object useCase)
            : base(useCase)
        {
            // The pattern match leaves driverSetupUseCase null when the wrapped object is some
            // other type.
            if (this.UseCase is IDriverSetupUseCase useCaseAsIDriverSetupUseCase)
            {
                this.driverSetupUseCase = LoggerFactory.CreateAutoLogger<IDriverSetupUseCase>(useCaseAsIDriverSetupUseCase);
            }
        }

        /// <summary>
        /// Copied into every installer built by CreateInstallInfo, so it must be changed before
        /// InstallDriver or AfterInstallDriver to affect them.
        /// </summary>
        public CnwiimmModeType InstallModeType { get; set; } = CnwiimmModeType.CNWIIMM_MODE_TYPE_DRIVERINST;
        /// <summary>
        /// Looked up from DriverAppDictionary by the current app ID and cached. A value other than
        /// MFP or SFP, or no match, leaves Empty; Empty is not treated as cached, so the scan repeats
        /// on every read.
        /// </summary>
        public PrinterCategory PrinterCategory
        {
            get
            {
                // Without an app ID nothing is looked up and the cached field is left untouched.
                if (string.IsNullOrEmpty(this.AppID))
                {
                    return PrinterCategory.Empty;
                }

                if (this.printerCategory != PrinterCategory.Empty)
                {
                    return this.printerCategory;
                }

                foreach (var drvAppID in AppModelDictionaries.DriverAppDictionary)
                {
                    if (this.AppID == drvAppID.Key)
                    {
                        if (drvAppID.Value == "MFP")
                        {
                            this.printerCategory = PrinterCategory.MFP;
                            break;
                        }

                        if (drvAppID.Value == "SFP")
                        {
                            this.printerCategory = PrinterCategory.SFP;
                            break;
                        }
                    }
                }

                return this.printerCategory;
            }
        }

        public DriverInstallProcessStep DriverInstallProcessStep { get; set; }

        /// <summary>
        /// Name of the default printer read back after AfterInstallDriver succeeds;
        /// SetPrinterIconAsDefault uses it to make the new queue the default.
        /// </summary>
        public string DefaultPrinterDriver { get; set; }
        /// <summary>
        /// Default printer captured before the first install. Empty means it was never captured,
        /// which also makes CanSaveDefaultPrinterSetting return false.
        /// </summary>
        private string BeforeDefPrinterIcon { get; set; } = string.Empty;

        /// <summary>
        /// Full path of the downloaded package for the current app ID, taken from the first
        /// matching downloaded-file record; empty when there is no app ID or no record.
        /// </summary>
        private string DriverPath
        {
            get
            {
                if (string.IsNullOrEmpty(this.AppID))
                {
                    return string.Empty;
                }

                if (string.IsNullOrEmpty(this.driverPath))
                {
                    var appDLSIFileInfo = StorageFactory
                            .GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>()
                            .ListAllAsReadOnly()
                            .Where(x => x.AppID == this.AppID)
                            .FirstOrDefault();
                    if (appDLSIFileInfo == null)
                    {
                        return string.Empty;
                    }

                    this.driverPath = appDLSIFileInfo.AppFileFullPath;
                }

                return this.driverPath;
            }
        }

        /// <summary>
        /// First DriverAppDictionary key that has a downloaded-file record, in dictionary
        /// enumeration order; cached once found and empty otherwise.
        /// </summary>
        private string AppID
        {
            get
            {
                if (string.IsNullOrEmpty(this.appID))
                {
                    // Every key triggers a fresh query of the shared store, so a dictionary with n
                    // entries costs up to n scans on each read while nothing is downloaded.
                    foreach (var drvAppID in AppModelDictionaries.DriverAppDictionary)
                    {
                        var appDLSIFileInfo = StorageFactory
                            .GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>()
                            .ListAllAsReadOnly()
                            .Where(x => x.AppID == drvAppID.Key)
                            .FirstOrDefault();
                        if (appDLSIFileInfo != null)
                        {
                            this.appID = appDLSIFileInfo.AppID;
                            break;
                        }
                    }
                }

                return this.appID;
            }
        }

        /// <summary>
        /// Shuts the installer down before the base cleanup; the flag inside TerminateInstaller
        /// makes this a no-op if it already ran.
        /// </summary>
        public override void Terminate()
        {
            this.TerminateInstaller();
            base.Terminate();
        }

        /// <summary>
        /// Writes the package path and language into the stored selection record, has the wrapped
        /// use case build installer info, merges the PDL lists, and returns the merged selection
        /// and default. On any failure both outputs keep their initial values, an empty array and
        /// PDL_NONE.
        /// </summary>
        public ViewProcessResult UpdateSupportPdlList(out PdlType[] pdls, out PdlType defaultPdl)
        {
            pdls = Array.Empty<PdlType>();
            defaultPdl = PdlType.PDL_NONE;

            if (string.IsNullOrEmpty(this.AppID) || string.IsNullOrEmpty(this.DriverPath))
            {
                return ViewProcessResult.FAILURE;
            }

            var selectDriverInfo = StorageFactory.
                                GetSharedInstance<IESelectDriverInfo>().
                                ListAllAsReadOnly().LastOrDefault();

            if (selectDriverInfo == null)
            {
                return ViewProcessResult.FAILURE;
            }

            // The record is updated and then stored as the only entry (RemoveAll, then Add), so
            // every later LastOrDefault read in this class sees this same record.
            selectDriverInfo.DriverPath = this.DriverPath;
            // ExeLangID is parsed as a decimal string; non-numeric text throws FormatException and
            // values above uint.MaxValue throw OverflowException.
            selectDriverInfo.LangID = Convert.ToUInt32(CommonAppModelSettings.ExeLangID, 10);
            StorageFactory.GetSharedInstance<IESelectDriverInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<IESelectDriverInfo>().Add(selectDriverInfo);

            // Only checked for null here; the installer object itself is not used further in this
            // method.
            var createInstallerInfo = this.driverSetupUseCase.CreateDrvInstallerInfo();

            if (createInstallerInfo == null)
            {
                return ViewProcessResult.FAILURE;
            }

            if (!this.MergePdlList())
            {
                return ViewProcessResult.FAILURE;
            }

            // Re-read because MergePdlList stored its record again with RemoveAll and Add.
            selectDriverInfo = StorageFactory.
                              GetSharedInstance<IESelectDriverInfo>().
                              ListAllAsReadOnly().LastOrDefault();
            // Enum.ToObject does not validate, so an int with no PdlType member comes back as an
            // undefined enum value rather than an error.
            defaultPdl = (PdlType)Enum.ToObject(typeof(PdlType), selectDriverInfo.DefaultPdl);
            pdls = new PdlType[selectDriverInfo.SelectedPdlList.Count];

            for (int i = 0; i < selectDriverInfo.SelectedPdlList.Count; i++)
            {
                pdls[i] = (PdlType)Enum.ToObject(typeof(PdlType), selectDriverInfo.SelectedPdlList[i]);
            }

            return ViewProcessResult.SUCCESS;
        }

        /// <summary>
        /// Replaces the stored selection with the given PDLs, keeping their order; an empty array
        /// leaves the selection empty. Null input or no stored record fails without touching
        /// storage.
        /// </summary>
        public ViewProcessResult SetSelectPdl(PdlType[] pdls)
        {
            if (pdls == null)
            {
                return ViewProcessResult.FAILURE;
            }

            var selectedDriverInfo = StorageFactory.
                            GetSharedInstance<IESelectDriverInfo>().
                            ListAllAsReadOnly().LastOrDefault();

            if (selectedDriverInfo == null)
            {
                return ViewProcessResult.FAILURE;
            }

            selectedDriverInfo.SelectedPdlList.Clear();

            for (int i = 0; i < pdls.Length; i++)
            {
                selectedDriverInfo.SelectedPdlList.Add((int)pdls[i]);
            }

            StorageFactory.GetSharedInstance<IESelectDriverInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<IESelectDriverInfo>().Add(selectedDriverInfo);

            return ViewProcessResult.SUCCESS;
        }

        /// <summary>
        /// Runs the install once per instance under its own lock; concurrent and later callers wait
        /// and then get the cached result. The step is set to DriverInstalling before
        /// starting and is not advanced here.
        /// </summary>
        public ViewProcessResult InstallDriver()
        {
            lock (this.syncInstallDriver)
            {
                if (!this.isInstallDriverComplete)
                {
                    this.DriverInstallProcessStep = DriverInstallProcessStep.DriverInstalling;
                    if (this.InstallDriverProcess())
                    {
                        this.installDriverResult = ViewProcessResult.SUCCESS;
                    }
                    else
                    {
                        this.installDriverResult = ViewProcessResult.FAILURE;
                    }

                    this.isInstallDriverComplete = true;
                }

                return this.installDriverResult;
            }
        }

        /// <summary>
        /// Copy of the installed printer list from the last selection record, or an empty array
        /// when there is no record or no list.
        /// </summary>
        public string[] GetInstalledPrinterDrivers()
        {
            String[] printerDriverArray = Array.Empty<String>();
            var selectDriverInfo = StorageFactory.
                            GetSharedInstance<IESelectDriverInfo>().
                            ListAllAsReadOnly().LastOrDefault();
            if (selectDriverInfo != null && selectDriverInfo.InstalledPrinterList != null)
            {
                printerDriverArray = selectDriverInfo.InstalledPrinterList.ToArray();
            }

            return printerDriverArray;
        }

        /// <summary>
        /// Same run-once pattern as InstallDriver, for the post-install stage. On success the
        /// default printer named in the selection record is kept for SetPrinterIconAsDefault; it is
        /// null when no record exists.
        /// </summary>
        public ViewProcessResult AfterInstallDriver()
        {
            lock (this.syncQueueCreate)
            {
                if (!this.isAfterInstallDriverComplete)
                {
                    if (this.AfterInstallDriverProcess())
                    {
                        this.DefaultPrinterDriver = StorageFactory.GetSharedInstance<IESelectDriverInfo>().ListAllAsReadOnly().LastOrDefault()?.DefaultPrinter;
                        this.afterInstallDriverResult = ViewProcessResult.SUCCESS;
                    }
                    else
                    {
                        this.afterInstallDriverResult = ViewProcessResult.FAILURE;
                    }

                    this.isAfterInstallDriverComplete = true;
                }
            }

            return this.afterInstallDriverResult;
        }

        /// <summary>
        /// Calls the wrapped installer's TerminateInstaller at most once and resets the step to
        /// Empty; later calls, including the one from Terminate, do nothing.
        /// </summary>
        public void TerminateInstaller()
        {
            lock (this.syncInstallComplete)
            {
                if (!this.isTerminateInstallerComplete)
                {
                    this.driverSetupUseCase.TerminateInstaller();
                    this.DriverInstallProcessStep = DriverInstallProcessStep.Empty;
                    this.isTerminateInstallerComplete = true;
                }
            }
        }

        /// <summary>
        /// Reads the reboot flag from the first stored installer record for the current app ID;
        /// returns false when there is no app ID or no record.
        /// </summary>
        public bool IsNeedReboot()
        {
            if (string.IsNullOrEmpty(this.AppID))
            {
                return false;
            }

            var isNeedReboot = false;

            var drvInstaller = StorageFactory
            .GetSharedInstanceAsReadOnly<IDrvInstaller>()
            .ListAllAsReadOnly()
            .Where(x => x.AppID == this.AppID)
            .FirstOrDefault();

            if (drvInstaller != null)
            {
                isNeedReboot = drvInstaller.IsNeedReboot;
            }

            return isNeedReboot;
        }

        /// <summary>
        /// True makes the newly created queue the default, and false restores the default captured
        /// before installation. Either branch does nothing when its name is empty, leaving the
        /// system default as it is.
        /// </summary>
        public void SetPrinterIconAsDefault(bool isSetInstalledIconAsDefault)
        {
            if (isSetInstalledIconAsDefault && !string.IsNullOrEmpty(this.DefaultPrinterDriver))
            {
                this.driverSetupUseCase.SetPrinterIconAsDefault(this.DefaultPrinterDriver);
            }
            else if (!isSetInstalledIconAsDefault && !string.IsNullOrEmpty(this.BeforeDefPrinterIcon))
            {
                this.driverSetupUseCase.SetPrinterIconAsDefault(this.BeforeDefPrinterIcon);
            }
        }

        /// <summary>
        /// Sends one test print per installed queue in the last selection record, in list order;
        /// when there is no record, nothing is printed.
        /// </summary>
        public void SendTestPrint()
        {
            var selectDriverInfo = StorageFactory.
                            GetSharedInstanceAsReadOnly<IESelectDriverInfo>().
                            ListAllAsReadOnly().LastOrDefault();

            if (selectDriverInfo == null)
            {
                return;
            }

            foreach (var printerDriver in selectDriverInfo.InstalledPrinterList)
            {
                this.driverSetupUseCase.SendTestPrint(printerDriver);
            }
        }

        /// <summary>
        /// Requires a captured previous default and support reported by the wrapped use case, then
        /// a DEFAULT_ON or DEFAULT_OFF step parameter and at least one installed queue.
        /// </summary>
        public bool IsAvailableDefaultPrinterSetting()
        {
            if (!this.CanSaveDefaultPrinterSetting())
            {
                return false;
            }

            return this.IsSupportDefaultPrinterSetting() && this.IsPrinterInstalled();
        }

        /// <summary>
        /// True only when saving is possible and the step parameter is DEFAULT_ON; DEFAULT_OFF, or
        /// no matching step, gives false.
        /// </summary>
        public bool IsCheckedDefaultPrinterSetting()
        {
            if (!this.CanSaveDefaultPrinterSetting())
            {
                return false;
            }

            return this.IsCheckedOnDefaultPrinterSetting();
        }

        /// <summary>
        /// Test print is offered only when there is an app ID, no pending reboot, a step 1000 with
        /// parameter TYPE1, and an installed queue. Example: IsNeedReboot returning true hides it
        /// even when TYPE1 is present.
        /// </summary>
        public bool IsAvailableTestPrint()
        {
            if (string.IsNullOrEmpty(this.AppID))
            {
                return false;
            }

            if (this.IsNeedReboot())
            {
                return false;
            }

            return this.IsSupportTestPrint() && this.IsPrinterInstalled();
        }

        /// <summary>
        /// Records a successful result. Restart is 1 when a reboot is needed, USB is 1 for a
        /// non-network connection and 0 otherwise, and printer name and serial come from the last
        /// stored printer, or are null when none is stored.
        /// </summary>
        public void CreateJsonForSuccess(bool isNeedReboot, bool isNetWork, string defaultPrt)
        {
            ESetupJsonHandler.SetJsonParamResult(UluruResultType.SUCCESS);
            ESetupJsonHandler.JsonParamRestart = isNeedReboot ? 1 : 0;
            ESetupJsonHandler.JsonParamUSB = isNetWork ? 0 : 1;
            ESetupJsonHandler.JsonParamTestPrint = this.IsAvailableTestPrint() ? true : false;
            var printerInfo = StorageFactory.
                            GetSharedInstance<IPrinter>().
                            ListAllAsReadOnly().LastOrDefault();

            ESetupJsonHandler.JsonParamPrtname = printerInfo?.DeviceID;
            ESetupJsonHandler.JsonParamSerialOut = printerInfo?.SerialNumber;
            ESetupJsonHandler.JsonParamPrtIconName = defaultPrt;
        }

        /// <summary>
        /// Marks the result as SETUPFAIL only when the handler reports that the setup was started
        /// by the launching application; otherwise nothing is recorded.
        /// </summary>
        public void ErrorExitAction()
        {
            if (ESetupJsonHandler.IsLaunchFromUluru)
            {
                ESetupJsonHandler.SetJsonParamResult(UluruResultType.SETUPFAIL);
            }
        }

        /// <summary>
        /// Rebuilds installer info, then runs the certificate check over the installer paths listed
        /// in the last selection record and returns that check's result.
        /// </summary>
        public bool IsInstallPackSelnevelCert()
        {
            bool isSelnevelCert = true;
            this.driverSetupUseCase.CreateDrvInstallerInfo();
            var selectDriverInfo = StorageFactory.
            GetSharedInstance<IESelectDriverInfo>().
            ListAllAsReadOnly().LastOrDefault();
            bool certCheckRsult = ESetupFileCertCheckHandler.IsSelnevelCertificate(selectDriverInfo.InstallerPathList);
            if (!certCheckRsult)
            {
                isSelnevelCert = false;
            }

            return isSelnevelCert;
        }

        /// <summary>
        /// Same preparation as the start of UpdateSupportPdlList, without building installer info
        /// or merging; returns false when the app ID, package path or selection record is missing.
        /// </summary>
        public bool InstallDriverPrepare()
        {
            if (string.IsNullOrEmpty(this.AppID) || string.IsNullOrEmpty(this.DriverPath))
            {
                return false;
            }

            var selectDriverInfo = StorageFactory.
                            GetSharedInstance<IESelectDriverInfo>().
                            ListAllAsReadOnly().LastOrDefault();

            if (selectDriverInfo == null)
            {
                return false;
            }

            selectDriverInfo.DriverPath = this.DriverPath;
            selectDriverInfo.LangID = Convert.ToUInt32(CommonAppModelSettings.ExeLangID, 10);
            StorageFactory.GetSharedInstance<IESelectDriverInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<IESelectDriverInfo>().Add(selectDriverInfo);
            return true;
        }

        /// <summary>
        /// Order matters here. The current default printer is captured before installation can
        /// change it, installer info is built, and PDLs are merged so the installer gets the final
        /// selection; only then is the driver installed. Any step returning false stops the
        /// sequence.
        /// </summary>
        private bool InstallDriverProcess()
        {
            if (string.IsNullOrEmpty(this.AppID)
                || string.IsNullOrEmpty(this.DriverPath))
            {
                return false;
            }

            // Captured only while still empty, so a value read earlier is kept.
            if (string.IsNullOrEmpty(this.BeforeDefPrinterIcon))
            {
                this.BeforeDefPrinterIcon = this.driverSetupUseCase.GetPrinterIconAsDefault();
            }

            // Last stored printer, possibly null, passed to the wrapped installer as the target
            // device.
            var printerInfo = StorageFactory.
                            GetSharedInstance<IPrinter>().
                            ListAllAsReadOnly().LastOrDefault();

            if (!this.CreateInstallInfo(out var installer))
            {
                return false;
            }

            if (!this.MergePdlList())
            {
                return false;
            }

            if (!this.driverSetupUseCase.InstallDriver(installer, printerInfo))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds fresh installer info with the same settings and hands it, with the last stored
        /// printer, to the post-install step; no PDL merge is done at this stage.
        /// </summary>
        private bool AfterInstallDriverProcess()
        {
            if (string.IsNullOrEmpty(this.AppID))
            {
                return false;
            }

            var printerInfo = StorageFactory.
                            GetSharedInstanceAsReadOnly<IPrinter>().
                            ListAllAsReadOnly().LastOrDefault();

            if (!this.CreateInstallInfo(out var installer))
            {
                return false;
            }

            if (!this.driverSetupUseCase.AfterInstallDriver(installer, printerInfo))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets installer info from the wrapped use case and fills in this instance's app ID,
        /// package path, parsed language ID and mode. Returns false, with a null installer, when
        /// none is built.
        /// </summary>
        private bool CreateInstallInfo(out IDrvInstaller installer)
        {
            installer = this.driverSetupUseCase.CreateDrvInstallerInfo();

            if (installer == null)
            {
                return false;
            }

            installer.AppID = this.AppID;
            installer.ExePath = this.DriverPath;
            installer.LangID = Convert.ToUInt32(CommonAppModelSettings.ExeLangID, 10);
            installer.ModeType = this.InstallModeType;

            return true;
        }

        /// <summary>
        /// All three are required: an app ID, a captured previous default printer, and support
        /// reported by the wrapped use case.
        /// </summary>
        private bool CanSaveDefaultPrinterSetting()
        {
            if (string.IsNullOrEmpty(this.AppID))
            {
                return false;
            }

            if (string.IsNullOrEmpty(this.BeforeDefPrinterIcon))
            {
                return false;
            }

            if (!this.driverSetupUseCase.IsAvailableDefaultPrinterSetting())
            {
                return false;
            }

            return true;
        }

        private bool IsCheckedOnDefaultPrinterSetting()
        {
            return GetDefaultPrinterSettingType() == DefaultPrinterSettingType.DEFAULT_ON;
        }

        private bool IsSupportDefaultPrinterSetting()
        {
            var type = GetDefaultPrinterSettingType();
            return type == DefaultPrinterSettingType.DEFAULT_ON
                || type == DefaultPrinterSettingType.DEFAULT_OFF;
        }

        /// <summary>
        /// Picks the step number from the first stored printer's type: 1001 for a USB printer and
        /// 1002 for any other type. With no stored printer the setting is NOTSUPPORT.
        /// </summary>
        private static DefaultPrinterSettingType GetDefaultPrinterSettingType()
        {
            var printerInfo = StorageFactory
                    .GetSharedInstanceAsReadOnly<IPrinter>()
                    .ListAllAsReadOnly()
                    .FirstOrDefault();
            if (printerInfo == null)
            {
                return DefaultPrinterSettingType.NOTSUPPORT;
            }

            DefaultPrinterSettingType type;
            if (printerInfo is IUsbPrinter)
            {
                type = ParseDefaultPrinterSettingType("1001");
            }
            else
            {
                type = ParseDefaultPrinterSettingType("1002");
            }

            return type;
        }

        /// <summary>
        /// Finds the first step with the given number in the latest XML's setup info, and that step
        /// alone decides. DEFAULT_ON and DEFAULT_OFF map to their types; any other parameter, no
        /// match, or no setup info gives NOTSUPPORT.
        /// </summary>
        private static DefaultPrinterSettingType ParseDefaultPrinterSettingType(string stepNumber)
        {
            if (string.IsNullOrEmpty(stepNumber))
            {
                return DefaultPrinterSettingType.NOTSUPPORT;
            }

            var type = DefaultPrinterSettingType.NOTSUPPORT;
            var latestXMLInfo = StorageFactory
                    .GetSharedInstanceAsReadOnly<ILatestXMLInfo>()
                    .ListAllAsReadOnly()
                    .FirstOrDefault();

            if (latestXMLInfo?.MSetupInfo is IMSetupInfo mSetupInfo)
            {
                foreach (var stepInfo in mSetupInfo.StepList)
                {
                    if (stepInfo.StepNumber == stepNumber)
                    {
                        if (stepInfo.Parameter == "DEFAULT_ON")
                        {
                            type = DefaultPrinterSettingType.DEFAULT_ON;
                            break;
                        }

                        if (stepInfo.Parameter == "DEFAULT_OFF")
                        {
                            type = DefaultPrinterSettingType.DEFAULT_OFF;
                            break;
                        }

                        // A matching step with any other parameter ends the search, so later steps
                        // with the same number are ignored.
                        break;
                    }
                }
            }

            return type;
        }

        /// <summary>
        /// Same approach for step 1000: only the first such step is checked, and only its TYPE1
        /// parameter means test print is supported.
        /// </summary>
        private bool IsSupportTestPrint()
        {
            bool isSupport = false;
            var latestXMLInfo = StorageFactory
                    .GetSharedInstanceAsReadOnly<ILatestXMLInfo>()
                    .ListAllAsReadOnly()
                    .FirstOrDefault();

            if (latestXMLInfo?.MSetupInfo is IMSetupInfo mSetupInfo)
            {
                foreach (var stepInfo in mSetupInfo.StepList)
                {
                    if (stepInfo.StepNumber == "1000")
                    {
                        if (stepInfo.Parameter == "TYPE1")
                        {
                            isSupport = true;
                        }

                        break;
                    }
                }
            }

            return isSupport;
        }

        /// <summary>
        /// True when the first selection record lists at least one installed queue; no record, or a
        /// null list, counts as none installed.
        /// </summary>
        private bool IsPrinterInstalled()
        {
            bool isInstalled = false;
            var installPrinterList = StorageFactory
                    .GetSharedInstanceAsReadOnly<IESelectDriverInfo>()
                    .ListAllAsReadOnly()
                    .FirstOrDefault()
                    ?.InstalledPrinterList;
            if ((installPrinterList?.Count ?? 0) > 0)
            {
                isInstalled = true;
            }

            return isInstalled;
        }

        /// <summary>
        /// Reconciles the user's PDL choice with what the package provides, once per stored record,
        /// and stores the result. For a USB printer it does nothing and succeeds unchanged.
        /// </summary>
        private bool MergePdlList()
        {
            var iUsbPrinter = StorageFactory
                                .GetSharedInstanceAsReadOnly<IPrinter>()
                                .ListAllAsReadOnly()
                                .FirstOrDefault();
            if (iUsbPrinter is IUsbPrinter)
            {
                return true;
            }

            var selectDriverInfo = StorageFactory.
                                    GetSharedInstance<IESelectDriverInfo>().
                                    ListAllAsReadOnly().LastOrDefault();
            if (selectDriverInfo == null)
            {
                return false;
            }

            // The flag is set before any work is done, so the merge runs at most once for a record
            // and later calls return true straight away.
            if (selectDriverInfo.IsPdlListMerged)
            {
                return true;
            }

            selectDriverInfo.IsPdlListMerged = true;
            var selectedPdlList = new List<int>();

            // The first PS or PCL variant in package order replaces a generic PCL choice, which the
            // selection holds as PDL_PCL5 (PCL XL is PCL 6); FirstOrDefault on ints yields 0 when
            // the package has none of the three.
            var packagePdl = selectDriverInfo
                 .PackagePdlList
                 .FirstOrDefault(x => (x == (int)PdlType.PDL_PS3) ||
                                      (x == (int)PdlType.PDL_PCL6) ||
                                      (x == (int)PdlType.PDL_PCL5));

            // Worked example: package [PS, FAX], selected [PCL] and default PCL give packagePdl
            // PS, selection [PS] and default PS.
            if (selectDriverInfo.SelectedPdlList.Contains((int)PdlType.PDL_PCL5))
            {
                selectDriverInfo.SelectedPdlList.Remove((int)PdlType.PDL_PCL5);
                selectDriverInfo.SelectedPdlList.Add(packagePdl);
            }

            if (selectDriverInfo.DefaultPdl == (int)PdlType.PDL_PCL5)
            {
                selectDriverInfo.DefaultPdl = packagePdl;
            }

            // An empty selection means take the whole package minus the ignored PDLs; otherwise
            // keep only the selected PDLs that the package has and that are not ignored, in
            // selection order.
            if (selectDriverInfo.SelectedPdlList.Count == 0)
            {
                selectedPdlList = selectDriverInfo.PackagePdlList.Where(x => !selectDriverInfo.IgnoredPdlList.Contains(x)).ToList();
            }
            else
            {
                selectedPdlList = selectDriverInfo.SelectedPdlList.Where(x => selectDriverInfo.PackagePdlList.Contains(x) && !selectDriverInfo.IgnoredPdlList.Contains(x)).ToList();
            }

            // If nothing is left to install, the merge fails before the record is stored again.
            if (selectedPdlList.Count < 1)
            {
                return false;
            }

            // A default outside the final list falls back to the package default, which is not
            // itself checked against the list.
            if (!selectedPdlList.Contains(selectDriverInfo.DefaultPdl))
            {
                selectDriverInfo.DefaultPdl = selectDriverInfo.PackageDefaultPdl;
            }

            // Without the dialog, only the default PDL is installed; continuing the example, [PS]
            // stays [PS].
            if (!selectDriverInfo.IsShowDialog)
            {
                selectedPdlList.Clear();
                selectedPdlList.Add(selectDriverInfo.DefaultPdl);
            }

            // FAX is appended after the filtering whenever the package has it and the record
            // supports it, so the ignored list does not remove it; the example ends as [PS, FAX].
            if (selectDriverInfo.PackagePdlList.Contains((int)PdlType.PDL_FAX)
                && selectDriverInfo.IsSupportFAX)
            {
                selectedPdlList.Add((int)PdlType.PDL_FAX);
            }

            selectDriverInfo.SelectedPdlList.Clear();
            foreach (var pdl in selectedPdlList)
            {
                selectDriverInfo.SelectedPdlList.Add(pdl);
            }

            // Stored back as the only record, so UpdateSupportPdlList and the installer read the
            // merged lists.
            StorageFactory.GetSharedInstance<IESelectDriverInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<IESelectDriverInfo>().Add(selectDriverInfo);

            return true;
        }
    }
}
