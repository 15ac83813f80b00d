/*
 * One caution line: a message string and an image path.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData {
    public interface ICautionDetailData {
        string Message { get; set; }
        string ImagePath { get; set; }
    }
}
