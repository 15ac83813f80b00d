/*
 * A user control whose only behavior is giving keyboard focus to its msg element once the control
 * has loaded.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace Selnevel.IJ.ESetup.View.Views
{
    /// <summary>
    /// Interaction logic for EulaView.xaml
    /// </summary>
    public partial class EulaView : UserControl
    {
        public EulaView()
        {
            InitializeComponent();
            this.Loaded += EulaView_Loaded;
        }

        private void EulaView_Loaded(object sender, RoutedEventArgs e)
        {
            // This waits for Loaded because an element cannot take keyboard focus before it is in
            // the visual tree.
            Keyboard.Focus(msg);
        }
    }
}
