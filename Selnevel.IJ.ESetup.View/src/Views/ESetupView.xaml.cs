/*
 * The plain view of every screen that has no view of its own: MainWindowBase shows a view model
 * by the view named after it or after its nearest base class, and all screens derive from
 * ESetupViewModelBase. It lists what the screen's view model offers: its values, a check box for
 * each yes/no value, a list for each collection, and a button for each command the user can
 * give (commands the screen runs by itself are left out).
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Selnevel.IJ.ESetup.View.Views
{
    /// <summary>
    /// 画面固有のViewを持たない画面の汎用View
    /// </summary>
    public partial class ESetupView : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ESetupView()
        {
            this.InitializeComponent();
            this.DataContextChanged += (sender, e) => this.BuildElements();
        }

        /// <summary>
        /// Builds one element per property of the view model now in the data context.
        /// </summary>
        private void BuildElements()
        {
            this.propertyPanel.Children.Clear();
            this.commandPanel.Children.Clear();
            var viewModel = this.DataContext;
            this.screenName.Text = viewModel?.GetType().Name;
            if (viewModel == null)
            {
                return;
            }

            foreach (var property in viewModel.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).OrderBy(p => p.MetadataToken))
            {
                if (typeof(ICommand).IsAssignableFrom(property.PropertyType))
                {
                    if (IsUserCommand(property.Name))
                    {
                        var button = new Button { Content = property.Name.Replace("Command", string.Empty) };
                        button.SetBinding(Button.CommandProperty, property.Name);
                        this.commandPanel.Children.Add(button);
                    }
                }
                else if (property.DeclaringType?.Namespace?.StartsWith("Selnevel.IJ.ESetup", System.StringComparison.Ordinal) == true)
                {
                    // Only the screen's own values: the framework's state (popup shown, exit
                    // button) is not the user's business.
                    this.propertyPanel.Children.Add(CreateValueElement(property));
                }
            }
        }

        /// <summary>
        /// Commands the screen runs by itself (auto navigation, inner commands) get no button,
        /// except moving on, which a screen without buttons of its own needs.
        /// </summary>
        private static bool IsUserCommand(string commandName)
        {
            return commandName == "InnerGotoNextCommand"
                || (commandName != "AutoNavigateCommand" && !commandName.Contains("Inner"));
        }

        /// <summary>
        /// A check box for a yes/no value, a list for a collection, else the value as text.
        /// </summary>
        private static UIElement CreateValueElement(PropertyInfo property)
        {
            bool isWritable = property.CanWrite && property.SetMethod?.IsPublic == true;
            if (property.PropertyType == typeof(bool) || property.PropertyType == typeof(bool?))
            {
                var checkBox = new CheckBox { Content = property.Name, IsEnabled = isWritable };
                checkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding(property.Name) { Mode = isWritable ? BindingMode.TwoWay : BindingMode.OneWay });
                return checkBox;
            }

            if (typeof(IEnumerable).IsAssignableFrom(property.PropertyType) && property.PropertyType != typeof(string))
            {
                var listBox = new ListBox();
                listBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(property.Name) { Mode = BindingMode.OneWay });
                return listBox;
            }

            var textBlock = new TextBlock();
            textBlock.SetBinding(TextBlock.TextProperty, new Binding(property.Name) { Mode = BindingMode.OneWay, StringFormat = property.Name + ": {0}" });
            return textBlock;
        }
    }
}
