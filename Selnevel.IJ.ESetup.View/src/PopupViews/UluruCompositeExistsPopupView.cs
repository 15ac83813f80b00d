namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// UluruCompositeExistsPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class UluruCompositeExistsPopupView : ESetupPopupView
    {
    }
}
