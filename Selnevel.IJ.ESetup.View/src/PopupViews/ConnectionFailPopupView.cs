namespace Selnevel.IJ.ESetup.View.PopupViews
{
    /// <summary>
    /// ConnectionFailPopup (AppDictionaries' popup rows): the plain popup over the screen's view model.
    /// </summary>
    public class ConnectionFailPopupView : ESetupPopupView
    {
    }
}
