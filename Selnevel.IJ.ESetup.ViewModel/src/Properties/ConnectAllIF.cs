/*
 * Values for SelectedIF; Empty, value 0, is the default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    /// <summary>
    /// IF種別
    /// </summary>
    public enum ConnectAllIF
    {
        Empty,
        Usb,
        Wired,
        WifiInfra,
        WifiDirect
    }
}
