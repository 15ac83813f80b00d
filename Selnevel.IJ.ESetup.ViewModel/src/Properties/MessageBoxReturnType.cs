/*
 * Button a message box was closed with; None is 0 and so is the default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum MessageBoxReturnType
    {
        None = 0,
        Cancel,
        No,
        Ok,
        Yes
    }
}
