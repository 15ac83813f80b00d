namespace Selnevel.IJ.ESetup.View.PopupViews
{
    using System.Windows;
    using System.Windows.Input;
    using Selnevel.IJ.Common.View.Views;
    /// <summary>
    /// Interaction logic for SelectSsid5GHzPopupView.xaml
    /// </summary>
    public partial class SelectSsid5GHzPopupView : DisposableViewBase
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the SelectSsid5GHzPopupView class.
        /// </summary>
        public SelectSsid5GHzPopupView()
        {
            // Hosts the shared network-and-password control; dispose passes through to it.
            this.InitializeComponent();
            this.Loaded += this.SelectSsid5GHzPopupView_Loaded;
        }

        #endregion

        #region Method
        /// <summary>
        /// Dispose Managed Resource 
        /// </summary>
        protected override void DisposeManagedResources()
        {
            // The embedded control is disposed with this popup; the null check covers a dispose
            // before InitializeComponent has run.
            this.ssidViewBase?.Dispose();
        }

        /// <summary>
        /// Dispose Un Managed Resource 
        /// </summary>
        protected override void DisposeUnmanagedResources()
        {
        }

        /// <summary>
        /// SelectSsid5GHzPopupView_Loaded
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">RoutedEventArgs e</param>
        private void SelectSsid5GHzPopupView_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus waits for Loaded because keyboard focus cannot be given to a control that is
            // not yet in a live visual tree.
            Keyboard.Focus(this.ssidViewBase.comboBox);
        }
        #endregion
    }
}
