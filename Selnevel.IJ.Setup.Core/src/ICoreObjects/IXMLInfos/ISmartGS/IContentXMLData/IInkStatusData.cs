/*
 * Pairs an ink status name with an image path.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData {
    public interface IInkStatusData {
        string StatusName { get; set; }
        string ImagePath { get; set; }
    }
}
