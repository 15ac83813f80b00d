/*
 * Wifi modes, Infra or Direct; Empty, value 0, is the default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    /// <summary>
    /// Wifi別の通信方式
    /// </summary>
    public enum ConnectWifiIF
    {
        Empty,
        Infra,
        Direct,
    }
}
