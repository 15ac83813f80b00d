namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// CertDriverInstallErrorPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class CertDriverInstallErrorPopupView : ESetupPopupView
    {
    }
}
