/*
 * Forms of address for the IP search; Empty, value 0, is the default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    /// <summary>
    /// IPアドレス検索方式種別
    /// </summary>
    public enum IPSearchType
    {
        Empty,
        IPv4,
        IPv6,
        Hostname
    }
}
