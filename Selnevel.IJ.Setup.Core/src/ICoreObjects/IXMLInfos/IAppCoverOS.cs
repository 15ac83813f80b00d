/*
 * Pairs an OS type string with the OS versions, service packs and architectures it covers.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {
    public interface IAppCoverOS {
        string OSType { get; set; }
        List<ISupportedOSInfo> SupportedOSInfo { get; set; }
    }
}
