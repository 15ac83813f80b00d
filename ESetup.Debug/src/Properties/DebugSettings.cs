namespace Selnevel.IJ.ESetup.Debug.Properties
{
    /// <summary>
    /// State of the debug modes, set by the App's debug and capture modes.
    /// </summary>
    public static class DebugSettings
    {
        /// <summary>
        /// Whether the application shows screens for capture instead of running the setup flow.
        /// </summary>
        public static bool IsCaptureMode { get; set; }

        /// <summary>
        /// Whether downloads are served from <see cref="OfflineModeFilePath"/> instead of the network.
        /// </summary>
        public static bool IsOfflineMode { get; set; }

        /// <summary>
        /// Folder holding the files that offline mode serves, laid out as host\path of their URLs.
        /// </summary>
        public static string OfflineModeFilePath { get; set; }
    }
}
