namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// UluruCertDriverInstallErrorPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class UluruCertDriverInstallErrorPopupView : ESetupPopupView
    {
    }
}
