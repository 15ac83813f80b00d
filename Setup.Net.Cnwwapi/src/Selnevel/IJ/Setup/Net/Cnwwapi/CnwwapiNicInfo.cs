/*
 * Carries one network adapter's details as plain settable properties behind the core wrapper
 * interface, with no validation.
 */
namespace Selnevel.IJ.Setup.Net.Cnwwapi
{
    /// <summary>
    /// This class defines NicInfo defined in cnwwapi.h
    /// </summary>
    public class CnwwapiNicInfo:Core.IDllWrappers.ICnwwapiNicInfo
    {
        public uint NicIndex { get; set; }
        public bool IsConnect { get; set; }
        public Core.IDllWrappers.CnwwapiConnectMode ConnectMode { get; set; }
        public string Description { get; set; }
        public string FriendlyName { get; set; }
        /// <summary>
        /// Kept as an unparsed string, exactly as assigned.
        /// </summary>
        public string Ipv4DefaultGateway { get; set; }
    }
}
