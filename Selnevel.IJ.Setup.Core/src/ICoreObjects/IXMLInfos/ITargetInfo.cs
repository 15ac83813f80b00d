/*
 * Lists the CD types and target models that a record applies to.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {

    public interface ITargetInfo {
        List<string> CdType { get; set; }
        List<string> TargetModel { get; set; }
    }
}
