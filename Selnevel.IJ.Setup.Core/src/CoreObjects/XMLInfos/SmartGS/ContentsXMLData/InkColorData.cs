/*
 * One ink colour entry, with internal name, display name and image path, kept in
 * SmartGSContentsXMLInfo.InkColor.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    public class InkColorData : IInkColorData
    {
        public string InkName { get; set; }
        public string InkShowName { get; set; }
        public string ImagePath { get; set; }
    }
}
