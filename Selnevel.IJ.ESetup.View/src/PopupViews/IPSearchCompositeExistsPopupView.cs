namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// IPSearchCompositeExistsPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class IPSearchCompositeExistsPopupView : ESetupPopupView
    {
    }
}
