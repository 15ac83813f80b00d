using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.View.Views;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.ESetup.View.Views
{
    /// <summary>
    /// Interaction logic for InputIPAddressView.xaml
    /// </summary>
    public partial class InputIPAddressView : DirectionFocusUserControl, INotifyPropertyChanged
    {
        private bool nextBtnState = false;

        #region PropertyChanged
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets NextBtnState.
        /// </summary>
        public bool NextBtnState
        {
            get { return this.nextBtnState; }
            // The name passed must match the property name exactly, or bindings on NextBtnState
            // will not refresh.
            set { BindingHelper.SetProperty<bool>(ref this.nextBtnState, value, this.PropertyChanged, this, "NextBtnState"); }
        }
        #endregion

        /// <summary>
        /// Constructor of InputIPAddressView.
        /// </summary>
        public InputIPAddressView()
        {
            InitializeComponent();
            this.Loaded += InputIPAddressView_Loaded;
        }

        /// <summary>
        /// The event of str address TextChanged.
        /// </summary>
        /// <param name="sender">TextChanged sender.</param>
        /// <param name="e">TextChanged event arguments.</param>
        private void Str_IPv4_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each text box re-evaluates Next on every keystroke, so the button follows the
            // current input.
            UpdateEnableNextBtnForIPv4();
        }

        /// <summary>
        /// The event of str address TextChanged.
        /// </summary>
        /// <param name="sender">TextChanged sender.</param>
        /// <param name="e">TextChanged event arguments.</param>
        private void Str_IPv6_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateEnableNextBtnForIPv6AndHost(Str_IPv6.Text);
        }

        /// <summary>
        /// The event of str address TextChanged.
        /// </summary>
        /// <param name="sender">TextChanged sender.</param>
        /// <param name="e">TextChanged event arguments.</param>
        private void Str_Host_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateEnableNextBtnForIPv6AndHost(Str_Host.Text);
        }

        /// <summary>
        /// The event of Radio button of "IPv4" is Checked.
        /// </summary>
        /// <param name="sender">Checked sender.</param>
        /// <param name="e">Checked event arguments.</param>
        private void Rd_IPv4_Checked(object sender, RoutedEventArgs e)
        {
            // Checking a radio button re-evaluates Next against that option's own text box, so
            // switching to an option with an empty box disables Next straight away.
            UpdateEnableNextBtnForIPv4();
        }

        /// <summary>
        /// The event of Radio button of "IPv6" is Checked.
        /// </summary>
        /// <param name="sender">Checked sender.</param>
        /// <param name="e">Checked event arguments.</param>
        private void Rd_IPv6_Checked(object sender, RoutedEventArgs e)
        {
            UpdateEnableNextBtnForIPv6AndHost(Str_IPv6.Text);
        }

        /// <summary>
        /// The event of Radio button of "Host" is Checked.
        /// </summary>
        /// <param name="sender">Checked sender.</param>
        /// <param name="e">Checked event arguments.</param>
        private void Rd_Host_Checked(object sender, RoutedEventArgs e)
        {
            UpdateEnableNextBtnForIPv6AndHost(Str_Host.Text);
        }

        /// <summary>
        /// Update enable or disable next button.
        /// </summary>
        private void UpdateEnableNextBtnForIPv4()
        {
            // The null/empty test comes first because Regex.IsMatch throws on a null input.
            NextBtnState = !string.IsNullOrEmpty(Str_IPv4.Text) && IsIpv4Address(Str_IPv4.Text);
        }

        /// <summary>
        /// Update enable or disable next button.
        /// </summary>
        /// <param name="str">String of the TextBox.</param>
        private void UpdateEnableNextBtnForIPv6AndHost(string str)
        {
            // IPv6 and host names get no format check: any non-empty text, including only spaces,
            // enables Next.
            NextBtnState = !string.IsNullOrEmpty(str);
        }

        /// <summary>
        /// Determines whether the specified string is IpV4 address.
        /// </summary>
        /// <param name="str">String.</param>
        /// <returns>Returns True if is IpV4 address; otherwise, returns False.</returns>
        private static bool IsIpv4Address(string str)
        {
            string octet = @"([01]?[0-9]{1,2}|2[0-4][0-9]|25[0-5])";
            string pattern = "^" + octet + @"\." + octet + @"\." + octet + @"\." + octet + "$"; // IpV4 address.
            if (Regex.IsMatch(str, pattern))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The event of InputIPAddressView Loaded.
        /// </summary>
        /// <param name="sender">Loaded sender.</param>
        /// <param name="e">Loaded event arguments.</param>
        private void InputIPAddressView_Loaded(object sender, RoutedEventArgs e)
        {
            // IPv4 is the option focused first when the page opens.
            Keyboard.Focus(this.Rd_IPv4);
        }
    }
}
