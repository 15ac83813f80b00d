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
        /// <summary>
        /// The printer lost its link to the access point during a designated search; the
        /// connection use case then ends the search by the printer as failed.
        /// </summary>
        DisconnectedPrinterAp,
        /// <summary>
        /// A designated search ran out of time; the connection use case then falls back to the
        /// full search.
        /// </summary>
        TimeOut,
    }
}
