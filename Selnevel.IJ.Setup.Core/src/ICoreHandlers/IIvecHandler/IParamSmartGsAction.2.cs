namespace Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler
{
    /// <summary>
    /// Interface for IParamSmartGsAction implement
    /// </summary>
    internal interface IParamSmartGsAction
    {
        /// <summary>
        /// Gets or sets the printer status.
        /// </summary>
        /// <value>
        /// The printer status.
        /// </value>
        string PrinterStatusName { get; set; }

        /// <summary>
        /// Gets or sets the send parameter.
        /// </summary>
        /// <value>
        /// The send parameter.
        /// </value>
        string SendParam { get; set; }

        /// <summary>
        /// Gets or sets the current support code.
        /// </summary>
        /// <value>
        /// The current support code.
        /// </value>
        string CurrentSupportCode { get; set; }
    }
}
