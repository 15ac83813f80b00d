/*
 * Wired adapter state, with the same values and numbers as WifiNicState.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum WiredNicState
    {
        Empty = 0,
        NoNics,
        Enable,
        Disable,
        Connected
    }
}
