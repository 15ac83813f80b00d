/*
 * Wi-Fi kinds in IESetupPrinter.SupportWifiPriorityList; None differs from the Empty default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum SupportWifiIF
    {
        Empty = 0,
        None,
        Infra,
        Direct
    }
}
