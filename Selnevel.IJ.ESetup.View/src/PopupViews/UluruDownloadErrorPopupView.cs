namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// UluruDownloadErrorPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class UluruDownloadErrorPopupView : ESetupPopupView
    {
    }
}
