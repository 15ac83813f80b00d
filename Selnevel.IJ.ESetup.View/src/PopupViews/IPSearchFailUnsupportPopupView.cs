namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// IPSearchFailUnsupportPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class IPSearchFailUnsupportPopupView : ESetupPopupView
    {
    }
}
