namespace Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters
{
    /// <summary>
    /// IClsPrinter Interface
    /// </summary>
    public interface IClsPrinter : IPrinter, IAccessPoint
    {
        /// <summary>
        /// Gets or sets the IPv4 address string.
        /// </summary>
        /// <value>
        /// The IPv4 address string.
        /// </value>
        string IPv4AddressStr { get; set; }

        /// <summary>
        /// Gets the mac address.
        /// </summary>
        /// <value>
        /// The mac address.
        /// </value>
        /// <remarks>
        /// The implement has been changed to public member.
        /// </remarks>
        string MacAddress { get; }
    }
}
