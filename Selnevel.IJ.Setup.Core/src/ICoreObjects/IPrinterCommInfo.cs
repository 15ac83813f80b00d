namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    /// <summary>
    /// The interface of PrinterCommInfo.
    /// </summary>
    public interface IPrinterCommInfo
    {
        /// <summary>
        /// Gets or sets the pu connection timeout.
        /// </summary>
        /// <value>
        /// The pu connection timeout.
        /// </value>
        int PuConnectionTimeout { get; set; }

        /// <summary>
        /// Gets or sets the pu connection try count.
        /// </summary>
        /// <value>
        /// The pu connection try count.
        /// </value>
        int PuConnectionTryCount { get; set; }

        /// <summary>
        /// Gets or sets the pu connection retry wait time.
        /// </summary>
        /// <value>
        /// The pu connection retry wait time.
        /// </value>
        int PuConnectionRetryWaitTime { get; set; }
    }
}
