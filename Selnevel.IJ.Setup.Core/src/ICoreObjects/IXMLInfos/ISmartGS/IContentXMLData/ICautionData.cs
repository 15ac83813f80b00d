/*
 * Describes a caution popup: a title, a list of message-and-image details, and buttons that reuse
 * IButtonData.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData {
    public interface ICautionData {
        string Title { get; set; }
        List<ICautionDetailData> CautionDetailList { get; set; }
        List<IButtonData> ButtonList { get; set; }
    }
}
