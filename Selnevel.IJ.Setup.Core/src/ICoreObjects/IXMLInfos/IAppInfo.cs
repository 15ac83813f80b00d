/*
 * Links an application ID to its language coverage, the top of the application, language and OS
 * chain.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {
    public interface IAppInfo {
        string AppID { get; set; }
        IAppCoverLang AppCoverLang { get; set; }
    }
}
