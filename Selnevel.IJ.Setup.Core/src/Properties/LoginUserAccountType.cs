/*
 * Login account kind, Admin or Standard; Empty (0) is the default.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum LoginUserAccountType
    {
        Empty = 0,
        Admin,
        Standard,
    }
}
