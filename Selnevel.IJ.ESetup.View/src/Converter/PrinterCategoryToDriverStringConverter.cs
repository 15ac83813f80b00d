using System;
using System.Globalization;
using System.Windows.Data;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using ESE_View= Selnevel.IJ.ESetup.View.Properties;

namespace Selnevel.IJ.ESetup.View.Converter
{
    /// <summary>
    /// PrinterCategory to Driver String convert class
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    [ValueConversion(typeof(Enum), typeof(string))]
    public class PrinterCategoryToDriverStringConverter : IValueConverter
    {
        /// <summary>
        /// PrinterCategory:PrinterCategory to OSvendor convert
        /// String :String to string convert
        /// </summary>
        /// <param name="value">変換元</param> 
        /// <param name="targetType">バインド先のプロパティ型</param> 
        /// <param name="parameter">指定なし</param> 
        /// <param name="culture">指定なし</param> 
        /// <returns>バインド先プロパティに渡す値</returns> 
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter is the format template, so without it there is nothing to fill in and
            // the result is blank.
            if (value == null || parameter == null)
            {
                return string.Empty;
            }

            // Peripheral and Printer each insert their own application name into the template;
            // other categories give an empty string.
            if ("Peripheral" == value.ToString())
            {
                return SetText(parameter.ToString() , ESE_View.Resources.MSID_APPNAME_001);
            }
            else if ("Printer" == value.ToString())
            {
                return SetText(parameter.ToString() , ESE_View.Resources.MSID_APPNAME_002);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// to文字列の置き換え＋文字列調整
        /// </summary>
        /// <param name="baseText">ベース文字列</param>
        /// <param name="setText">置き換え文字列</param>
        /// <returns>置き換え結果</returns>
        private static string SetText(string baseText , string setText)
        {
            // Turns a C-style "%s" placeholder into a composite format slot, e.g. "Install %s"
            // becomes "Install {0}".
            var text = baseText?.Replace("%s", "{0}");

            // A template with stray braces, or a slot higher than {0}, makes string.Format throw
            // FormatException.
            return string.Format(CultureInfo.CurrentCulture,
                text,
                setText);
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        /// <param name="value">変換先から戻された値(この例では文字列)</param>
        /// <param name="targetType">バインド元のプロパティ型(PrinterCategory型)</param>
        /// <param name="parameter">指定なし</param>
        /// <param name="culture">指定なし</param>
        /// <returns>バインド元プロパティに渡す値</returns>
        /// <exception cref="NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Reverse conversion is not available; bind one way only.
            throw new NotImplementedException();
        }
    }
}
