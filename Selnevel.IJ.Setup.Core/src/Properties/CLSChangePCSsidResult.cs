/*
 * Result of connecting to the selected access point; Empty (0) is the default.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum CLSChangePCSsidResult
    {
        Empty,
        ConnectSelectedApFailed,
        ConnectSelectedApSuccess,
    }
}
