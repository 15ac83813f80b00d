namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// UluruConnectionFailPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class UluruConnectionFailPopupView : ESetupPopupView
    {
    }
}
