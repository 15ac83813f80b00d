/*
 * Disconnect outcomes, including whether reconnecting to the access point then worked; Empty is 0.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum CLSDisconnectResult
    {
        Empty,
        DiconnectionFailed,
        ReconnectApFailed,
        ReconnectApSuccess,
        DisconnectionSuccess,
    }
}
