/*
 * Ties an application ID and its descriptive info to a list of records, each with its own
 * versions, targets and downloads.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {
    public interface IApplicationXMLInfo {
        string AppID { get; set; }
        IApplicationInfo ApplicationInfo { get; set; }
        List<IRecordInfo> RecordInfoList { get; set; }
    }
}
