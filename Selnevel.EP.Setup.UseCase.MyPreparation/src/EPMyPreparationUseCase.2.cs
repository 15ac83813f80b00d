/*
 * Exposes the My Preparation steps by handing each call to one of three services pulled from the
 * constructor's service list: firewall registration, send-information consent and ESP
 * installation, and opening the web manual. The consent methods read the first record of the
 * shared read-only send-details storage. Its version is passed along when agreements or the age
 * answer are saved. InstallESP takes an installer, which CreateAppInstallerInfo can supply, and
 * turns the stored ESP agreement into a flag for the install.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.EP.Setup.Core.IServices;
using Selnevel.EP.Setup.Core.IUseCases;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.EP.Setup.UseCase.MyPreparation
{
    /// <summary>
    /// My Preparationユースケースクラス
    /// <para>概要</para>
    /// <para>My Preparationのユースケースクラスです。</para>
    /// </summary>
    public class EPMyPreparationUseCase : UseCaseBase, IEPMyPreparationUseCase
    {
        /// <summary>
        /// Each service field holds what CreateAutoLogger returned for the extracted service, and
        /// every public method goes through these fields.
        /// </summary>
        private readonly IEPAppInstallService appInstallService;
        private readonly IAppInfoRegisterService registerService;
        private readonly IWebManualService webManualService;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <exception cref="ArgumentNullException">引数.serviceListがnullの場合</exception>
        /// <param name="serviceList">サービスリスト</param>
        public EPMyPreparationUseCase(IEnumerable<object> serviceList) : base(serviceList)
        {
            // Each service is looked up by its interface type and cast with as, so a list entry of
            // another type gives a null cast.
            appInstallService =
                (ExtractService(typeof(IEPAppInstallService)) as IEPAppInstallService).CreateAutoLogger();
            registerService =
                (ExtractService(typeof(IAppInfoRegisterService)) as IAppInfoRegisterService).CreateAutoLogger();
            webManualService =
                (ExtractService(typeof(IWebManualService)) as IWebManualService).CreateAutoLogger();
        }

        /// <inheritdoc />
        public bool RegisterFirewallUnblock(string appPath, string appName)
        {
            // A null service gives false instead of a registration result.
            return registerService?.RegistFirewallUnblock(appPath, appName) ?? false;
        }

        /// <inheritdoc />
        public bool ResetFirewallUnblock(string appPath, string appName)
        {
            return registerService == null ? false : registerService?.UnregistFirewallUnblock(appPath, appName) ?? false;
        }

        /// <inheritdoc />
        public bool IsNeedAskAgeForSendingInformation(string userLocale)
        {
            // Only an exact, case-sensitive "KR" leads to the age question, so "kr", null or an
            // empty locale all return false.
            if (!string.IsNullOrEmpty(userLocale) && userLocale.Equals("KR", StringComparison.Ordinal))
            {
                // A stored analysis agreement of 1 means no age question is needed. Any other
                // value, such as 0, returns true.
                registerService.GetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_EP_ANALYSIS, out var rtnValue);
                if (rtnValue == 1)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <inheritdoc />
        public bool IsNeedShowSendingInformationDetails()
        {
            // FirstOrDefault gives null when storage holds no record, and every check below uses
            // ?. for that case.
            var sendInfoXmlData =
                StorageFactory.GetSharedInstanceAsReadOnly<ISendDetailsXMLInfo>().ListAllAsReadOnly().FirstOrDefault();
            // Details are shown only when Version parses as an int and all six texts are
            // non-empty. For example, "3" passes but "v3" or a missing record returns false.
            if(!int.TryParse(sendInfoXmlData?.Version, out _) 
               || string.IsNullOrEmpty(sendInfoXmlData?.PrivacyPolisy_WW)
               || string.IsNullOrEmpty(sendInfoXmlData?.PrivacyPolisy_CN)
               || string.IsNullOrEmpty(sendInfoXmlData?.ServiceDetail_WW)
               || string.IsNullOrEmpty(sendInfoXmlData?.ServiceDetail_CN)
               || string.IsNullOrEmpty(sendInfoXmlData?.AnalysisDetail_WW)
               || string.IsNullOrEmpty(sendInfoXmlData?.AnalysisDetail_CN)
            )
            {
                return false;
            }    
            
            return true;
        }

        /// <inheritdoc />
        public void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis)
        {
            // The version is null when storage holds no record, and it is passed on unchanged.
            var version =
                StorageFactory.GetSharedInstanceAsReadOnly<ISendDetailsXMLInfo>().ListAllAsReadOnly().FirstOrDefault()?.Version;
            registerService.SaveSendInfoAgree(version, isAgreeService, isAgreeAnalysis);
        }

        /// <inheritdoc />
        public void SaveSendInfoAgreeAskAgeResult(bool isVerifyAgeOver14)
        {
            // The age answer is saved with the same send-details version as the agreements.
            var version =
                StorageFactory.GetSharedInstanceAsReadOnly<ISendDetailsXMLInfo>().ListAllAsReadOnly().FirstOrDefault()?.Version;
            registerService.SaveSendInfoAgreeAskAgeResult(version, isVerifyAgeOver14);
        }
        
        /// <inheritdoc />    
        public bool InstallESP(IAppInstaller installer)
        {
            // Only a stored ESP agreement of exactly 1 passes true to the install. Any other value
            // passes false.
            registerService.GetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_ESP, out var rtnValue);
            return appInstallService?.InstallESP(installer, rtnValue == 1) ?? false;
        }

        /// <inheritdoc />
        public IAppInstaller CreateAppInstallerInfo()
        {
            // Returns null when no install service is held.
            return appInstallService?.CreateAppInstallerInfo();
        }

        /// <inheritdoc />
        public void OpenWebManual(string url)
        {
            // The URL is passed through unchanged to the browser call.
            webManualService.OpenWebManualViaBrowser(url);
        }
    }
}
