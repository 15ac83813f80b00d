/*
 * Lists the kinds of product a device can be tagged with, including UNKNOWN.
 */
namespace Selnevel.EP.Setup.Core.CoreObjects
{
    public enum EPProductType
    {
        SFP = 0,
        MFP = 1,
        CMFP = 2,
        UNKNOWN = 3
    }
}
