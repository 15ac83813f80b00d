/*
 * Download outcome, splitting errors into timeout, proxy and other; Empty (0) is the default.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum DownloadResult
    {
        Empty = 0,
        Success,
        Cancel,
        TimeoutError,
        ProxyError,
        OtherError,
    }
}
