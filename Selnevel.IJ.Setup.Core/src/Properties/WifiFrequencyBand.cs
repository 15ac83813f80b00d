/*
 * Single Wi-Fi band numbered 0 to 2, unlike SupportFrequencyBand, so the two don't cast into each
 * other.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum WifiFrequencyBand
    {
        Empty = 0,
        _24GHz,
        _5GHz,
    }
}
