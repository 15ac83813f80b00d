/*
 * Pairs an ink name with the name to show for it and an image path.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData {
    public interface IInkColorData {
        string InkName { get; set; }
        string InkShowName { get; set; }
        string ImagePath { get; set; }
    }
}
