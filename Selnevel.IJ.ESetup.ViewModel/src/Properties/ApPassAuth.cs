/*
 * Authentication methods of an access point; Empty, value 0, is the default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    /// <summary>
    /// 認証方式
    /// </summary>
    public enum ApPassAuth
    {
        Empty,
        None,
        WpaWpa2,
        Wpa3,
        Wpa2Wpa3,
        /// <summary>
        /// WEP. Last, so the members above keep their values.
        /// </summary>
        Wep
    }
}
