/*
 * Holds only a device's state values as ints: wired and wireless support and state, the current
 * connect mode, DHCP, and each IPv6 addressing method. The names match those in
 * ICnwidssSetupProtocolInfo.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupStateInfo構造体)
    /// </summary>
    public interface ICnwidssSetupStateInfo
    {
        int LanAndDo11Support { get; set; }

        int LanAndDot11State { get; set; }

        int CurrentConnectMode { get; set; }

        int Dot11Support { get; set; }

        int Dot11Mode { get; set; }

        int DhcpState { get; set; }

        int Ipv6State { get; set; }

        int Ipv6LinklocalState { get; set; }

        int Ipv6Dhcp6State { get; set; }

        int Ipv6StatelessState { get; set; }

        int Ipv6ManualState { get; set; }
    }
}
