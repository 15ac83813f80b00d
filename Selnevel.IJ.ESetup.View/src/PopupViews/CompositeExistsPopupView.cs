namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// CompositeExistsPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class CompositeExistsPopupView : ESetupPopupView
    {
    }
}
