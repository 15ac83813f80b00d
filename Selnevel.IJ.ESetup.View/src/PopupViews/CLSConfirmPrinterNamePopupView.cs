namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// CLSConfirmPrinterNamePopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class CLSConfirmPrinterNamePopupView : ESetupPopupView
    {
    }
}
