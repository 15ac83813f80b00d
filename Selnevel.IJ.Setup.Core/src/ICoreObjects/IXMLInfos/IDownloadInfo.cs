/*
 * One downloadable item: an ID, a URL, and a size and capacity kept as strings rather than
 * numbers.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {
    public interface IDownloadInfo {
        string ID { get; set; }
        string URL { get; set; }
        string Size { get; set; }
        string Capacity { get; set; }
    }
}
