/*
 * Turns a bound value into a localized driver label for a one-way WPF binding. Convert compares
 * the value's ToString() text against a fixed set of names and returns the matching string from
 * the View project's resources. ConvertBack throws, so the binding must not write back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using ESE_View= Selnevel.IJ.ESetup.View.Properties;

namespace Selnevel.IJ.ESetup.View.Converter
{
    /// <summary>
    /// PdlType to String convert class
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    [ValueConversion(typeof(PdlType), typeof(string))]
    public class PdlTypeToStringConverter : IValueConverter
    {
        /// <summary>
        /// PdlType:PdlType to String convert
        /// String :String to PdlType convert
        /// </summary>
        /// <param name="value">変換元</param> 
        /// <param name="targetType">バインド先のプロパティ型</param> 
        /// <param name="parameter">指定なし</param> 
        /// <param name="culture">指定なし</param> 
        /// <returns>バインド先プロパティに渡す値</returns> 
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value yields an empty label instead of failing on ToString().
            if (value == null)
            {
                return string.Empty;
            }

            // Matching is ordinal and case-sensitive on the text form, so "pcl5c" would not match
            // "Pcl5C". The value need not be a PdlType: any object whose ToString() returns one of
            // these names matches.
            if ("Bjc" == value.ToString())
            {
                return ESE_View.Resources.MSID_PDRIVER_001;
            }
            else if ("Pcl5C" == value.ToString())
            {
                return ESE_View.Resources.MSID_PDRIVER_002;
            }
            else if ("Pcl5e" == value.ToString())
            {
                return ESE_View.Resources.MSID_PDRIVER_003;
            }
            else if (PdlType.PDL_PCL6.ToString() == value.ToString())
            {
                // PdlType.PDL_PCL6.ToString() gives the enum member name, so this branch matches
                // only a value whose text is exactly "PDL_PCL6".
                return ESE_View.Resources.MSID_PDRIVER_004;
            }
            else if (PdlType.PDL_UFRII.ToString() == value.ToString())
            {
                return ESE_View.Resources.MSID_PDRIVER_005;
            }
            else if ("UfrIIc" == value.ToString())
            {
                return ESE_View.Resources.MSID_PDRIVER_006;
            }
            else if ("FmpPdl" == value.ToString())
            {
                return ESE_View.Resources.MSID_PDRIVER_007;
            }
            else
            {
                // A name outside the list falls through to an empty label rather than raising an
                // error.
                return string.Empty;
            }
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        /// <param name="value">変換先から戻された値(この例では文字列)</param>
        /// <param name="targetType">バインド元のプロパティ型(PdlType型)</param>
        /// <param name="parameter">指定なし</param>
        /// <param name="culture">指定なし</param>
        /// <returns>バインド元プロパティに渡す値</returns>
        /// <exception cref="NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A TwoWay or OneWayToSource binding that pushes a value back through this converter
            // raises NotImplementedException.
            throw new NotImplementedException();
        }
    }
}
