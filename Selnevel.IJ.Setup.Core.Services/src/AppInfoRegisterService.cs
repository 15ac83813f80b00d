/*
 * Writes installer-side records: firewall exceptions, printer and EULA registry entries, consent
 * flags for sending information, network printer connection data, shortcuts and folders. Each
 * registry method builds a new AppRegistryHandler over the cnwwapi wrapper, usually asks it to
 * create a subkey first, and then writes one entry under that subkey. The consent methods keep one
 * ISendDataInfo record in shared storage. They reuse the last stored record or create a new one,
 * replace the whole stored list with it, and then copy its fields into the registry as "1"/"0"
 * strings. Both DLL wrappers are taken from the list given to the constructor and wrapped by the
 * logger factory.
 */
namespace Selnevel.IJ.Setup.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.Core.Storage;
    using Selnevel.IJ.Setup.Core.Factories;
    using Selnevel.IJ.Setup.Core.ICoreHandlers.IAppHandlers;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Setup.Core.CoreObjects;
    using Selnevel.IJ.Setup.Core.CoreHandlers.AppHandlers;

    /// <summary>
    /// App Information Register Service.
    /// </summary>
    public class AppInfoRegisterService : ServiceBase, IAppInfoRegisterService
    {
        /// <summary>
        /// Send information agreement (Agree)
        /// </summary>
        private const string SendInfoAgree = "1";

        /// <summary>
        /// Send information agreement (Disagree)
        /// </summary>
        private const string SendInfoDisagree = "0";

        /// <summary>
        /// DllWrapper
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// DllWrapper
        /// </summary>
        private readonly ICnwidssWrapper cnwidssWrapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="AppInfoRegisterService" /> class.
        /// </summary>
        /// <param name="dllWrapperList">The wrapper classes list of the dll.</param>
        public AppInfoRegisterService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Only the first wrapper in the list that implements the interface is used; later
            // matches are ignored. If there is none, null goes to the logger factory, which is why
            // some methods below check the field for null.
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger<ICnwwapiWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
            this.cnwidssWrapper = LoggerFactory.CreateAutoLogger<ICnwidssWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwidssWrapper) as ICnwidssWrapper);
        }

        /// <summary>
        /// Regist Firewall Unblock.
        /// </summary>
        /// <param name="appPath">Exe Path</param>
        /// <param name="appName">Exe Name</param>
        /// <returns>result.</returns>
        public bool RegistFirewallUnblock(string appPath, string appName)
        {
            // A null or empty path or name, or no wrapper, returns false before the native layer
            // is called.
            if (string.IsNullOrEmpty(appPath) || string.IsNullOrEmpty(appName) || this.cnwwapiWrapper == null)
            {
                return false;
            }

            // The exception is added for all firewall profiles, with an empty string as the last
            // argument; the wrapper's boolean is passed straight back.
            return this.cnwwapiWrapper.CnwwapiAddFirewallSetting(appPath, appName, CnwwapiFirewallProfile.CNWWAPI_FW_PROFILE_FLAG_ALL, string.Empty);
        }

        /// <summary>
        /// Unregist Firewall Unblock.
        /// </summary>
        /// <param name="appPath">Exe Path</param>
        /// <param name="appName">Exe Name</param>
        /// <returns>result.</returns>
        public bool UnregistFirewallUnblock(string appPath, string appName)
        {
            if (string.IsNullOrEmpty(appPath) || string.IsNullOrEmpty(appName) || this.cnwwapiWrapper == null)
            {
                return false;
            }

            // Removal is keyed by the same path and name pair, so callers should pass exactly the
            // values they gave to RegistFirewallUnblock.
            return this.cnwwapiWrapper.CnwwapiRemoveFirewallSetting(appPath, appName);
        }

        /// <summary>
        /// Registry installed device.
        /// </summary>
        /// <param name="printerCategory">printerCategory:provider+printerCategory</param>
        /// <param name="deviceID">device Id</param>
        /// <param name="entry">entry</param>
        /// <param name="regType">regType</param>
        /// <param name="value">value</param>
        public void SetRegistryInstalledDevice(string printerCategory, string deviceID, string entry, RegistryEntryType regType, string value)
        {
            IAppRegistryHandler handler = new AppRegistryHandler(this.cnwwapiWrapper);

            if (handler == null)
            {
                return;
            }

            // The handler derives the subkey from the category and device ID. If that fails,
            // nothing is written, and the caller cannot tell because this method returns void.
            bool result = handler.CreateInstalledDeviceRegSubKey(printerCategory, deviceID, out string regSubKey);
            if (!result)
            {
                return;
            }

            handler.SetRegistry(regSubKey, entry, regType, value);
        }

        /// <summary>
        /// Registry installed Serial number of device.
        /// </summary>
        /// <param name="printerCategory">printerCategory:provider+printerCategory</param>
        /// <param name="deviceID">device Id</param>
        /// <param name="serialNumber">serialNumber</param>
        /// <param name="entry">entry</param>
        /// <param name="regType">regType</param>
        /// <param name="value">value</param>
        public void SetRegistryInstalledSerealDevice(string printerCategory, string deviceID, string serialNumber, string entry, RegistryEntryType regType, string value)
        {
            IAppRegistryHandler handler = new AppRegistryHandler(this.cnwwapiWrapper);

            if (handler == null)
            {
                return;
            }

            // A copy is used so that the placeholder below can replace the serial number without
            // changing the argument.
            string tmpSerialNumber = serialNumber;
            if (string.IsNullOrEmpty(serialNumber))
            {
                // A null or empty serial number becomes this fixed placeholder so that a subkey
                // can still be built. For example, ("cat", "dev", "") is stored under the same
                // subkey as ("cat", "dev", null).
                tmpSerialNumber = "UNKNOWN_SERIALNUMBER";
            }

            // The subkey depends on category, device ID and serial number, so one device ID can
            // have several serial subkeys.
            bool result = handler.CreateInstalledDeviceSerialRegSubKey(printerCategory, deviceID, tmpSerialNumber, out string regSubKey);
            if (!result)
            {
                return;
            }

            handler.SetRegistry(regSubKey, entry, regType, value);
        }

        /// <summary>
        /// Registry latest device.
        /// </summary>
        /// <param name="entry">entry</param>
        /// <param name="regType">regType</param>
        /// <param name="value">value</param>
        public void SetRegistryLatestDevice(string entry, RegistryEntryType regType, string value)
        {
            IAppRegistryHandler handler = new AppRegistryHandler(this.cnwwapiWrapper);

            if (handler == null)
            {
                return;
            }

            // The latest-device subkey needs no input; if it cannot be created, the write is
            // skipped without notice.
            if (!handler.CreateLatestDeviceRegSubKey(out string subKey))
            {
                return;
            }

            handler.SetRegistry(subKey, entry, regType, value);
        }

        /// <summary>
        /// Saves the registry entry.
        /// </summary>
        /// <param name="subKey">subkey</param>
        /// <param name="entry">entry</param>
        /// <param name="regType">regType</param>
        /// <param name="value">value</param>
        /// <returns>Save result</returns>
        public bool SaveRegistryEntry(string subKey, string entry, RegistryEntryType regType, string value)
        {
            IAppRegistryHandler handler = new AppRegistryHandler(this.cnwwapiWrapper);

            if (handler == null)
            {
                return false;
            }

            // Unlike the Set… methods, this writes under a subkey the caller names directly and
            // returns the handler's result.
            return handler.SetRegistry(subKey, entry, regType, value);
        }

        /// <summary>
        /// Write installed EULA version to registry.
        /// </summary>
        /// <param name="eulaPath">EULA folder path.</param>
        public void SetRegistryEULAVersion(string eulaPath)
        {
            IAppRegistryHandler handler = new AppRegistryHandler(this.cnwwapiWrapper);

            if (handler == null)
            {
                return;
            }

            // GetEULAVersion returns 0 for every missing or unreadable case, so 0 means "nothing
            // to record" and no registry key is touched.
            int version = this.GetEULAVersion(eulaPath);
            if (version == 0)
            {
                return;
            }

            if (!handler.CreateExecutionLogRegSubKey(out string regSubKey))
            {
                return;
            }

            // The version is written as an invariant-culture string under "EULA_AgreeVer" in the
            // execution log subkey; for example, 3 becomes "3".
            handler.SetRegistry(regSubKey, "EULA_AgreeVer", RegistryEntryType.REGENTRY_STRING, version.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets setup start time.
        /// </summary>
        /// <param name="timeStr">Setup start time</param>
        /// <returns>True:ok,False:ng</returns>
        public bool GetSetupStartTimeForApps(out string timeStr)
        {
            timeStr = string.Empty;

            // On failure, timeStr stays empty and false is returned. On success, the wrapper's
            // time string is passed through unchanged.
            if (!this.cnwwapiWrapper.CnwwapiGetSystemTimeAsFileTime(out string time))
            {
                return false;
            }

            timeStr = time;

            return true;
        }

        /// <summary>
        /// Gets the registry value of the specified send information agree registry entry.
        /// </summary>
        /// <param name="targetEntry">Setup Version</param>
        /// <param name="regValue">out Setup Version</param>
        public void GetRegistryValueSendInfoAgree(SendInfoAgreeType targetEntry, out uint regValue)
        {
            // 0 is the result if the handler is never reached; otherwise the handler's out value
            // replaces it.
            regValue = 0;
            IAppRegistryHandler handler = new AppRegistryHandler(this.cnwwapiWrapper);

            if (handler == null)
            {
                return;
            }

            handler.GetSendInfoAgreeRegistryValue(targetEntry, out regValue);
        }

        /// <summary>
        /// Save in app and registry.
        /// </summary>
        /// <param name="version">version.</param>
        /// <param name="isAgreeService">isAgreeService.</param>
        /// <param name="isAgreeAnalysis">isAgreeAnalysis.</param>
        public void SaveSendInfoAgree(string version, bool isAgreeService, bool isAgreeAnalysis)
        {
            // The version must parse as an int, but the original string is what gets stored. For
            // example, "12" is saved as "12", while "1.2" or null makes the method return with
            // nothing saved.
            if (!int.TryParse(version, out _))
            {
                return;
            }

            var sendInfoList = StorageFactory.GetSharedInstance<ISendDataInfo>();
            // The last stored record is reused and updated in place, so fields this method does
            // not set, such as IsVerifyAgeOver14, keep their earlier values.
            ISendDataInfo sendDataInfo = sendInfoList?.ListAllAsReadOnly()?.LastOrDefault();

            if (sendDataInfo != null)
            {
                sendDataInfo.Version = version;
                sendDataInfo.IsAgreeService = isAgreeService;
                sendDataInfo.IsAgreeAnalysis = isAgreeAnalysis;
            }
            else
            {
                sendDataInfo = new SendDataInfo()
                {
                    Version = version,
                    IsAgreeService = isAgreeService,
                    IsAgreeAnalysis = isAgreeAnalysis
                };
            }

            // Clearing and then adding leaves exactly one record in shared storage, the one just
            // saved.
            StorageFactory.GetSharedInstance<ISendDataInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<ISendDataInfo>().Add(sendDataInfo);

            // The registry copy follows storage: the version string, then each agreement flag as
            // "1" for true and "0" for false.
            this.SetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_VERSION, sendDataInfo?.Version);
            this.SetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_SERVICE, sendDataInfo.IsAgreeService ? SendInfoAgree : SendInfoDisagree);
            this.SetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_ANALYSIS, sendDataInfo.IsAgreeAnalysis ? SendInfoAgree : SendInfoDisagree);
        }

        /// <summary>
        /// Save in app and registry(Ask age result).
        /// </summary>
        /// <param name="version">version.</param>
        /// <param name="isVerifyAgeOver14">isVerifyAgeOver14.</param>
        public void SaveSendInfoAgreeAskAgeResult(string version, bool isVerifyAgeOver14)
        {
            // The same int check as in SaveSendInfoAgree applies; an invalid version leaves both
            // storage and registry unchanged.
            if (!int.TryParse(version, out _))
            {
                return;
            }

            var sendInfoList = StorageFactory.GetSharedInstance<ISendDataInfo>();
            // Reusing the last record keeps any earlier service and analysis answers unless the
            // age check below clears them.
            ISendDataInfo sendDataInfo = sendInfoList?.ListAllAsReadOnly()?.LastOrDefault();

            if (sendDataInfo != null)
            {
                sendDataInfo.Version = version;
                sendDataInfo.IsVerifyAgeOver14 = isVerifyAgeOver14;
            }
            else
            {
                sendDataInfo = new SendDataInfo()
                {
                    Version = version,
                    IsVerifyAgeOver14 = isVerifyAgeOver14
                };
            }

            // A failed age check forces both agreements to false in storage, whatever was agreed
            // before.
            if (!isVerifyAgeOver14)
            {
                sendDataInfo.IsAgreeService = false;
                sendDataInfo.IsAgreeAnalysis = false;
            }

            StorageFactory.GetSharedInstance<ISendDataInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<ISendDataInfo>().Add(sendDataInfo);

            this.SetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_VERSION, sendDataInfo?.Version);
            // IsVerifyAgeOver14 is compared with true, so only true gives "1"; false gives "0".
            this.SetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_VERIFY_AGE_OVER14, sendDataInfo?.IsVerifyAgeOver14 == true ? SendInfoAgree : SendInfoDisagree);

            // This mirrors the forced false values into the registry. When the age check passes,
            // the stored agreement flags are left as they are and are not rewritten here.
            if (sendDataInfo.IsVerifyAgeOver14 == false)
            {
                this.SetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_SERVICE, SendInfoDisagree);
                this.SetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_ANALYSIS, SendInfoDisagree);
            }
        }

        /// <summary>
        /// Set registry of send info agree.
        /// </summary>
        public void SetRegistrySendInfoAgree()
        {
            var sendInfoList = StorageFactory.GetSharedInstance<ISendDataInfo>();
            // Only the stored record is written. If storage holds no record, no registry value is
            // set.
            ISendDataInfo sendDataInfo = sendInfoList?.ListAllAsReadOnly()?.LastOrDefault();

            if (sendDataInfo != null)
            {
                this.SetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_VERSION, sendDataInfo?.Version);
                this.SetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_SERVICE, sendDataInfo.IsAgreeService ? SendInfoAgree : SendInfoDisagree);
                this.SetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_ANALYSIS, sendDataInfo.IsAgreeAnalysis ? SendInfoAgree : SendInfoDisagree);
                // The age entry is written only when the age question has an answer. A null value
                // leaves any existing registry entry untouched.
                if (sendDataInfo.IsVerifyAgeOver14 != null)
                {
                    this.SetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_VERIFY_AGE_OVER14, sendDataInfo?.IsVerifyAgeOver14 == true ? SendInfoAgree : SendInfoDisagree);
                }
            }
        }

        /// <summary>
        /// Create connect info.
        /// </summary>
        /// <param name="printerInfo">printer info.</param>
        public void CreateConnectInfo(IPrinter printerInfo)
        {
            // Only infrastructure printers with a parseable IP address reach the wrapper; any
            // other input returns silently.
            if (printerInfo == null || this.cnwidssWrapper == null)
            {
                return;
            }

            var infra = printerInfo as IInfraPrinter;
            if (infra == null)
            {
                return;
            }

            if (!System.Net.IPAddress.TryParse(infra.IPAddressStr, out System.Net.IPAddress ipAddress))
            {
                return;
            }

            ICnwidssSetupProtocol2Info cnwidssSetupProtocol2Info;

            // Information is fetched first and the connection is then saved with IP, MAC, serial
            // number and device ID. IPv6 uses the ByIpv6 variants, and other families do nothing.
            if (ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
            {
                this.cnwidssWrapper.GetInfo(infra.IPAddressStr, infra.MacAddress, out cnwidssSetupProtocol2Info);
                this.cnwidssWrapper.SaveConnectInfo(infra.IPAddressStr, infra.MacAddress, infra.SerialNumber, infra.DeviceID);
            }
            else if (ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            {
                this.cnwidssWrapper.GetInfoByIpv6(infra.IPAddressStr, infra.MacAddress, out cnwidssSetupProtocol2Info);
                this.cnwidssWrapper.SaveConnectInfoByIpv6(infra.IPAddressStr, infra.MacAddress, infra.SerialNumber, infra.DeviceID);
            }
        }

        /// <summary>
        /// Create short cut.
        /// </summary>
        /// <param name="fullpath">fullpath.</param>
        /// <param name="targetPath">targetPath.</param>
        /// <param name="isDesktop">isDesktop.</param>
        public void CreateShortcut(string fullpath, string targetPath, bool isDesktop)
        {
            // The same wrapper call is used for both cases; only the order of the two boolean
            // flags differs: false/true for the desktop and true/false otherwise.
            if (isDesktop)
            {
                this.cnwwapiWrapper.CnwwapiCreateLink(fullpath, targetPath, false, true);
            }
            else
            {
                this.cnwwapiWrapper.CnwwapiCreateLink(fullpath, targetPath, true, false);
            }
        }

        /// <summary>
        /// Create Internet Shortcut.
        /// </summary>
        /// <param name="fullpath">Shortcut file path</param>
        /// <param name="targetPath">link destination URL</param>
        public void CreateInternetShortcut(string fullpath, string targetPath)
        {
            // The wrapper's result is not returned, so callers cannot see whether the shortcut was
            // created.
            this.cnwwapiWrapper.CreateInternetShortcut(fullpath, targetPath);
        }

        /// <summary>
        /// Create Directory.
        /// </summary>
        /// <param name="folderPath">Directory Path.</param>
        public void CreateDirectory(string folderPath)
        {
            this.cnwwapiWrapper.CreateDirectory(folderPath);
        }

        /// <summary>
        /// Check the registry key "SendInfoAgree" for existence.
        /// </summary>
        /// <returns>True:Existence,False:No existence.</returns>
        public bool IsExistRegistrySendInfoAgree()
        {
            IAppRegistryHandler handler = new AppRegistryHandler(this.cnwwapiWrapper);
            // A new handler checks for the key each time, so the answer reflects the registry at
            // the moment of the call.
            return handler.IsExistRegistrySendInfoAgree();
        }

        /// <summary>
        /// Sets the registry value of the specified send information agree registry entry.
        /// </summary>
        /// <param name="targetEntry">targetEntry.</param>
        /// <param name="regValue">regValue.</param>
        private void SetRegistryValueSendInfoAgree(SendInfoAgreeType targetEntry, string regValue)
        {
            IAppRegistryHandler handler = new AppRegistryHandler(this.cnwwapiWrapper);

            if (handler == null)
            {
                return;
            }

            // Each call builds its own handler, so the three or four writes in the consent methods
            // are separate, independent registry operations.
            handler.SetSendInfoAgreeRegistryValue(targetEntry, regValue);
        }

        /// <summary>
        /// Gets the version of EULA.
        /// </summary>
        /// <param name="eulaPath">EULA path.</param>
        /// <returns>EULA version.</returns>
        private int GetEULAVersion(string eulaPath)
        {
            // Zero is returned for a null or empty path, a missing EULAInfo.xml, or an XML load
            // failure. Callers treat zero as "no version".
            if (string.IsNullOrEmpty(eulaPath))
            {
                return 0;
            }

            string filePath = Path.Combine(eulaPath, "EULAInfo.xml");
            if (!File.Exists(filePath))
            {
                return 0;
            }

            XElement ele = null;
            try
            {
                ele = XElement.Load(filePath);
            }
            catch (Exception e)
            {
                // The load exception is logged and swallowed, so a malformed file is reported only
                // through the trace log.
                CrossModelHandler.TraceLog("EULAInfo XML Load Failed Exception：" + e.Message.ToString(CultureInfo.InvariantCulture));
                return 0;
            }

            var elements = from item in ele.Elements()
                                     select item;

            var versionStr = string.Empty;

            // Only direct children of the root are searched, and the last element named VER wins.
            // For example, children VER="2" then VER="3" give "3", while a VER nested deeper is
            // not seen.
            foreach (XElement element in elements)
            {
                if (element.Name.ToString() == "VER")
                {
                    versionStr = element.Value;
                }
            }

            int efficacyNum = 0;
            if (!string.IsNullOrEmpty(versionStr))
            {
                // An empty or missing VER leaves the result at 0. A numeric value such as "5"
                // converts to 5 using the invariant culture.
                efficacyNum = Convert.ToInt32(versionStr, CultureInfo.InvariantCulture);
            }

            return efficacyNum;
        }
    }
}
