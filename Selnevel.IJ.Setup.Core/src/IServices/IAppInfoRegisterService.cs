/*
 * Declares the setup's writes outside the app itself: firewall unblock entries, registry values
 * about installed and latest devices, the EULA version, send-info consent, connection info,
 * shortcuts and folders.
 */
namespace Selnevel.IJ.Setup.Core.IServices
{
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

    public interface IAppInfoRegisterService
    {
        /// <summary>
        /// Takes an install folder and an exe name; UnregistFirewallUnblock takes the same pair.
        /// </summary>
        bool RegistFirewallUnblock(string appPath, string appName);

        bool UnregistFirewallUnblock(string appPath, string appName);

        void SetRegistryInstalledDevice(string printerCategory, string deviceID,
          string entry, RegistryEntryType regType, string value);

        /// <summary>
        /// Takes the same arguments as SetRegistryInstalledDevice plus a serialNumber.
        /// </summary>
        void SetRegistryInstalledSerealDevice(string printerCategory, string deviceID, string serialNumber,
          string entry, RegistryEntryType regType, string value);

        void SetRegistryLatestDevice(string entry, RegistryEntryType regType, string value);

        void SetRegistryEULAVersion(string eulaPath);

        bool GetSetupStartTimeForApps(out string timeStr);

        /// <summary>
        /// The stored value comes back through the out uint, not a return value;
        /// IsExistRegistrySendInfoAgree is the presence check.
        /// </summary>
        void GetRegistryValueSendInfoAgree(SendInfoAgreeType targetEntry, out uint regValue);

        void SaveSendInfoAgree(string version, bool isAgreeService, bool isAgreeAnalysis);

        void SaveSendInfoAgreeAskAgeResult(string version, bool isVerifyAgeOver14);

        void SetRegistrySendInfoAgree();

        void CreateConnectInfo(IPrinter printerInfo);

        void CreateShortcut(string fullpath, string targetPath, bool isDesktop);

        void CreateInternetShortcut(string fullPath, string urlPath);

        void CreateDirectory(string folderPath);

        bool IsExistRegistrySendInfoAgree();
    }
}
