namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// WiredConfirmConnectMethodPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class WiredConfirmConnectMethodPopupView : ESetupPopupView
    {
    }
}
