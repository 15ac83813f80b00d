namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// WirelessConfirmConnectMethodPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class WirelessConfirmConnectMethodPopupView : ESetupPopupView
    {
    }
}
