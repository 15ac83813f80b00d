/*
 * Password error kinds for SSID selection, separating a wrong value from a bad format.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum SelectSsidErrorState
    {
        Empty = 0,
        PasswordError,
        PasswordFormatError
    }
}
