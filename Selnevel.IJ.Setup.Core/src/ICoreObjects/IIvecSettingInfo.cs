namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    /// <summary>
    /// The interface of IvecSsettingInfo.
    /// </summary>
    public interface IIvecSettingInfo
    {
        /// <summary>
        /// Gets or sets the pu2 ivec setting info.
        /// </summary>
        /// <value>
        /// The pu2 ivec setting info.
        /// </value>
        IPrinterCommInfo PU2IvecSettingInfo { get; set; }

        /// <summary>
        /// Gets or sets the pu3 ivec setting info.
        /// </summary>
        /// <value>
        /// The pu3 ivec setting info.
        /// </value>
        IPrinterCommInfo PU3IvecSettingInfo { get; set; }
    }
}
