namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    /// <summary>
    /// Web manual pages that are not tied to one screen. The member name is the key of the page in
    /// the app's URL dictionary, so it is passed as ToString() to OpenWebViaBrowser.
    /// </summary>
    public enum WebManualType
    {
        /// <summary>
        /// Network troubleshooting guide, opened from the printer search fail screens.
        /// </summary>
        NetworkTroubleShootGuide
    }
}
