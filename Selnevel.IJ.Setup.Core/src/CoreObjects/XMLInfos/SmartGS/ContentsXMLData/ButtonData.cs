using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    /// <summary>
    /// Button情報
    /// </summary>
    public class ButtonData : IButtonData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ButtonData()
        {
            // A new button does nothing until a loader sets its action type; the position stays at
            // the enum default.
            this.ButtonActionType = ButtonType.NonActionButton;
        }

        /// <summary>
        /// Button表示文言
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Buttonが押下された時の送信Data
        /// </summary>
        public string SendData { get; set; }

        /// <summary>
        /// アクションの種類
        /// </summary>
        public ButtonType ButtonActionType { get; set; }

        /// <summary>
        /// Buttonの表示位置
        /// </summary>
        public ButtonPosition ButtonPositionType { get; set; }
    }
}
