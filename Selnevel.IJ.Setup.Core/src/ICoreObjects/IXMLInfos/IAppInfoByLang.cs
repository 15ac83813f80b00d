/*
 * Holds one language's application URL, with the OS coverage nested beneath it.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {
    public interface IAppInfoByLang {
        string LangID { get; set; }
        string AppUrl { get; set; }
        IAppCoverOS AppCoverOS { get; set; }
    }
}
