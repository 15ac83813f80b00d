/*
 * One list entry: a parameter string and its title.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData {
    public interface IListData {
        string Param { get; set; }
        string Title { get; set; }
    }
}
