/*
 * Result of the step after a PC SSID change; Empty (0) is the default.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum CLSAfterChangePCSsidResult
    {
        Empty,
        Success,
        NotFoundCLSPrinter,
        NotConnectInternet,
    }
}
