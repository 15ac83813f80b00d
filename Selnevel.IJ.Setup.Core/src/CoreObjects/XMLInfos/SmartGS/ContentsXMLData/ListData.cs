/*
 * One list row, a title and its parameter, as held in ViewData.ListDataList.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    public class ListData : IListData
    {
        public string Param { get; set; }
        public string Title { get; set; }
    }
}
