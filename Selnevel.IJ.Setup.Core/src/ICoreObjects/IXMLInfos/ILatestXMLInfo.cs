/*
 * Root shape for one parsed document: six CD-prefixed header strings, then OS coverage, device
 * info, setup info and the per-application list. The interfaces declared alongside it fill those
 * branches.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {

    public interface ILatestXMLInfo {
        string CDFormat { get; set; }
        string CDDocID { get; set; }
        string CDVer { get; set; }
        string CDType { get; set; }
        string CDNo { get; set; }
        string CDLang { get; set; }
        IMyCoverOS MyCoverOS { get; set; }
        IDeviceInfo DeviceInfo { get; set; }
        IMSetupInfo MSetupInfo { get; set; }
        List<IAppInfo> AppInfoList { get; set; }
    }
}
