namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// NicDiablePopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class NicDiablePopupView : ESetupPopupView
    {
    }
}
