/*
 * Reasons for a CLS induction result, such as disabled IPv4, DHCP or wireless NIC.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum CLSInductionResultReason
    {
        Empty,
        EnableCLS,
        WirelessNicNoConnect,
        IPv4Disabled,
        ProfileNoSave,
        NicNoConnect,
        WirelessNicDisable,
        DhcpDisabled,
    }
}
