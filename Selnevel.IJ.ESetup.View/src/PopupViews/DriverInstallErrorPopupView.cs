namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// DriverInstallErrorPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class DriverInstallErrorPopupView : ESetupPopupView
    {
    }
}
