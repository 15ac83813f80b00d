using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    /// <summary>
    /// ViewのData
    /// </summary>
    public class ViewData : IViewData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ViewData()
        {
            // The caution object and both lists are created up front, so a view without them stays
            // non-null; IsShowCaution decides whether the caution is used.
            this.ButtonList = new List<IButtonData>();
            this.Caution = new CautionData();
            this.ListDataList = new List<IListData>();
        }

        /// <summary>
        /// 場面名
        /// </summary>
        public string SceneName { get; set; }

        /// <summary>
        /// タイトル
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 画像のパス
        /// </summary>
        public string ImagePath { get; set; }

        /// <summary>
        /// メッセージ
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// インク色 有無
        /// </summary>
        public bool IsShowInkView { get; set; }

        /// <summary>
        /// リスト 有無
        /// </summary>
        public bool IsListView { get; set; }

        /// <summary>
        /// プログレス 有無
        /// </summary>
        public bool IsProgressView { get; set; }

        /// <summary>
        /// プログレスで表示する文言
        /// </summary>
        public string ProgressString { get; set; }


        /// <summary>
        /// Param付属
        /// </summary>
        public bool IsAutoReplyWithParam { get; set; }

        /// <summary>
        /// Param
        /// </summary>
        public string AutoReplyParam { get; set; }

        /// <summary>
        /// The flags below mark views answered automatically, using language, country or time.
        /// </summary>
        public bool IsAutoReplyWithActionLangage { get; set; }

        public bool IsAutoReplyWithActionCountry { get; set; }

        public bool IsAutoReplyWithActionTime { get; set; }


        /// <summary>
        /// 表示するボタンリスト
        /// </summary>
        public List<IButtonData> ButtonList { get; set; }

        /// <summary>
        /// リスト用のデータ
        /// </summary>
        public List<IListData> ListDataList { get; set; }

        /// <summary>
        /// 注意喚起の有無
        /// </summary>
        public bool IsShowCaution { get; set; }

        /// <summary>
        /// 注意喚起用情報
        /// </summary>
        public ICautionData Caution { get; set; }
    }
}
