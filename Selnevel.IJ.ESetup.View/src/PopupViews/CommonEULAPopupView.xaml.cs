namespace Selnevel.IJ.ESetup.View.PopupViews
{
    using Selnevel.IJ.Common.View.Views;

    /// <summary>
    /// Interaction logic for CommonEULAPopupView.xaml
    /// </summary>
    public partial class CommonEULAPopupView : DisposableViewBase
    {
        /// <summary>
        /// Initializes a new instance of the CommonEULAPopupView class.
        /// </summary>
        public CommonEULAPopupView()
        {
            // Builds the read-only agreement text box; this view holds nothing of its own to
            // release on dispose, so both dispose overrides stay empty.
            this.InitializeComponent();
        }

        /// <summary>
        /// Dispose Managed Resource 
        /// </summary>
        protected override void DisposeManagedResources()
        {
           
        }

        /// <summary>
        /// Dispose Un Managed Resource 
        /// </summary>
        protected override void DisposeUnmanagedResources()
        {
        }
    }
}
