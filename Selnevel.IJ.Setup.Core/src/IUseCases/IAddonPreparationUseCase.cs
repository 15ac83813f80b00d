namespace Selnevel.IJ.Setup.Core.IUseCases
{
    using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// Use case for the steps after driver setup: EIR, AWI, shortcuts and the matching registry
    /// entries.
    /// </summary>
    public interface IAddonPreparationUseCase
    {
        /// <summary>
        /// This method jumps to the specified URL.
        /// </summary>
        /// <param name="url">URL path.</param>
        void OpenEndWebsite(string url);
        /// <summary>
        /// This method creates the shortcut in specified folder with the specified file name.
        /// </summary>
        /// <param name="urlPath">URL path.</param>
        /// <param name="fileName">File name.</param>
        void CreateDesktopShortcut(string urlPath, string fileName);
        /// <summary>
        /// This method creates the shortcut in specified folder with the specified file name.
        /// </summary>
        /// <param name="urlPath">URL path.</param>
        /// <param name="folderName">Folder Name.</param>
        /// <param name="fileName">File name.</param>
        void CreateStartmenuShortcut(string urlPath, string folderName, string fileName);

        /// <summary>
        /// This method controls EIR.
        /// </summary>
        /// <param name="installer">Installation information.</param>
        /// <returns>Setup result.</returns>
        bool InstallEIR(IAppInstaller installer);

        /// <summary>
        /// This method checks whether EIR is needed to run.
        /// </summary>
        /// <returns>The result of the check as to whether EIR needs to be run.</returns>
        bool IsNeedExecuteEIR();

        /// <summary>
        /// This method gets the path where EIR can be executed.
        /// </summary>
        /// <param name="path">The executable path.</param>
        /// <returns>The result of the process to get the EIR executable path.</returns>
        bool GetEIRExecutePath(out string path);

        /// <summary>
        /// This method ends with the silent mode and executes EIR.
        /// </summary>
        /// <param name="appInfo">EIR execute info.</param>
        /// <returns>EIR executed result.</returns>
        bool ExecuteEIR_SilentMode(IEIRExecuteInfo appInfo);

        /// <summary>
        /// This method ends with the browser mode and executes EIR.
        /// </summary>
        /// <param name="appInfo">EIR execute info.</param>
        /// <returns>EIR executed result.</returns>
        bool ExecuteEIR_OpenBrowser(IEIRExecuteInfo appInfo);

        /// <summary>
        /// This method communicates with ExePack and executes Auto Web Install.
        /// </summary>
        /// <param name="appInfo">Keep the AWI execution path information.</param>
        /// <returns>AWI execution result.</returns>
        bool ExecuteAWI(IAppExecuteInfo appInfo);

        /// <summary>
        /// Creates the connection info for the given printer.
        /// </summary>
        void CreateConnectInfo(IPrinter printer);

        /// <summary>
        /// Writes one entry under the installed-device key for the category and device ID.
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
        /// Deletes the app-install registry subkey.
        /// </summary>
        void DeleteAppInstallRegistry();

        /// <summary>
        /// This method create instance of IAppInstaller.
        /// </summary>
        /// <returns>Instance of IAppInstaller.</returns>
        IAppInstaller CreateAppInstallerInfo();

        /// <summary>
        /// This method create instance of AppExcuteInfo.
        /// </summary>
        IAppExecuteInfo CreateAppExecuteInfo();
        
        /// <summary>
        /// This method create instance of IEIRExecuteInfo.
        /// </summary>
        IEIRExecuteInfo CreateEIRAppExecuteInfo();
    }
}
