/*
 * Tag kinds for device ID fields; MDL is 0 and so the default.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum DeviceIDTagType
    {
        MDL = 0,
        PSE,
        SOJ,
        PDR,
    }
}
