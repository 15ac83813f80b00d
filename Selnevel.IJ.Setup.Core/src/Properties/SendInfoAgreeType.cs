/*
 * Kinds of send-info agreement, numbered 0 to 3.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum SendInfoAgreeType
    {
        SENDINFO_SERVICE = 0,
        SENDINFO_ANALYSIS,
        SENDINFO_VERSION,
        SENDINFO_VERIFY_AGE_OVER14,
    }
}
