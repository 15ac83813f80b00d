namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// UluruIPSearchFailPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class UluruIPSearchFailPopupView : ESetupPopupView
    {
    }
}
