/*
 * Shows one selectable connection interface as a radio label with an image, and it has two
 * construction paths. The parameterless constructor, used from XAML, waits for Loaded and copies
 * RadioButtonText and ImagePath into the named elements. The SupportIF constructor sets text and
 * image at once and binds IsCheckedRadio TwoWay to the DataContext's SelectedIF through
 * EnumBooleanConverter, using a parameter that names the interface.
 */
using Selnevel.IJ.Common.View.Converter;
using Selnevel.IJ.Common.View.Views;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using ESE_View = Selnevel.IJ.ESetup.View.Properties;

namespace Selnevel.IJ.ESetup.View.MyUserControl
{
    /// <summary>
    /// SelectIFControl.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectIFControl : DirectionFocusUserControl
    {

        #region Dependency Properties
        /// <summary>
        /// Registered through RegisterDependency, which gives this property a default of false.
        /// </summary>
        public static readonly DependencyProperty IsCheckedRadioProperty = RegisterDependency<bool>("IsCheckedRadio");
        #endregion

        /// <summary>
        ///  Constructor
        /// </summary>
        public SelectIFControl()
        {
            this.InitializeComponent();
            // The Loaded handler is attached only here, so RadioButtonText and ImagePath are read
            // only on this path and must be set before the control loads.
            this.Loaded += SelectIFWirelessControl_Loaded;
        }

        public SelectIFControl(SupportIF supportIF)
        {
            this.InitializeComponent();
            // This path never subscribes to Loaded, so RadioButtonText and ImagePath are ignored
            // when this constructor is used.
            this.SetUIForIF(supportIF);
        }

        private void SelectIFWirelessControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.radioButtonText.Text = this.RadioButtonText;
            // The image path is taken as a relative URI. A null ImagePath makes the Uri
            // constructor throw.
            this.image.Source = new BitmapImage(new System.Uri(this.ImagePath, System.UriKind.Relative));
        }

        /// <summary>
        /// IsCheckedRadio
        /// </summary>        
        public bool IsCheckedRadio
        {
            set { this.SetValue(IsCheckedRadioProperty, value); }
            get { return (bool)this.GetValue(IsCheckedRadioProperty); }
        }

        public string RadioButtonText
        {
            set;
            get;
        }
        public string ImagePath
        {
            set;
            get;
        }

        private void SetUIForIF(SupportIF supportIF)
        {
            // The path "SelectedIF" has no explicit source, so it resolves against the control's
            // DataContext.
            var radioButtonBinding = new Binding("SelectedIF")
            {
                Mode = BindingMode.TwoWay,
                Converter = new EnumBooleanConverter()
            };

            // A SupportIF value other than these three leaves the text and image unset and the
            // binding without a converter parameter.
            if (supportIF == SupportIF.Wireless)
            {
                radioButtonBinding.ConverterParameter = "Wifi";
                
                this.radioButtonText.Text = ESE_View.Resources.MSID_LABEL_009;
                this.image.Source = new BitmapImage(new System.Uri("../Resources/PNG/SelectIFWirelessInfra.png", System.UriKind.Relative));
            }
            else if (supportIF == SupportIF.Wired)
            {
                radioButtonBinding.ConverterParameter = "WiredLan";
                
                this.radioButtonText.Text = ESE_View.Resources.MSID_LABEL_010;
                this.image.Source = new BitmapImage(new System.Uri("../Resources/PNG/SelectIFWired.png", System.UriKind.Relative));
            }
            else if (supportIF == SupportIF.Usb)
            {
                radioButtonBinding.ConverterParameter = "Usb";
                 
                this.radioButtonText.Text = ESE_View.Resources.MSID_LABEL_011;
                this.image.Source = new BitmapImage(new System.Uri("../Resources/PNG/SelectIFUSB.png", System.UriKind.Relative));
            }
            // The binding is applied after the branches in every case.
            this.SetBinding(IsCheckedRadioProperty, radioButtonBinding);
        }

        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // IsCheckedRadio gets an explicit default of false, and any other name gets
            // default(T). For bool both give false.
            if (propertyName == nameof(IsCheckedRadio))
            {
                return DependencyProperty.Register(
                    propertyName, typeof(T), typeof(SelectIFControl), new FrameworkPropertyMetadata(false));
            }
            else
            {
                return DependencyProperty.Register(
                    propertyName, typeof(T), typeof(SelectIFControl), new FrameworkPropertyMetadata(default(T)));
            }
        }
    }
}
