using Selnevel.IJ.ESetup.App.Properties;

namespace Selnevel.IJ.ESetup.View.Properties
{
    /// <summary>
    /// View設定
    /// </summary>
    public static class ViewSettings
    {
        /// <summary>
        /// ViewSettings
        /// </summary>
        public static IViewSettings Settings { get; set; }
    }
}
