/*
 * Supplies view timing values and signal-strength image paths. Each value is read from the
 * settable Constants provider. While no provider is assigned, a built-in default is used instead.
 * Every read goes through the property, so a provider assigned later takes effect on the next
 * access.
 */
namespace Selnevel.IJ.ESetup.View.Properties
{
    /// <summary>
    /// ViewConstants
    /// </summary>
    public static class ViewConstants
    {
        /// <summary>
        /// Constants
        /// </summary>
        public static IViewConstants Constants { get; set; }

        internal static int NotifyNavigateProcessingStartTime =>
            Constants?.NotifyNavigateProcessingStartTime ?? 500;

        internal static int NotifyNavigateProcessingTimespan =>
            Constants?.NotifyNavigateProcessingTimespan ?? 500;

        internal static string HIGH_SIGNAL_LEVEL_IMAGE =>
            Constants?.HIGH_SIGNAL_LEVEL_IMAGE ?? "../Resources/PNG/SignalStrength_High.png";

        internal static string MIDDLE_SIGNAL_LEVEL_IMAGE =>
            Constants?.MIDDLE_SIGNAL_LEVEL_IMAGE ?? "../Resources/PNG/SignalStrength_Middle.png";

        internal static string LOW_SIGNAL_LEVEL_IMAGE =>
            Constants?.LOW_SIGNAL_LEVEL_IMAGE ?? "../Resources/PNG/SignalStrength_Low.png";
    }
}
