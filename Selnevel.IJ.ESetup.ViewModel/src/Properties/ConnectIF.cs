/*
 * Coarser connection types in which Wifi is not split; Empty is the default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum ConnectIF
    {
        Empty,
        Usb,
        Wifi,
        WiredLan,
    }
}
