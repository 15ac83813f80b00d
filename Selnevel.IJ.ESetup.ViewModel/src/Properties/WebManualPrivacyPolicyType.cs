/*
 * Pages that OpenWebViaBrowser can open; each topic has a general and a CN variant.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum WebManualPrivacyPolicyType
    {
        Empty = 0,
        WEB_PrivacyPolicy,
        WEB_PrivacyPolicyCN,
        WEB_ServiceDetail,
        WEB_ServiceDetailCN,
        WEB_AnalysisDetail,
        WEB_AnalysisDetailCN
    }
}
