namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// The NotSupport values keep search refusals apart from a plain Failed.
    /// </summary>
    public enum CLSApSearchResult
    {
        Empty = 0,
        Success,
        Failed,
        NotSupportSearchWithParams,
        NotSupportFrequency,
    }
}
