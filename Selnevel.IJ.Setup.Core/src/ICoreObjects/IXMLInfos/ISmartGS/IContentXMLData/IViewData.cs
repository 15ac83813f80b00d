/*
 * Holds one scene's display data: text and an image, switches for the ink, list and progress
 * layouts, auto-reply switches for a parameter, language, country or time, and the scene's buttons
 * and list items. A caution block rides along, gated by IsShowCaution. The layout switches are
 * independent bools, so nothing here stops two of them from being true at once.
 */
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData {
    public interface IViewData {

        string SceneName { get; set; }
        string Title { get; set; }
        string ImagePath { get; set; }
        string Message { get; set; }
        Boolean IsShowInkView { get; set; }
        Boolean IsListView { get; set; }

        Boolean IsProgressView { get; set; }

        string ProgressString { get; set; }

        Boolean IsAutoReplyWithParam { get; set; }
        string AutoReplyParam { get; set; }

        Boolean IsAutoReplyWithActionLangage { get; set; }
        Boolean IsAutoReplyWithActionCountry { get; set; }
        Boolean IsAutoReplyWithActionTime { get; set; }

        List<IButtonData> ButtonList { get; set; }
        List<IListData> ListDataList { get; set; }

        Boolean IsShowCaution { get; set; }
        ICautionData Caution { get; set; }
    }
}
