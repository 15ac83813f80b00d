using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.ESetup.View.MyUserControl;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System.Collections.Generic;
using System.Windows;

namespace Selnevel.IJ.ESetup.View.Views
{
    /// <summary>
    /// Interaction logic for SelectIFForUniqueProductsView.xaml
    /// </summary>
    public partial class SelectIFForUniqueProductsView : DirectionFocusUserControl
    {
        /// <summary>
        /// Constructor of SelectIFForUniqueProductsView.
        /// </summary>
        public SelectIFForUniqueProductsView()
        {
            InitializeComponent();
            // This binds to SupportIFList on the DataContext, so the list arrives through the
            // change callback.
            this.SetBinding(SupportIFListProperty, "SupportIFList");
        }

        // Dependency property"SupportIFList".

        /// <summary>
        /// Gets or sets SupportIFList.
        /// </summary>
        public List<SupportIF> SupportIFList
        {
            get { return this.GetValue(SupportIFListProperty) as List<SupportIF>; }
            set { this.SetValue(SupportIFListProperty, value); }
        }

        // Register dependency property.

        /// <summary>
        /// The public static property of "SupportIfListProperty".
        /// </summary>
        public static readonly DependencyProperty SupportIFListProperty = RegisterDependency<List<SupportIF>>("SupportIFList");

        /// <summary>
        /// Register the dependency property.
        /// </summary>
        /// <typeparam name="T">Property type.</typeparam>
        /// <param name="propertyName">Property name.</param>
        /// <returns>DependencyProperty.</returns>
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // Only SupportIFList is registered with a change callback; any other name gets
            // default(T) and no callback.
            if (propertyName == "SupportIFList")
            {
                return DependencyProperty.Register(propertyName, typeof(T), typeof(SelectIFForUniqueProductsView), new FrameworkPropertyMetadata(null, OnDependencyPropertyChanged));
            }
            else
            {
                return DependencyProperty.Register(propertyName, typeof(T), typeof(SelectIFForUniqueProductsView), new FrameworkPropertyMetadata(default(T)));
            }
        }

        /// <summary>
        /// The changed callback when the dependency value changed.
        /// </summary>
        /// <param name="obj">The source of dependency object.</param>
        /// <param name="e">The event argument.</param>
        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            SelectIFForUniqueProductsView view = obj as SelectIFForUniqueProductsView;
            if (view != null && e.Property.Name == "SupportIFList")
            {
                // A null list leaves the panel as it is.
                if (view.SupportIFList == null)
                {
                    return;
                }

                // One SelectIFControl is appended per entry, in list order. The panel is not
                // cleared first, so each new list adds to the existing controls.
                for (int i = 0; i < view.SupportIFList.Count; i++)
                {
                    view.stackPanel.Children.Add(new SelectIFControl(view.SupportIFList[i]));
                }
            }
        }
    }
}
