/*
 * Holds a version string plus service, analysis and privacy-policy texts, each kept twice under
 * _WW and _CN suffixes.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {

    public interface ISendDetailsXMLInfo {
        string Version { get; set; }
        string ServiceDetail_WW { get; set; }
        string AnalysisDetail_WW { get; set; }
        string PrivacyPolisy_WW { get; set; }
        string ServiceDetail_CN { get; set; }
        string AnalysisDetail_CN { get; set; }
        string PrivacyPolisy_CN { get; set; }
    }
}
