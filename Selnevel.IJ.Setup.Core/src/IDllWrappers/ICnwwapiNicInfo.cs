/*
 * Describes one network adapter from ICnwwapiWrapper.CnwwapiGetAdaptersInfo: a uint index, a
 * connection flag and mode, a description, a friendly name and an IPv4 default gateway string.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// CnwwapiNicInfo構造体のインターフェース
    /// </summary>
    public interface ICnwwapiNicInfo
    {
        uint NicIndex { get; }

        bool IsConnect { get; }

        CnwwapiConnectMode ConnectMode { get; }

        string Description { get; }

        string FriendlyName { get; }

        string Ipv4DefaultGateway { get; }
    }
}
