/*
 * Bit values: _24_5GHz is 6, which is 2 | 4; Empty is 1, so 0 names no member.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum SupportFrequencyBand
    {
        Empty = 1,
        _24GHz = 2,
        _5GHz = 4,
        _24_5GHz = 6,
    }
}
