/*
 * Connection kinds that split Wi-Fi into infrastructure and direct, unlike ConnectIF.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum ConnectAllIF
    {
        Empty = 0,
        Usb,
        Wired,
        WifiInfra,
        WifiDirect
    }
}
