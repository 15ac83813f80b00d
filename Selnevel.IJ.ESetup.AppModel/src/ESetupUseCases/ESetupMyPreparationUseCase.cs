/*
 * Reads the licence text and the wording for the ESP helper, records consent to sending
 * information and installs
 * ESP through the wrapped IEPMyPreparationUseCase. ESP's folder is the first IAppDLFilePathInfo
 * entry whose AppID is ESP_APPID, and the EULA file and installer inside it are chosen by process
 * bitness. The installer runs only after its certificate check passes. Firewall unblocking is
 * tracked in one static flag, so register and reset each act only when the flag calls for it, and
 * Terminate always tries the reset. StartupCheck_Uluru tests OS, resolution and the JSON
 * parameters in that order and writes only the first failure to the JSON result.
 */
#region using
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Selnevel.EP.Setup.Core.IUseCases;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.AppModel.ESetupAppModels;
using Selnevel.IJ.ESetup.AppModel.ESetupObjects;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
#endregion

namespace Selnevel.IJ.ESetup.AppModel.ESetupUseCases
{
    #region ESetupMyPreparationUseCase
    /// <summary>
    /// This class provides use case actions for my preparation process model.
    /// </summary>
    public sealed class ESetupMyPreparationUseCase : AppUseCaseBase, IESetupMyPreparationUseCase
    {
        #region private field
        /// <summary>
        /// The inner use case, replaced by an auto-logging wrapper of the same interface when the
        /// cast succeeds. It stays null when the constructor's object does not implement
        /// IEPMyPreparationUseCase, and the public methods call through it without checking.
        /// </summary>
        private readonly IEPMyPreparationUseCase myPreparationUseCase;
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ESetupMyPreparationUseCase"/> class.
        /// </summary>
        /// <param name="useCase">The use case object.</param>
        public ESetupMyPreparationUseCase(object useCase) : base(useCase)
        {
            // `as` gives null instead of throwing for an object of another type, so the wrapping
            // below is then skipped.
            myPreparationUseCase = UseCase as IEPMyPreparationUseCase;
            if (myPreparationUseCase != null)
            {
                myPreparationUseCase = LoggerFactory.CreateAutoLogger<IEPMyPreparationUseCase>(myPreparationUseCase);
            }
        }
        #endregion

        #region private properties
        /// <summary>
        /// Gets or sets a value indicating whether the firewall has been unblocked.
        /// </summary>
        private static bool IsUnblockedFirewall { get; set; }
        #endregion

        #region public method
        /// <summary>
        /// Clean up managed or unmanaged resources.
        /// </summary>
        public override void Terminate()
        {
            // The firewall reset runs before base termination. ResetFirewallUnblock returns at
            // once when nothing was unblocked, so Terminate without an earlier register does no
            // firewall work.
            ResetFirewallUnblock();
            base.Terminate();
        }

