using System.Globalization;

namespace Selnevel.IJ.Common.ViewModel.Properties
{
    /// <summary>
    /// Holder of the settings of the common view-model layer.
    /// </summary>
    public static class CommonViewModelSettings
    {
        /// <summary>
        /// The settings the application set.
        /// </summary>
        public static ICommonViewModelSettings Settings { get; set; }

        /// <summary>
        /// Culture name of the UI language; the current UI culture until settings are set.
        /// </summary>
        public static string ExeLangCultureID => Settings?.ExeLangCultureID ?? CultureInfo.CurrentUICulture.Name;

        /// <summary>
        /// Minimum time [ms] a screen that moves on by itself stays shown; 1500 until settings are set.
        /// </summary>
        public static int WaitTimeForAutoNavigated => Settings?.WaitTimeForAutoNavigated ?? 1500;
    }
}
