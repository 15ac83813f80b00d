/*
 * Has the same shape as IAppCoverOS: an OS type with the OS versions it covers.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {
    public interface IMyCoverOS {
        string OSType { get; set; }
        List<ISupportedOSInfo> SupportedOSInfo { get; set; }
    }
}
