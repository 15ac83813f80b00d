/*
 * Holds one caution block for a view: a title, detail entries, image paths and buttons; ViewData
 * creates one for each view.
 */
using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    /// <summary>
    /// 注意喚起情報に使用するData
    /// </summary>
    public class CautionData : ICautionData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CautionData()
        {
            // Each list starts empty, so readers can enumerate or add without null checks unless a
            // caller later assigns null through a setter.
            this.CautionDetailList = new List<ICautionDetailData>();
            this.ImagePath = new List<string>();
            this.ButtonList = new List<IButtonData>();
        }
        /// <summary>
        /// 注意喚起タイトル
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 注意喚起詳細情報
        /// </summary>
        public List<ICautionDetailData> CautionDetailList { get; set; }

        /// <summary>
        /// 注意喚起画像パス
        /// </summary>
        public List<string> ImagePath { get; set; }

        /// <summary>
        /// 注意喚起ボタンリスト
        /// </summary>
        public List<IButtonData> ButtonList { get; set; }
    }
}
