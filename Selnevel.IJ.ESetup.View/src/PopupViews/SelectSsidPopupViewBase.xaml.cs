/*
 * Provides the shared SSID-and-password entry for the Wi-Fi selection popups. A masked password
 * box and a plain text box hold the same value and are kept in sync, and a check box picks which
 * one is visible. A combo box selection hides the comboDefault element. The IsCheckingPassword
 * property is bound to the data context and enables or disables all the inputs together.
 */
namespace Selnevel.IJ.ESetup.View.PopupViews
{
    using System.Diagnostics;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;

    using Selnevel.IJ.Common.View.Views;
    
    /// <summary>
    /// Interaction logic for SelectSsidPopupViewBase.xaml
    /// </summary>
    public partial class SelectSsidPopupViewBase : DisposableViewBase
    {
        #region DependencyProperties

        /// <summary>
        /// IsCheckingPassword Property
        /// </summary>
        public static readonly DependencyProperty IsCheckingPasswordProperty = RegisterDependency<bool>("IsCheckingPassword");

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the SelectSsidPopupViewBase class.
        /// </summary>
        public SelectSsidPopupViewBase()
        {
            this.InitializeComponent();
            // The binding path is "IsCheckingPassword" on the DataContext, so the view model
            // drives this property and each change reaches OnDependencyPropertyChanged.
            this.SetBinding(IsCheckingPasswordProperty, "IsCheckingPassword");
            // The path is built from the folder of the running executable, giving "<exe
            // folder>\Resources\GIF\SmallProcessing.gif", so it does not depend on the current
            // working directory.
            this.gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resources", "GIF", "SmallProcessing.gif");
        }
        #endregion

        #region Propeties

        /// <summary>
        /// Gets or sets IsCheckingPassword
        /// </summary>
        public bool IsCheckingPassword
        {
            get { return (bool)this.GetValue(SelectSsidPopupViewBase.IsCheckingPasswordProperty); }
            set { this.SetValue(SelectSsidPopupViewBase.IsCheckingPasswordProperty, value); }
        }
        #endregion

        #region Method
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

        /// <summary>
        /// SetDependencyProperty
        /// </summary>
        /// <typeparam name="T">T</typeparam>
        /// <param name="propertyName">PropertyName</param>
        /// <returns>DependencyProperty</returns>
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // The default value is default(T), so a bool property starts as false. Every property
            // registered here shares one change callback, which tells them apart by name.
            return DependencyProperty.Register(propertyName, typeof(T), typeof(SelectSsidPopupViewBase), new FrameworkPropertyMetadata(default(T), OnDependencyPropertyChanged));
        }

        /// <summary>
        /// OnDependencyPropertyChanged
        /// </summary>
        /// <param name="obj">DependencyObject obj</param>
        /// <param name="e">DependencyPropertyChangedEventArgs e</param>
        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The name check keeps any other property registered through RegisterDependency from
            // toggling the controls.
            if (obj as SelectSsidPopupViewBase is SelectSsidPopupViewBase ssidView && e.Property.Name == "IsCheckingPassword")
            {
                // While the check runs, the combo box, both password fields and the check box are
                // disabled so the entry cannot change. When it becomes false, all four are enabled
                // again.
                if (ssidView.IsCheckingPassword)
                {
                    ssidView.comboBox.IsEnabled = false;
                    ssidView.maskPass.IsEnabled = false;
                    ssidView.unMaskPass.IsEnabled = false;
                    ssidView.checkBox.IsEnabled = false;
                }
                else
                {
                    ssidView.comboBox.IsEnabled = true;
                    ssidView.maskPass.IsEnabled = true;
                    ssidView.unMaskPass.IsEnabled = true;
                    ssidView.checkBox.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// CheckBox OnChecked
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">RoutedEventArgs e</param>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (sender as CheckBox is CheckBox checkbox)
            {
                // IsChecked is a nullable bool, so only true shows the plain text box. False or
                // null shows the masked box. Hidden keeps each control's layout space, so
                // switching boxes does not move the layout.
                if (checkbox.IsChecked == true)
                {
                    this.unMaskPass.Visibility = Visibility.Visible;
                    this.maskPass.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.unMaskPass.Visibility = Visibility.Hidden;
                    this.maskPass.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Password OnChanged
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">RoutedEventArgs e</param>
        private void UnMaskPass_TextChanged(object sender, RoutedEventArgs e)
        {
            // One handler serves both boxes, and the sender's type decides which box is the source
            // of the edit.
            if (sender is TextBox)
            {
                // "[^ -~]" matches any character outside printable ASCII (space through tilde).
                // When one is found, the edit is undone by copying back the other box's value. For
                // example, typing "é" after "abc" restores "abc".
                if (!string.IsNullOrEmpty(this.unMaskPass.Text) && Regex.IsMatch(this.unMaskPass.Text, "[^ -~]"))
                {
                    this.unMaskPass.Text = this.maskPass.Password;
                }

                // Setting Password raises the password box's change event, which calls this
                // handler again. Because the two values are then equal, neither branch writes
                // again and the loop stops.
                if (this.maskPass.Password != this.unMaskPass.Text)
                {
                    this.maskPass.Password = this.unMaskPass.Text;
                }
            }
            else if (sender is PasswordBox)
            {
                if (!string.IsNullOrEmpty(this.maskPass.Password) && Regex.IsMatch(this.maskPass.Password, "[^ -~]"))
                {
                    this.maskPass.Password = this.unMaskPass.Text;
                }

                if (this.unMaskPass.Text != this.maskPass.Password)
                {
                    this.unMaskPass.Text = this.maskPass.Password;
                }
            }
        }

        /// <summary>
        /// ComboBox OnSelectionChanged
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">SelectionChangedEventArgs e</param>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any selection hides the comboDefault element. Nothing in this class makes it visible
            // again.
            if (sender is ComboBox)
            {
                this.comboDefault.Visibility = Visibility.Hidden;
            }
        }
        #endregion
    }
}
