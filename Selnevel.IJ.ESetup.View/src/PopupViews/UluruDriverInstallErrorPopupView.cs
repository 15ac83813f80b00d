namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// UluruDriverInstallErrorPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class UluruDriverInstallErrorPopupView : ESetupPopupView
    {
    }
}
