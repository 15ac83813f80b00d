namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// CLSConfirmConnectPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class CLSConfirmConnectPopupView : ESetupPopupView
    {
    }
}
