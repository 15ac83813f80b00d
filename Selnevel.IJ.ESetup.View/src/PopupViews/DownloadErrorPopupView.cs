namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// DownloadErrorPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class DownloadErrorPopupView : ESetupPopupView
    {
    }
}
