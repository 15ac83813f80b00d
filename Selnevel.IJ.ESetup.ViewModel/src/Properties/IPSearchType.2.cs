/*
 * Kind of address given for a search, stored by IESetupIPSearchInfo.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum IPSearchType
    {
        Empty = 0,
        IPv4,           // specify_ipv4
        IPv6,           // specify_ipv6
        Hostname,       // specify_host_name
    }
}
