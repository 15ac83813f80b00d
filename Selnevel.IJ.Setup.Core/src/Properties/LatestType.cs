/*
 * Passed to the latest-download methods to choose Common or Model data.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum LatestType
    {
        Common = 0,
        Model = 1,
    }
}