        /// <summary>
        /// Get EULA Text From File
        /// </summary>
        /// <param name="exeLangID">EXE language ID</param>
        /// <returns>EULA Text</returns>
        public string GetEulaTextFromFile(string exeLangID)
        {
            // The path is empty when there is no ESP entry or the language ID has no folder in
            // ESPIniPathDictionary.
            var eulaPath = GetEulaFileFullPath(exeLangID);

            // Any failure is caught below, including the ArgumentException that StreamReader
            // throws for an empty path and a missing file. The caller then receives an empty
            // string, and the message goes only to the console.
            var eulaText = string.Empty;
            try
            {
                // The file is decoded as UTF-16. StreamReader still checks for a byte order mark
                // by default, so a BOM in the file decides the encoding.
                using (var sr = new StreamReader(eulaPath, Encoding.GetEncoding("UTF-16")))
                {
                    eulaText = sr.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return eulaText;
        }

        /// <summary>
        /// Save Sending Information Agreement Menu
        /// </summary>
        /// <param name="isAgreeService">Is agreed service plan</param>
        /// <param name="isAgreeAnalysis">Is agreed analysis</param>
        public void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis)
        {
            // Both flags are passed unchanged, and the inner use case does the storing.
            myPreparationUseCase.SaveSendingInformationAgreement(isAgreeService, isAgreeAnalysis);
        }

        /// <summary>
        /// Save ask age result of Sending Information
        /// </summary>
        /// <param name="isAgree">Is agreed Sending Information</param>
        public void SaveAskAgeResultForSendingInformation(bool isAgree)
        {
            // The answer to the age question is stored separately from the agreement flags above.
            myPreparationUseCase.SaveSendInfoAgreeAskAgeResult(isAgree);
        }

        /// <summary>
        /// Install ESP
        /// </summary>
        /// <returns>ESP Install Result</returns>
        public ESPInstallResult InstallESP()
        {
            // Launched from Uluru, the analysis agreement from the JSON parameters goes with the
            // install; otherwise the inner use case reads the stored consent.
            return this.InstallESPWithAgreement(ESetupJsonHandler.IsLaunchFromUluru ? ESetupJsonHandler.JsonParamAnalysisAgree : (bool?)null);
        }

        /// <summary>
        /// Install ESP with the user's answer to installing it
        /// </summary>
        /// <param name="isAgree">Whether the user agreed</param>
        /// <returns>ESP Install Result</returns>
        public ESPInstallResult InstallESP(bool isAgree)
        {
            // The answer replaces the stored consent, so a refusal runs the package without the
            // install agreement.
            return this.InstallESPWithAgreement(isAgree);
        }

        /// <summary>
        /// Get the ESP wording in the given language
        /// </summary>
        /// <param name="langCultureId">Language culture ID, such as ja-JP</param>
        /// <param name="resourceIDs">Resource IDs of the wording</param>
        /// <returns>Wording by resource ID, or null when the file or any of the wording is missing</returns>
        public Dictionary<string, string> GetShowSendInfoEULA(string langCultureId, List<string> resourceIDs)
        {
            // The wording sits in the STRING section of message.INI in the language's folder of
            // the downloaded ESP.
            var iniPath = this.GetESPIniPath(langCultureId);
            if (string.IsNullOrEmpty(iniPath) || resourceIDs == null || !File.Exists(iniPath))
            {
                return null;
            }

            var section = string.Empty;
            var strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var line in File.ReadAllLines(iniPath).Select(l => l.Trim()))
            {
                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }

                var separator = line.IndexOf('=');
                if (separator <= 0 || !section.Equals("STRING", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // As in an INI read by Windows, the first entry of a key wins and a value in
                // double quotes loses the quotes.
                var value = line.Substring(separator + 1).Trim();
                if (value.Length >= 2 && value.StartsWith("\"", StringComparison.Ordinal) && value.EndsWith("\"", StringComparison.Ordinal))
                {
                    value = value.Substring(1, value.Length - 2);
                }

                var key = line.Substring(0, separator).Trim();
                if (!strings.ContainsKey(key))
                {
                    strings.Add(key, value);
                }
            }

            // Like the wording check of the install service, one missing or empty text fails the
            // whole lookup, so the screen keeps its default wording.
            var eulaDict = new Dictionary<string, string>();
            foreach (var resourceID in resourceIDs)
            {
                if (!strings.TryGetValue(resourceID, out var text) || string.IsNullOrEmpty(text))
                {
                    return null;
                }

                eulaDict[resourceID] = text;
            }

            return eulaDict;
        }

        /// <summary>
        /// Get Which Sending Information Details Type Should To Display
        /// </summary>
        /// <returns>SendingInfoDetailsType</returns>
        public SendingInfoDetailsType GetShowSendingInformationDetailsType()
        {
            // The region check comes first. A country in ESPNotSupportRegionList gets NoNeed
            // without asking the inner use case anything.
            var currentCountry = CultureSettingHandler.CurrentCountry;
            if (AppModelDictionaries.ESPNotSupportRegionList.Contains(currentCountry))
            {
                return SendingInfoDetailsType.NoNeed;
            }

            // The age question takes precedence over the regional agreement. If the details are
            // needed: an age question gives NeedAskAgeBeforeShowDetails, "CN" without one gives
            // ShowSendingInfoDetailsForChina, and any other country gives ShowSendingInfoDetails.
            if (this.myPreparationUseCase.IsNeedShowSendingInformationDetails())
            {
                if (this.myPreparationUseCase.IsNeedAskAgeForSendingInformation(currentCountry))
                {
                    return SendingInfoDetailsType.NeedAskAgeBeforeShowDetails;
                }

                // The ordinal comparison is case-sensitive, so "cn" would fall through to
                // ShowSendingInfoDetails.
                if (currentCountry.Equals("CN", StringComparison.Ordinal))
                {
                    return SendingInfoDetailsType.ShowSendingInfoDetailsForChina;
                }

                return SendingInfoDetailsType.ShowSendingInfoDetails;
            }

            return SendingInfoDetailsType.NoNeed;
        }

        /// <summary>
        /// Register Firewall Unblock
        /// </summary>
        public void RegisterFirewallUnblock()
        {
            // The flag is static and shared by every instance, so a second call does nothing until
            // a successful reset clears it.
            if (IsUnblockedFirewall)
            {
                return;
            }

            // The program to unblock is RegisterFireWallFileName in the folder of the running
            // process's main module.
            var uluruExeFolder = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            var setupExePath = Path.Combine(uluruExeFolder, AppModelConstants.RegisterFireWallFileName);
            // The flag takes the inner result, so a failed registration leaves it false and the
            // next call tries again.
            IsUnblockedFirewall = this.myPreparationUseCase.RegisterFirewallUnblock(
                setupExePath,
                AppModelConstants.RegisterFireWallAppName);
        }

        /// <summary>
        /// Reset Firewall Unblock
        /// </summary>
        public void ResetFirewallUnblock()
        {
            // A reset is attempted only after a registration reported success.
            if (!IsUnblockedFirewall)
            {
                return;
            }

            var uluruExeFolder = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            var setupExePath = Path.Combine(uluruExeFolder, AppModelConstants.RegisterFireWallFileName);
            var isReseted = this.myPreparationUseCase.ResetFirewallUnblock(
                setupExePath,
                AppModelConstants.RegisterFireWallAppName);
            // If the reset fails, the flag stays true, so a later call or Terminate tries again.
            if (isReseted)
            {
                IsUnblockedFirewall = false;
            }
        }

        /// <summary>
        /// Loads (storages) the supported device list for this application.
        /// </summary>
        public void LoadSupportedDeviceList()
        {
            // Storage is cleared before adding, so it holds exactly one ESetupDeviceInfo.
            // ESetupUluruPrinter reads the first entry to get supported model names.
            StorageFactory.GetSharedInstance<IESetupDeviceInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<IESetupDeviceInfo>().Add(new ESetupDeviceInfo());
        }

        /// <summary>
        /// Open Web Manual Via Browser
        /// </summary>
        /// <param name="webManualType">Web manual type </param>
        public void OpenWebViaBrowser(WebManualPrivacyPolicyType webManualType)
        {
            // The URL may be null or empty when no send-details XML info is stored or the type is
            // not mapped, and it is passed on as it is.
            var sendingInformationDetailsUrl = GetSendingInformationDetailsUrl(webManualType);
            this.myPreparationUseCase.OpenWebManual(sendingInformationDetailsUrl);
        }

        /// <summary>
        /// Do Uluru Startup Check
        /// </summary>
        /// <returns>Uluru launch return value</returns>
        public MessageBoxType StartupCheck_Uluru()
        {
            // The trace log is written before any check, so it is written whether or not the
            // checks pass.
            CrossModelHandler.TraceLog(ESetupJsonHandler.TraceLog);

            // Empty means every check passed, and it is the only value that skips writing the JSON
            // file.
            MessageBoxType result = MessageBoxType.Empty;
            // Only the first failing check is recorded. For example, an unsupported OS with low
            // resolution gives UNSUPPORTOS and NotSupportOS only.
            if (!ESetupStartupCheck.IsSupportOS())
            {
                ESetupJsonHandler.SetJsonParamResult(UluruResultType.UNSUPPORTOS);
                result = MessageBoxType.NotSupportOS;
            }
            else if (!ESetupStartupCheck.IsSupportResolution())
            {
                ESetupJsonHandler.SetJsonParamResult(UluruResultType.LOWRESOLUTION);
                result = MessageBoxType.NotSupportResolution;
            }
            else if (!ESetupJsonHandler.IsJsonFileOK)
            {
                ESetupJsonHandler.SetJsonParamResult(UluruResultType.PARAMERROR);
                result = MessageBoxType.ReadJsonFailed;
            }

            // Startup Error set Result to Json file
            if (result != MessageBoxType.Empty)
            {
                // The JSON result is written only on failure. On success this method writes
                // nothing.
                ESetupJsonHandler.WriteJson();
            }

            return result;
        }
        #endregion

        #region private method
        /// <summary>
        /// Install ESP
        /// </summary>
        /// <param name="isAgree">The install agreement to pass on, or null to use the stored consent</param>
        /// <returns>ESP Install Result</returns>
        private ESPInstallResult InstallESPWithAgreement(bool? isAgree)
        {
            // Create IAppInstaller
            var appInstaller = this.myPreparationUseCase.CreateAppInstallerInfo();
            // Without an installer object there is nothing to configure, so the method stops
            // before touching storage.
            if (appInstaller == null)
            {
                return ESPInstallResult.Failed;
            }

            // Find ESP information in IAppDLFilePathInfo
            var appDlInfo =
                StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>()
                    .ListAllAsReadOnly()
                    .Where(x => x.AppID == AppModelConstants.ESP_APPID)
                    .FirstOrDefault();
            // Only the first stored entry with ESP_APPID is used, and a missing entry means there
            // is no folder to install from.
            if (appDlInfo == null)
            {
                return ESPInstallResult.Failed;
            }

            // Specify the installation execution file path. 
            appInstaller.AppID = AppModelConstants.ESP_APPID;
            // The branch follows process bitness, not OS bitness. A 32-bit process on 64-bit
            // Windows takes ESP_APP_PATH.
            if (Environment.Is64BitProcess)
            {
                // x64
                appInstaller.ExePath = Path.Combine(
                    appDlInfo.AppFileFullPath,
                    AppModelConstants.ESP_APP_PATH64);
            }
            else
            {
                // x86
                appInstaller.ExePath = Path.Combine(
                    appDlInfo.AppFileFullPath,
                    AppModelConstants.ESP_APP_PATH);
            }

            // Before setup, checking whether execution file has a Selnevel Certificate.
            if (!ESetupFileCertCheckHandler.IsSelnevelCertificate(new List<string> { appInstaller.ExePath }))
            {
                // Nothing is launched when the resolved executable fails the certificate check,
                // and the caller gets a result it can tell apart from Failed.
                return ESPInstallResult.CertError;
            }

            // Device ID and name are set to empty, so this install is not tied to a printer,
            // whatever CreateAppInstallerInfo filled in.
            appInstaller.DeviceID = string.Empty;
            appInstaller.DeviceName = string.Empty;

            // An agreement given by the caller goes with the install in place of the stored
            // consent. Both branches report Success, because the results of the inner install
            // calls are not used here.
            if (isAgree.HasValue)
            {
                this.myPreparationUseCase.InstallESP_Uluru(appInstaller, isAgree.Value);
                return ESPInstallResult.Success;
            }

            this.myPreparationUseCase.InstallESP(appInstaller);
            return ESPInstallResult.Success;
        }

        /// <summary>
        /// Get Sending Information Details Url
        /// </summary>
        /// <param name="webManualType">Web manual type </param>
        /// <returns>URL of sending Information Details </returns>
        private static string GetSendingInformationDetailsUrl(WebManualPrivacyPolicyType webManualType)
        {
            // Types not listed in the switch return this empty string.
            var url = string.Empty;
            // Only the first stored send-details entry is used. When storage is empty, `?.` makes
            // the result null rather than empty for every listed type.
            var sendInfoXmlInfo = StorageFactory.GetSharedInstanceAsReadOnly<ISendDetailsXMLInfo>().ListAllAsReadOnly().FirstOrDefault();
            switch (webManualType)
            {
                case WebManualPrivacyPolicyType.WEB_ServiceDetail:
                    url = sendInfoXmlInfo?.ServiceDetail_WW;
                    break;
                case WebManualPrivacyPolicyType.WEB_ServiceDetailCN:
                    url = sendInfoXmlInfo?.ServiceDetail_CN;
                    break;
                case WebManualPrivacyPolicyType.WEB_AnalysisDetail:
                    url = sendInfoXmlInfo?.AnalysisDetail_WW;
                    break;
                case WebManualPrivacyPolicyType.WEB_AnalysisDetailCN:
                    url = sendInfoXmlInfo?.AnalysisDetail_CN;
                    break;
                case WebManualPrivacyPolicyType.WEB_PrivacyPolicy:
                    url = sendInfoXmlInfo?.PrivacyPolisy_WW;
                    break;
                case WebManualPrivacyPolicyType.WEB_PrivacyPolicyCN:
                    url = sendInfoXmlInfo?.PrivacyPolisy_CN;
                    break;
                default:
                    break;
            }

            return url;
        }

        /// <summary>
        /// Returns null when there is no ESP entry and an empty string when the language ID is not
        /// in the dictionary. Otherwise it returns
        /// AppFileFullPath\MESSAGE\&lt;folder&gt;\message.INI.
        /// </summary>
        private string GetESPIniPath(string exeLangID)
        {
            // Find ESP information in IAppDLFilePathInfo
            var appDlInfo =
                StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>()
                    .ListAllAsReadOnly()
                    .Where(x => x.AppID == AppModelConstants.ESP_APPID)
                    .FirstOrDefault();
            if (appDlInfo == null)
            {
                return null;
            }

            var iniPath = string.Empty;
            // A linear scan by key that stops at the first match; the dictionary's own lookup is
            // not used.
            foreach (var lang in AppModelDictionaries.ESPIniPathDictionary)
            {
                if (lang.Key == exeLangID)
                {
                    iniPath = Path.Combine(appDlInfo.AppFileFullPath, @"MESSAGE", lang.Value, @"message.INI");
                    break;
                }
            }

            return iniPath;
        }

        /// <summary>
        /// Builds the licence file path in three steps: the ESP folder, then the language folder
        /// name, then the bitness-specific subfolder. Each missing piece ends in an empty string,
        /// which GetEulaTextFromFile turns into empty text.
        /// </summary>
        private static string GetEulaFileFullPath(string exeLangID)
        {
            var eulaPath = string.Empty;

            // Find ESP information in IAppDLFilePathInfo
            var appDlInfo =
                StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>()
                    .ListAllAsReadOnly()
                    .Where(x => x.AppID == AppModelConstants.ESP_APPID)
                    .FirstOrDefault();
            if (appDlInfo == null)
            {
                return eulaPath;
            }

            var langFolderName = string.Empty;
            foreach (var lang in AppModelDictionaries.ESPIniPathDictionary)
            {
                if (lang.Key == exeLangID)
                {
                    langFolderName = lang.Value;
                    break;
                }
            }

            // An unknown language ID stops here rather than producing a file name with no language
            // part.
            if (string.IsNullOrEmpty(langFolderName))
            {
                return eulaPath;
            }

            var formatStr = "Agreement_{0}.txt";
            // The folder name becomes part of the file name. For example, a folder value "ABC"
            // gives "Agreement_ABC.txt".
            var eulaFileName = string.Format(CultureInfo.InvariantCulture, formatStr, langFolderName);
            // Bitness decides the subfolder in the same way as the executable choice in
            // InstallESP.
            if (Environment.Is64BitProcess)
            {
                // x64
                eulaPath = Path.Combine(appDlInfo.AppFileFullPath, AppModelConstants.ESP_EULA_PATH64, eulaFileName);
            }
            else
            {
                // x86
                eulaPath = Path.Combine(appDlInfo.AppFileFullPath, AppModelConstants.ESP_EULA_PATH, eulaFileName);
            }

            return eulaPath;
        }
        #endregion
    }
    #endregion
}
