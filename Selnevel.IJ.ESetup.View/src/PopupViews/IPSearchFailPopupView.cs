namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// IPSearchFailPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class IPSearchFailPopupView : ESetupPopupView
    {
    }
}
