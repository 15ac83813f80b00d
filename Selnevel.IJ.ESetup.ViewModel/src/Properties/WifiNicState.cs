/*
 * Wi-Fi adapter state, with NoNics for no adapter and Empty as the default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum WifiNicState
    {
        Empty = 0,
        NoNics,
        Enable,
        Disable,
        Connected
    }
}
