/*
 * The plain popup: the popups that AppDictionaries names without a view of their own derive from
 * it. A popup binds to the view model of the screen beneath it, so it shows the popup's name and
 * that screen's values and commands, which include the popup's buttons.
 */
namespace Selnevel.IJ.ESetup.View.PopupViews
{
    using Selnevel.IJ.Common.View.Views;

    /// <summary>
    /// 汎用ポップアップView
    /// </summary>
    public partial class ESetupPopupView : DisposableViewBase
    {
        /// <summary>
        /// Initializes a new instance of the ESetupPopupView class.
        /// </summary>
        public ESetupPopupView()
        {
            this.InitializeComponent();

            // The popup's own text is not in the project yet; its name tells which popup it is.
            this.popupName.Text = this.GetType().Name;
        }
    }
}
