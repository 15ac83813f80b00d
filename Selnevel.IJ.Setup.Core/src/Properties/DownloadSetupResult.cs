/*
 * Overall result returned by the online process use case's Execute methods; Empty is 0.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum DownloadSetupResult
    {
        Empty = 0,
        Completed,
        Error,
        Canceled,
    }
}
