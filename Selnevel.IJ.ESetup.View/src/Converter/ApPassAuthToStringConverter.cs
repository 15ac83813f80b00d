using System;
using System.Globalization;
using System.Windows.Data;
using Selnevel.IJ.ESetup.View.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.View.Converter
{
    /// <summary>
    /// 認証方式結果を画面表示するためのコンバータ
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    [ValueConversion(typeof(Enum), typeof(string))]
    public class ApPassAuthToStringConverter : IValueConverter
    {
        /// <summary>
        /// 型変換へ引き渡し
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>変換結果</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null source shows as blank text rather than an error.
            if (value == null)
            {
                return string.Empty;
            }

            // Matched by name string, so a value of any enum or a string with the same member name
            // gives the same label.
            if ("Wep128" == value.ToString())
            {
                return Resources.MSID_LABEL_020;
            }

            if ("Wep40" == value.ToString())
            {
                return Resources.MSID_LABEL_021;
            }

            if ("WpaPsk" == value.ToString())
            {
                return Resources.MSID_LABEL_045;
            }

            if ("Wpa2Psk" == value.ToString())
            {
                return Resources.MSID_LABEL_046;
            }

            // Any other authentication value, for example an open network, shows as blank text.
            return string.Empty;
        }

        /// <summary>
        /// 逆方向の型変換はサポートせず
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>not implemented exception</returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported; a two-way binding on this converter throws when
            // the target changes.
            throw new NotImplementedException();
        }
    }
}
