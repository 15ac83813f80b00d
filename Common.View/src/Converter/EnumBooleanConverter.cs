using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Selnevel.IJ.Common.View.Converter
{
    /// <summary>
    /// Binds a radio button to an enum property: checked when the property holds the member
    /// named by the converter parameter, and checking it sets that member.
    /// </summary>
    public class EnumBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Whether the enum value is the member the parameter names.
        /// </summary>
        /// <param name="value">The enum value.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Name of the member.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>True when they match; UnsetValue when either is missing.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || !(parameter is string memberName) || !Enum.IsDefined(value.GetType(), memberName))
            {
                return DependencyProperty.UnsetValue;
            }

            return Enum.Parse(value.GetType(), memberName).Equals(value);
        }

        /// <summary>
        /// Gives the member the parameter names when the radio button was checked.
        /// </summary>
        /// <param name="value">Whether the radio button is checked.</param>
        /// <param name="targetType">The enum type.</param>
        /// <param name="parameter">Name of the member.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>The member; DoNothing when unchecked, since only the checked button sets the property.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool isChecked) || !isChecked || !(parameter is string memberName))
            {
                return Binding.DoNothing;
            }

            return Enum.Parse(Nullable.GetUnderlyingType(targetType) ?? targetType, memberName);
        }
    }
}
