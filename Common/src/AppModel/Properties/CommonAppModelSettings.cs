using Selnevel.IJ.Common.App;

namespace Selnevel.IJ.Common.AppModel.Properties
{
    /// <summary>
    /// Holder of the settings of the common app-model layer.
    /// </summary>
    public static class CommonAppModelSettings
    {
        /// <summary>
        /// The settings the application set.
        /// </summary>
        public static ICommonAppModelSettings Settings { get; set; }

        /// <summary>
        /// LCID of the UI language; the current UI culture's until settings are set.
        /// </summary>
        public static string ExeLangID => Settings?.ExeLangID ?? CultureSettingHandler.CurrentLangID;
    }
}
