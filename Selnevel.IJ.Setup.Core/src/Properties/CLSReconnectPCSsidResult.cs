/*
 * Result of reconnecting to the selected access point; Empty (0) is the default.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum CLSReconnectPCSsidResult
    {
        Empty,
        ReConnectSelectedApFailed,
        ReConnectSelectedApSuccess,
    }
}
