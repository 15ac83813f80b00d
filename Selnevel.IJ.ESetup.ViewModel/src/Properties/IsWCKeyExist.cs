/*
 * Three-state answer, with Empty as the zero default beside Yes and No.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum IsWCKeyExist
    {
        Empty = 0,
        Yes,
        No
    }
}
