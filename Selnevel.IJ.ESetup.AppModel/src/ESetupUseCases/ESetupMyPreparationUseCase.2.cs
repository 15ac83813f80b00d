/*
 * Adapts an IEPMyPreparationUseCase to the ESetup screens and adds lookups of its own. EULA text
 * and related paths are built from the IAppDLFilePathInfo entry whose AppID is ESP_APPID, together
 * with the language folder found in ESPIniPathDictionary. Installation, consent saving, firewall
 * registration and opening web pages are forwarded to the wrapped use case. Firewall registration
 * is tracked in a static flag, so every instance in the process shares one state, and Terminate
 * undoes it. Privacy and details URLs come from the first ISendDetailsXMLInfo entry in shared
 * storage.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Selnevel.EP.Setup.Core.IUseCases;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Core.Storage.Extensions;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.AppModel.ESetupObjects;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;

namespace Selnevel.IJ.ESetup.AppModel.ESetupUseCases
{
    /// <summary>
    /// ESUマイ準備プロセスを実行するユースケース。
    /// </summary>
    public sealed class ESetupMyPreparationUseCase : AppUseCaseBase, IESetupMyPreparationUseCase
    {
        /// <summary>
        /// ESP用のマイ準備ユースケースインスタンスを取得します。
        /// </summary>
        private readonly IEPMyPreparationUseCase myPreparationUseCase = null;

        /// <summary>
        /// Windows Firewall 登録が済んだどうかを示すフラグを取得又は設定します。
        /// </summary>
        private static bool IsUnblockedFirewall { get; set; }

        /// <summary>
        /// Initializes a new instance of the ESetupMyPreparationUseCase class.
        /// </summary>
        /// <param name="useCase">
        /// マイ準備プロセスを実行するユースケース。
        /// </param>
        public ESetupMyPreparationUseCase(object useCase)
            : base(useCase)
        {
            // The constructor argument must implement IEPMyPreparationUseCase; otherwise the field
            // stays null and every forwarding method below throws NullReferenceException.
            if (this.UseCase is IEPMyPreparationUseCase epUsecase)
            {
                // Calls then go through the object returned by LoggerFactory.CreateAutoLogger, not
                // straight to the passed use case.
                this.myPreparationUseCase = LoggerFactory.CreateAutoLogger(epUsecase);
            }
        }

        /// <inheritdoc />
        public override void Terminate()
        {
            // Undoes a firewall registration made by RegisterFirewallUnblock before base
            // termination; when the static flag is false nothing is done.
            this.ResetFirewallUnblock();
            base.Terminate();
        }

        /// <inheritdoc />
        public string GetEulaTextFromFile(string exeLangID)
        {
            // The path is empty when no ESP app entry or language folder is found; new
            // StreamReader then throws ArgumentException, which the catch below turns into empty
            // text.
            var targetPath = GetEulaFileFullPath(exeLangID);
            var eulaText = string.Empty;

            try
            {
                // The EULA file is read as UTF-16 text.
                using (var reader = new StreamReader(targetPath, Encoding.GetEncoding("UTF-16")))
                {
                    eulaText = reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                // 使用許諾条項ファイル未準備なので、特に処理しない。
                Console.WriteLine(e.Message);
            }

            // Empty when the path could not be built or the file could not be opened or read.
            return eulaText;
        }

        /// <inheritdoc />
        public void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis)
        {
            this.myPreparationUseCase.SaveSendingInformationAgreement(isAgreeService, isAgreeAnalysis);
        }

        /// <inheritdoc />
        public void SaveAskAgeResultForSendingInformation(bool isAgree)
        {
            this.myPreparationUseCase.SaveSendInfoAgreeAskAgeResult(isAgree);
        }

        /// <inheritdoc />
        public ViewProcessResult InstallESP()
        {
            var appInstaller = this.myPreparationUseCase.CreateAppInstallerInfo();
            if (appInstaller == null)
            {
                // A null installer stops here before storage is queried.
                return ViewProcessResult.Failed;
            }

            // Takes the first download entry for ESP_APPID; with no such entry there is nothing to
            // install.
            var appInfo = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly()
                .Where(x => x.AppID == AppModelConstants.ESP_APPID)
                .FirstOrDefault();
            if (appInfo == null)
            {
                return ViewProcessResult.Failed;
            }

            appInstaller.AppID = AppModelConstants.ESP_APPID;

            // Chooses the executable by the bitness of this process, not of the operating system.
            if (Environment.Is64BitProcess)
            {
                appInstaller.ExePath = Path.Combine(appInfo.AppFileFullPath, AppModelConstants.ESP_APP_PATH64);
            }
            else
            {
                appInstaller.ExePath = Path.Combine(appInfo.AppFileFullPath, AppModelConstants.ESP_APP_PATH);
            }

            // Device ID and name are cleared, so the installer carries no device information.
            appInstaller.DeviceID = string.Empty;
            appInstaller.DeviceName = string.Empty;

            this.myPreparationUseCase.InstallESP(appInstaller);

            // Succeeded is returned whenever InstallESP returns without throwing.
            return ViewProcessResult.Succeeded;
        }

        /// <inheritdoc />
        public SendingInfoDetailsType GetShowSendingInformationDetailsType()
        {
            var currentCountry = CultureSettingHandler.CurrentCountry;
            // Checks run in this order: an unsupported region gives None, then no need to show
            // gives None, then an age check gives Ask, then CN versus WW. For example, country
            // "CN" with details needed and no age check gives CN.
            if (AppModelDictionaries.ESPNotSupportRegionList.Contains(currentCountry))
            {
                return SendingInfoDetailsType.None;
            }

            if (this.myPreparationUseCase.IsNeedShowSendingInformationDetails())
            {
                if (this.myPreparationUseCase.IsNeedAskAgeForSendingInformation(currentCountry))
                {
                    return SendingInfoDetailsType.Ask;
                }

                // Exact, case-sensitive comparison, so only the uppercase code matches.
                if (currentCountry.Equals("CN", System.StringComparison.Ordinal))
                {
                    return SendingInfoDetailsType.CN;
                }

                return SendingInfoDetailsType.WW;
            }

            return SendingInfoDetailsType.None;
        }

        /// <inheritdoc />
        public void RegisterFirewallUnblock()
        {
            // The flag is static, so once any instance has registered, later calls from every
            // instance return here.
            if (IsUnblockedFirewall)
            {
                return;
            }

            // The firewall file is looked for in the folder of the running executable's main
            // module.
            var filePath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), AppModelConstants.RegisterFireWallFileName);

            // A failed registration leaves the flag false, so the next call tries again.
            IsUnblockedFirewall = this.myPreparationUseCase.RegisterFirewallUnblock(filePath, AppModelConstants.RegisterFireWallAppName);
        }

        /// <inheritdoc />
        public void ResetFirewallUnblock()
        {
            if (IsUnblockedFirewall)
            {
                var filePath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), AppModelConstants.RegisterFireWallFileName);
                // The same file and app name as in registration are used, so the reset matches the
                // earlier entry.
                if (this.myPreparationUseCase.ResetFirewallUnblock(filePath, AppModelConstants.RegisterFireWallAppName))
                {
                    // Cleared only on success, so a failed reset is tried again on the next call
                    // or on Terminate.
                    IsUnblockedFirewall = false;
                }
            }
        }

        /// <inheritdoc />
        public void LoadSupportedDeviceList()
        {
            // The shared device list is emptied first, so after this call it holds exactly one new
            // ESetupDeviceInfo.
            StorageFactory.GetSharedInstance<IESetupDeviceInfo>().RemoveAll();

            StorageFactory.GetSharedInstance<IESetupDeviceInfo>().Add(new ESetupDeviceInfo());
        }

        /// <inheritdoc />
        public void OpenWebViaBrowser(WebManualPrivacyPolicyType webManualType)
        {
            // The URL may be null or empty and is passed on unchanged.
            var url = GetSendingInformationDetailsUrl(webManualType);
            this.myPreparationUseCase.OpenWebManual(url);
        }

        /// <summary>
        /// Returns null when no ISendDetailsXMLInfo entry exists, because of the null-conditional
        /// reads, and an empty string for a type not handled by the switch.
        /// </summary>
        private static string GetSendingInformationDetailsUrl(WebManualPrivacyPolicyType webManualType)
        {
            var webUrl = string.Empty;
            // Only the first stored entry is used; any later entries are ignored.
            var content = StorageFactory.GetSharedInstanceAsReadOnly<ISendDetailsXMLInfo>().ListAllAsReadOnly().FirstOrDefault();

            switch (webManualType)
            {
                case WebManualPrivacyPolicyType.ServiceDetailWW:
                    webUrl = content?.ServiceDetail_WW;
                    break;
                case WebManualPrivacyPolicyType.ServiceDetailCN:
                    webUrl = content?.ServiceDetail_CN;
                    break;
                case WebManualPrivacyPolicyType.AnalysisDetailWW:
                    webUrl = content?.AnalysisDetail_WW;
                    break;
                case WebManualPrivacyPolicyType.AnalysisDetailCN:
                    webUrl = content?.AnalysisDetail_CN;
                    break;
                case WebManualPrivacyPolicyType.PrivacyPolisyWW:
                    webUrl = content?.PrivacyPolisy_WW;
                    break;
                case WebManualPrivacyPolicyType.PrivacyPolisyCN:
                    webUrl = content?.PrivacyPolisy_CN;
                    break;
                // An unhandled type keeps the initial empty string.
                default:
                    break;
            }

            return webUrl;
        }

        /// <summary>
        /// ESPの言語設定ファイルのパスを取得します。
        /// </summary>
        /// <returns>ESPの言語設定ファイルのパス。</returns>
        private string GetESPIniPath(string exeLangID)
        {
            var appInfo = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly()
                .Where(x => x.AppID == AppModelConstants.ESP_APPID)
                .FirstOrDefault();
            if (appInfo == null)
            {
                return null;
            }

            var retString = string.Empty;
            // Scans the dictionary for a key equal to the ID and stops at the first match.
            foreach (var val in AppModelDictionaries.ESPIniPathDictionary)
            {
                if (val.Key == exeLangID)
                {
                    retString = Path.Combine(appInfo.AppFileFullPath, "MESSAGE", val.Value, "message.INI");
                    break;
                }
            }

            return retString;
        }

        /// <summary>
        /// Eulaファイルのフルパスを取得します。
        /// </summary>
        /// <param name="exeLangID">ESUアプリケーションの言語情報。</param>
        /// <returns>Eulaファイルのフルパス。</returns>
        private static string GetEulaFileFullPath(string exeLangID)
        {
            var retString = string.Empty;

            var appInfo = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly()
                .Where(x => x.AppID == AppModelConstants.ESP_APPID)
                .FirstOrDefault();
            if (appInfo == null)
            {
                return retString;
            }

            var langFolder = string.Empty;
            foreach (var val in AppModelDictionaries.ESPIniPathDictionary)
            {
                if (val.Key == exeLangID)
                {
                    langFolder = val.Value;
                    break;
                }
            }

            // An unknown language ID leaves the folder empty, and no file name is built.
            if (string.IsNullOrEmpty(langFolder))
            {
                return retString;
            }

            var eulaFile = "Agreement_{0}.txt";
            // Formatted with the invariant culture, so the file name does not depend on the user's
            // locale.
            var fileName = string.Format(CultureInfo.InvariantCulture, eulaFile, langFolder);

            if (Environment.Is64BitProcess)
            {
                retString = Path.Combine(appInfo.AppFileFullPath, AppModelConstants.ESP_EULA_PATH64, fileName);
            }
            else
            {
                retString = Path.Combine(appInfo.AppFileFullPath, AppModelConstants.ESP_EULA_PATH, fileName);
            }

            return retString;
        }
    }
}
