/*
 * One ink status entry, a status name and its image path, kept in
 * SmartGSContentsXMLInfo.InkStatus.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    public class InkStatusData : IInkStatusData
    {
        public string StatusName { get; set; }
        public string ImagePath { get; set; }

    }
}
