using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.Common.View.Windows
{
    /// <summary>
    /// Finds the view of a screen's view model by name in the application's view assembly:
    /// XxxViewModel is shown by XxxView; a view model without a view of its own is shown by the
    /// view of the nearest base class that has one (XxxViewModelBase by XxxView).
    /// </summary>
    internal sealed class ViewTemplateSelector : DataTemplateSelector
    {
        private readonly Assembly viewAssembly;

        private readonly ConcurrentDictionary<Type, DataTemplate> templates = new ConcurrentDictionary<Type, DataTemplate>();

        /// <summary>
        /// Creates the selector over the assembly that holds the views.
        /// </summary>
        /// <param name="viewAssembly">The view assembly.</param>
        internal ViewTemplateSelector(Assembly viewAssembly)
        {
            this.viewAssembly = viewAssembly;
        }

        /// <summary>
        /// Gives the template that creates the view of a view model.
        /// </summary>
        /// <param name="item">The view model.</param>
        /// <param name="container">Not used.</param>
        /// <returns>The template, or null when the item is no view model or has no view.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (!(item is IViewModelBase))
            {
                return null;
            }

            return this.templates.GetOrAdd(item.GetType(), this.CreateTemplate);
        }

        private DataTemplate CreateTemplate(Type viewModelType)
        {
            for (var type = viewModelType; type != null; type = type.BaseType)
            {
                string viewName = ToViewName(type.Name);
                var viewType = viewName == null ? null : this.viewAssembly.GetTypes()
                    .FirstOrDefault(t => t.Name == viewName && typeof(FrameworkElement).IsAssignableFrom(t) && !t.IsAbstract);
                if (viewType != null)
                {
                    var template = new DataTemplate(viewModelType) { VisualTree = new FrameworkElementFactory(viewType) };
                    template.Seal();
                    return template;
                }
            }

            return null;
        }

        // "XxxViewModel" and "XxxViewModelBase" give "XxxView"; other names give null.
        private static string ToViewName(string typeName)
        {
            const string BaseSuffix = "Base";
            const string ViewModelSuffix = "ViewModel";
            string name = typeName.EndsWith(BaseSuffix, StringComparison.Ordinal) ? typeName.Substring(0, typeName.Length - BaseSuffix.Length) : typeName;
            return name.EndsWith(ViewModelSuffix, StringComparison.Ordinal) ? name.Substring(0, name.Length - ViewModelSuffix.Length) + "View" : null;
        }
    }
}
