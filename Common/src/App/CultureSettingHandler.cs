using System.Globalization;
using System.Reflection;
using System.Threading;

namespace Selnevel.IJ.Common.App
{
    /// <summary>
    /// The UI language and country of the application, and switching the UI language.
    /// </summary>
    public static class CultureSettingHandler
    {
        /// <summary>
        /// LCID of the current UI culture, as a string, e.g. "1041".
        /// </summary>
        public static string CurrentLangID => CultureInfo.CurrentUICulture.LCID.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Two-letter code of the current country or region, e.g. "CN".
        /// </summary>
        public static string CurrentCountry => RegionInfo.CurrentRegion.TwoLetterISORegionName;

        /// <summary>
        /// Switches the UI culture to the given language, for this thread and the threads to
        /// come, and sets the culture of the resources class, whose strings are read in it. An
        /// LCID no culture has leaves everything as it was.
        /// </summary>
        /// <typeparam name="TResources">The generated resources class, which has a static Culture property.</typeparam>
        /// <param name="langID">The LCID, e.g. 1041.</param>
        public static void SetLangID<TResources>(int langID)
        {
            CultureInfo culture;
            try
            {
                culture = new CultureInfo(langID);
            }
            catch (CultureNotFoundException)
            {
                return;
            }

            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;

            // The generated Culture property is internal to the assembly of the resources.
            typeof(TResources).GetProperty("Culture", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue(null, culture);
        }
    }
}
