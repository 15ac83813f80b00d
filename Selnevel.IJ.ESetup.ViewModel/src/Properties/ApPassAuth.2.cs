/*
 * Access point authentication modes; default(ApPassAuth) is Empty, which is separate from None.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum ApPassAuth
    {
        Empty = 0,
        None = 1,
        WpaWpa2 = 2,
        Wpa3 = 3,        // WPA3(SAE)
        Wpa2Wpa3 = 4,    // WPA2/WPA3 mixed mode
    }
}
