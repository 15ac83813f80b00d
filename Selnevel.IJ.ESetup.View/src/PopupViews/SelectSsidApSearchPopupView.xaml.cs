namespace Selnevel.IJ.ESetup.View.PopupViews
{
    using System.Windows;
    using System.Windows.Input;
    using Selnevel.IJ.Common.View.Views;
    /// <summary>
    /// Interaction logic for SelectSsidApSearchPopupView.xaml
    /// </summary>
    public partial class SelectSsidApSearchPopupView : DisposableViewBase
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the SelectSsidApSearchPopupView class.
        /// </summary>
        public SelectSsidApSearchPopupView()
        {
            // Hosts the shared network-and-password control; dispose passes through to it.
            this.InitializeComponent();
            this.Loaded += this.SelectSsidApSearchPopupView_Loaded;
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
        /// SelectSsidApSearchPopupView_Loaded
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">RoutedEventArgs e</param>
        private void SelectSsidApSearchPopupView_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus waits for Loaded because keyboard focus cannot be given to a control that is
            // not yet in a live visual tree.
            Keyboard.Focus(this.ssidViewBase.comboBox);
        }
        #endregion
    }
}
