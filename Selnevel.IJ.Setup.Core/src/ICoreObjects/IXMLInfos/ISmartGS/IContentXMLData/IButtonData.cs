/*
 * Describes a button: a title, the data it sends, and two enums that pick its action and its
 * screen position. Both enums start with a zero "Non" member, so default(ButtonType) is
 * NonActionButton.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData {
    public interface IButtonData {
        string Title { get; set; }
        string SendData { get; set; }
        ButtonType ButtonActionType { get; set; }
        ButtonPosition ButtonPositionType { get; set; }
    }

    /// <summary>
    /// The members after NonActionButton are numbered implicitly from 1, so CloseDialogButton is 7,
    /// and inserting a member shifts every later value.
    /// </summary>
    public enum ButtonType {
        NonActionButton = 0,
        NextSceneButton,
        BackSceneButton,
        SendDataButton,
        SendSelectedDataButton,
        ShowWebManualButton,
        ShowWebManualButtonForConnectionError,
        CloseDialogButton
    }

    public enum ButtonPosition {
        NonPositionButton = 0,
        NextPositionButton,
        BackPositionButton,
        CancelPositionButton,
        ClosePositionButton
    }
}
