/*
 * Network adapter kind, Wifi or Wired; Empty (0) is the default.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum NicType
    {
        Empty = 0,
        Wifi,
        Wired,
    }
}
