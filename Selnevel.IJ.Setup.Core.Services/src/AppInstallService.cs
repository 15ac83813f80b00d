using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Setup.Core.CoreHandlers.AppHandlers;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Common.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// AppInstallService
    /// </summary>
    /// <seealso cref="Selnevel.IJ.Setup.Core.IServices.IAppInstallService" />
    public class AppInstallService : ServiceBase, IAppInstallService
    {
        #region Fields

        private readonly ICnwwapiWrapper cnwwapiWrapper;

        private readonly string cmdLineSpacer = " ";

        private readonly Func<IInstaller, bool> isEIRAppID = value => value.AppID == "EIR_";

        private readonly Func<IInstaller, bool> isESPAppID = value => value.AppID == "EXSP";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AppInstallService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">The dllwrapper list.</param>
        public AppInstallService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        #endregion
        #region IAppInstallService members

        /// <summary>
        /// Deletes the App Install RegSubkey.
        /// </summary>
        public void DeleteAppInstallRegSubkey()
        {
            var appRegistryHandler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (appRegistryHandler == null)
            {
                return;
            }

            appRegistryHandler.DeleteAppInstallRootRegistry();
        }

        /// <summary>
        /// Determines whether [is available show send information EULA] [the specified application path].
        /// </summary>
        /// <param name="appPath">The application path.</param>
        /// <param name="resourceIDs">The resource i ds.</param>
        /// <returns>Use Show End User License Agreement result.</returns>
        public bool IsAvailableShowSendInfoEULA(string appPath, List<string> resourceIDs)
        {
            if (this.cnwwapiWrapper == null || string.IsNullOrEmpty(appPath) || resourceIDs == null)
            {
                return false;
            }

            if (this.GetShowSendInfoEULA(appPath, resourceIDs) == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the show send information EULA.
        /// </summary>
        /// <param name="appPath">The application path.</param>
        /// <param name="resourceIDs">The resource i ds.</param>
        /// <returns>EULA</returns>
        public Dictionary<string, string> GetShowSendInfoEULA(string appPath, List<string> resourceIDs)
        {
            if (this.cnwwapiWrapper == null || string.IsNullOrEmpty(appPath) || resourceIDs == null)
            {
                return null;
            }

            Dictionary<string, string> eulaDict = new Dictionary<string, string>();
            const string section = "STRING";
            foreach (var resourceID in resourceIDs)
            {
                if (this.cnwwapiWrapper.CnwwapiGetStringFromINI(appPath, section, resourceID, out string buf))
                {
                    if (string.IsNullOrEmpty(buf))
                    {
                        return null;
                    }

                    eulaDict.Add(resourceID, buf);
                }
                else
                {
                    return null;
                }
            }

            return eulaDict;
        }

        /// <summary>
        /// Installs the ESP.
        /// </summary>
        /// <param name="installer">The installer.</param>
        /// <returns>ESP installation result.</returns>
        /// <exception cref="ArgumentNullException">Argument installer value is null.</exception>
        public bool InstallESP(IAppInstaller installer)
        {
            if (installer == null)
            {
                throw new ArgumentNullException(nameof(installer));
            }

            var espInstalled = this.IsExistFile(installer.ExePath);
            if (!espInstalled)
            {
                return false;
            }

            var setResult = this.SetAppInstallRegSubkey(installer, out string subKey);
            if (!setResult)
            {
                return false;
            }

            var format = this.FormattedString(installer.ExePath) + this.cmdLineSpacer + "{0} {1}";
            var option = "-E";
            var lpCmdline = string.Format(CultureInfo.InvariantCulture, format, this.FormattedString(subKey), option);
            var isSuccess = this.ExecuteCommandLine(lpCmdline, out uint exitCode, CnwwapiDefine.ProcessTimeoutInfinite);

            // get install result
            var installerInfo = this.CreateInstallerInfo(installer);
            installerInfo.IsNeedReboot = this.IsNeedReboot(installerInfo.AppID);
            installerInfo.IsSuccess = isSuccess && this.IsSuccessInstaller(installerInfo.AppID);

            if (!StorageFactory.GetSharedInstance<IInstaller>().Update(this.isESPAppID, installerInfo))
            {
                StorageFactory.GetSharedInstance<IInstaller>().Add(installerInfo);
            }
            this.UpdateSendDataInfoStorage();
            return isSuccess;
        }

        /// <summary>
        /// Installs the EIR.
        /// </summary>
        /// <param name="installer">The installer.</param>
        /// <returns>EIR installation result.</returns>
        /// <exception cref="ArgumentNullException">Argument installer value is null.</exception>
        public bool InstallEIR(IAppInstaller installer)
        {
            if (installer == null)
            {
                throw new ArgumentNullException(nameof(installer));
            }

            var eirInstalled = this.IsExistFile(installer.ExePath);
            if (!eirInstalled)
            {
                return false;
            }

            var setResult = this.SetAppInstallRegSubkey(installer, out string subKey);
            if (!setResult)
            {
                return false;
            }

            subKey = subKey.Replace("\\Wow6432Node", string.Empty);

            var format = this.FormattedString(installer.ExePath) + this.cmdLineSpacer + "{0} {1}";
            var lpCmdline = string.Format(CultureInfo.InvariantCulture, format, this.FormattedString(subKey), "-SILENT_C");
            var isSuccess = this.ExecuteCommandLine(lpCmdline, out uint exitCode, CnwwapiDefine.ProcessTimeoutInfinite);

            // get install result
            var installerInfo = this.CreateInstallerInfo(installer);
            installerInfo.IsNeedReboot = this.IsNeedReboot(installerInfo.AppID);
            installerInfo.IsSuccess = isSuccess && this.IsSuccessInstaller(installerInfo.AppID);

            if (!StorageFactory.GetSharedInstance<IInstaller>().Update(this.isEIRAppID, installerInfo))
            {
                StorageFactory.GetSharedInstance<IInstaller>().Add(installerInfo);
            }

            return isSuccess;
        }

        /// <summary>
        /// Creates the application installer information.
        /// </summary>
        /// <returns>IAppInstaller object.</returns>
        public IAppInstaller CreateAppInstallerInfo()
        {
            var appIns = InstallerFactory.CreateAppInstallerInfo();
            return appIns;
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Create IInstaller object.
        /// </summary>
        /// <param name="installer">IAppInstaller object</param>
        /// <returns>IInstaller object</returns>
        private IInstaller CreateInstallerInfo(IInstaller installer)
        {
            var installerInfo = InstallerFactory.CreateInstallerInfo(installer);
            return installerInfo;
        }

        /// <summary>
        /// Executes the command line.
        /// </summary>
        /// <param name="cmdLine">The command line.</param>
        /// <param name="exitCode">The exit code.</param>
        /// <param name="timeout">The timeout.</param>
        /// <returns>Execute result</returns>
        private bool ExecuteCommandLine(string cmdLine, out uint exitCode, uint timeout)
        {
            var error = this.cnwwapiWrapper.CnwwapiCreateProcess(cmdLine, null, out exitCode, timeout);
            if (error != CnwwapiError.CNWWAPI_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether the specified application ID is need reboot.
        /// </summary>
        /// <param name="appID">The application ID.</param>
        /// <returns>
        ///   <c>true</c> if the specified application ID need reboot; otherwise, <c>false</c>.
        /// </returns>
        private bool IsNeedReboot(string appID)
        {
            AppRegistryHandler appRegistryHandler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (appRegistryHandler == null)
            {
                return false;
            }

            bool isNeedReboot = false;
            var isSuccess = appRegistryHandler.IsNeedReboot(appID, out bool value);
            if (isSuccess)
            {
                isNeedReboot = value;
            }

            return isNeedReboot;
        }

        /// <summary>
        /// Determines whether [is success installer] [the specified value].
        /// </summary>
        /// <param name="appID">The value.</param>
        /// <returns>
        ///   <c>true</c> if [is success installer] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsSuccessInstaller(string appID)
        {
            AppRegistryHandler appRegistryHandler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (appRegistryHandler == null)
            {
                return false;
            }

            bool isSuccess = false;
            var ret = appRegistryHandler.IsSuccessInstaller(appID, out bool value);
            if (ret)
            {
                isSuccess = value;
            }

            return isSuccess;
        }

        /// <summary>
        /// Sets the application install reg subkey.
        /// </summary>
        /// <param name="installer">The installer.</param>
        /// <param name="subKey">The sub key.</param>
        /// <returns>Set Registry result.</returns>
        private bool SetAppInstallRegSubkey(IAppInstaller installer, out string subKey)
        {
            subKey = string.Empty;
            if (installer == null)
            {
                return false;
            }

            var appRegistryHandler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (appRegistryHandler == null)
            {
                return false;
            }

            return appRegistryHandler.CreateAppInstallRegistry(installer, out subKey);
        }

        /// <summary>
        /// Updates the send data information storage.
        /// </summary>
        private void UpdateSendDataInfoStorage()
        {
            var appRegistryHandler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (appRegistryHandler == null)
            {
                return;
            }

            if (!appRegistryHandler.GetOtherAppRegistryValue(ReadOnlyRegistrySubKey.READREG_ESP, "LIBRARY", out string value))
            {
                return;
            }

            var sendData = StorageFactory.GetSharedInstance<ISendDataInfo>()?.ListAllAsReadOnly()?.LastOrDefault();
            if (sendData != null)
            {
                sendData.AlmLibPath = value;
            }
            else
            {
                sendData = new SendDataInfo
                {
                    AlmLibPath = value,
                };
            }

            StorageFactory.GetSharedInstance<ISendDataInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<ISendDataInfo>().Add(sendData);
        }

        /// <summary>
        /// If the file exists, it returns true.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>File Exists Result.</returns>
        private bool IsExistFile(string path)
        {
            if (File.Exists(path))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Formatteds the string.
        /// </summary>
        /// <param name="str">The string.</param>
        /// <returns>Doubly Quote String.</returns>
        private string FormattedString(string str)
        {
            var removeNetworkStr = str.Replace("\\\\", "\\");
            return "\"" + removeNetworkStr + "\"";
        }
        #endregion
    }
}
