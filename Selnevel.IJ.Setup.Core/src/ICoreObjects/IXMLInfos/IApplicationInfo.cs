/*
 * Holds an application's name, OS and language as three plain strings.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {

    public interface IApplicationInfo {
        string Name { get; set; }
        string OS { get; set; }
        string Lang { get; set; }
    }
}
