namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// DownloadCancelPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class DownloadCancelPopupView : ESetupPopupView
    {
    }
}
