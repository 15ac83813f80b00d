/*
 * Wi-Fi connection modes, infrastructure or direct; Empty is the zero default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum ConnectWifiIF
    {
        Empty = 0,
        Infra,
        Direct,
    }
}
