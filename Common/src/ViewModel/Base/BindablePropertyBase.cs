using System.ComponentModel;
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Common.ViewModel.Base
{
    /// <summary>
    /// Base of objects whose properties the views bind to.
    /// </summary>
    public abstract class BindablePropertyBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised when a property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets the field and raises PropertyChanged when the value changed.
        /// </summary>
        /// <typeparam name="T">The property type.</typeparam>
        /// <param name="field">The backing field.</param>
        /// <param name="value">The new value.</param>
        /// <param name="propertyName">The property's name; the caller's member name when left out.</param>
        /// <returns>True when the value changed.</returns>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            return BindingHelper.SetProperty(ref field, value, this.PropertyChanged, this, propertyName);
        }

        /// <summary>
        /// Raises PropertyChanged for a property.
        /// </summary>
        /// <param name="propertyName">The property's name; the caller's member name when left out.</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Gives the name of the calling property, for passing it on explicitly.
        /// </summary>
        /// <param name="propertyName">Filled with the caller's member name.</param>
        /// <returns>The property's name.</returns>
        protected string GetPropertyName([CallerMemberName] string propertyName = null)
        {
            return propertyName;
        }
    }
}
