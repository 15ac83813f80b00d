namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// UluruDownloadCancelPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class UluruDownloadCancelPopupView : ESetupPopupView
    {
    }
}
