namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;

    /// <summary>
    /// Interface for IParamSmartGsStatus implement
    /// </summary>
    public interface IParamSmartGsStatus
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is smart gs support.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is smart gs support; otherwise, <c>false</c>.
        /// </value>
        bool IsSmartGSSupport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is initial status.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is initial status; otherwise, <c>false</c>.
        /// </value>
        bool IsInitialStatus { get; set; }

        /// <summary>
        /// Gets or sets the printer status.
        /// </summary>
        /// <value>
        /// The printer status.
        /// </value>
        string PrinterStatus { get; set; }

        /// <summary>
        /// Gets or sets the ink information.
        /// </summary>
        /// <value>
        /// The ink information.
        /// </value>
        List<IInkInfoData> InkInfo { get; set; }

        /// <summary>
        /// Gets or sets the SupportParam.
        /// </summary>
        /// <value>
        /// The support parameter.
        /// </value>
        List<string> SupportParam { get; set; }

        /// <summary>
        /// Gets or sets the current support code.
        /// </summary>
        /// <value>
        /// The current support code.
        /// </value>
        string CurrentSupportCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is processing status.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is processing status; otherwise, <c>false</c>.
        /// </value>
        bool IsProcessingStatus { get; set; }

        /// <summary>
        /// Gets or sets the processing total.
        /// </summary>
        /// <value>
        /// The processing total.
        /// </value>
        int ProcessingTotal { get; set; }

        /// <summary>
        /// Gets or sets the processing remain.
        /// </summary>
        /// <value>
        /// The processing remain.
        /// </value>
        int ProcessingRemain { get; set; }

        /// <summary>
        /// Gets or sets the processing unit.
        /// </summary>
        /// <value>
        /// The processing unit.
        /// </value>
        string ProcessingUnit { get; set; }
    }
}
