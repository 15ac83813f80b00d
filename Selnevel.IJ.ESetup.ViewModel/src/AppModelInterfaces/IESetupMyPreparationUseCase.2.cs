/*
 * Declares the preparation work before setup. This covers firewall unblock registration and reset,
 * EULA text looked up by language ID, installing ESP and loading the supported-device list. It
 * also records the user's sending-information and age answers and opens policy pages in a browser.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    public interface IESetupMyPreparationUseCase
    {
        void RegisterFirewallUnblock();

        void ResetFirewallUnblock();

        SendingInfoDetailsType GetShowSendingInformationDetailsType();

        string GetEulaTextFromFile(string exeLangID);

        ViewProcessResult InstallESP();

        void LoadSupportedDeviceList();

        void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis);

        void SaveAskAgeResultForSendingInformation(bool isAgree);

        void OpenWebViaBrowser(WebManualPrivacyPolicyType webManualType);
    }
}
