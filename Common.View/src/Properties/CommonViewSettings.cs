using System.Globalization;

namespace Selnevel.IJ.Common.View.Properties
{
    /// <summary>
    /// Holder of the settings of the common view layer.
    /// </summary>
    public static class CommonViewSettings
    {
        /// <summary>
        /// The settings the application set.
        /// </summary>
        public static ICommonViewSettings Settings { get; set; }

        /// <summary>
        /// LCID of the UI language; that of the current UI culture until settings are set.
        /// </summary>
        public static string ExeLangID => Settings?.ExeLangID ?? CultureInfo.CurrentUICulture.LCID.ToString(CultureInfo.InvariantCulture);
    }
}
