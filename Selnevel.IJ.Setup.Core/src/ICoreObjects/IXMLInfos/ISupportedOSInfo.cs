/*
 * One covered OS: its version, service-pack version and architecture, as strings.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {
    public interface ISupportedOSInfo {
        string OsVer { get; set; }
        string SpVer { get; set; }
        string Architecture { get; set; }
    }
}
