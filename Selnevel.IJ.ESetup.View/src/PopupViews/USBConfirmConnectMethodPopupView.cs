namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// USBConfirmConnectMethodPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class USBConfirmConnectMethodPopupView : ESetupPopupView
    {
    }
}
