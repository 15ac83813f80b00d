/*
 * Access point authentication modes with explicit values 0 to 17, so stored or compared numbers
 * stay fixed even if members are reordered.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum ApPassAuthentication
    {
        Empty = 0,
        Other = 1,
        Unknown = 2,
        None = 3,
        Open = 4,
        Shared = 5,
        WpaEap = 6,
        WpaPsk = 7,
        Wpa2Eap = 8,
        Wpa2Psk = 9,
        WpaWpa2mixEap = 10,
        WpaWpa2mixPsk = 11,
        WepAuto = 12,
        Wpa3Eap = 13,
        Wpa3192Eap = 14,
        Wpa3Sae = 15,
        Wpa2Wpa3mixEap = 16,
        Wpa2Wpa3mixPsk = 17,
    }
}
