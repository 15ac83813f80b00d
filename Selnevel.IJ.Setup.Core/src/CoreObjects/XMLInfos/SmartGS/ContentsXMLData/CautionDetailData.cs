/*
 * Pairs one caution message with an image path, as held in CautionData's detail list.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    class CautionDetailData : ICautionDetailData
    {
        public string Message { get; set; }
        public string ImagePath { get; set; }
    }
}
