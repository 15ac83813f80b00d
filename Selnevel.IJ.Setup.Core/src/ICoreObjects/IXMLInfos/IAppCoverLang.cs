/*
 * Groups per-language application entries, each an IAppInfoByLang, under a language-mode string.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {
    public interface IAppCoverLang {
        string LangModeType { get; set; }
        List<IAppInfoByLang> AppInfoListByLang { get; set; }
    }
}
