/*
 * Coarser connection kinds with Wi-Fi as a single value; Empty is the default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum ConnectIF
    {
        Empty = 0,
        Usb,
        Wifi,
        WiredLan
    }
}
