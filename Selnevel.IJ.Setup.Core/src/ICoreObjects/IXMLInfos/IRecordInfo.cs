/*
 * One versioned record: which OS versions it covers, which CD types and models it targets, and
 * which files it downloads, each held as a list.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {
    public interface IRecordInfo {
        string RecordID { get; set; }
        string RecordVer { get; set; }

        List<ISupportedOSInfo> CoverOSInfoList { get; set; }
        List<ITargetInfo> TargetInfoList { get; set; }
        List<IDownloadInfo> DownloadInfoList { get; set; }
    }
}
