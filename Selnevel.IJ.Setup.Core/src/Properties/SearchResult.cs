/*
 * Search outcome, matching DownloadSetupResult name for name and value for value.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum SearchResult
    {
        Empty = 0,
        Completed,
        Error,
        Canceled,
    }
}
