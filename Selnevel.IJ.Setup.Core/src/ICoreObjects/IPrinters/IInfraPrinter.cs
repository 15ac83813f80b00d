namespace Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters
{
    using System.Net;

    /// <summary>
    /// IInfraPrinter Interface.
    /// </summary>
    public interface IInfraPrinter : IPrinter
    {
        /// <summary>
        /// Gets the IP address.
        /// </summary>
        /// <value>
        /// The IP address.
        /// </value>
        IPAddress IPAddress { get; }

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

        /// <summary>
        /// Gets the IP address string.
        /// </summary>
        /// <value>
        /// The IP address string.
        /// </value>
        string IPAddressStr { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is IPv4 printer.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is IPv4 printer; otherwise, <c>false</c>.
        /// </value>
        bool IsIPv4Printer { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is IPv6 printer.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is IPv6 printer; otherwise, <c>false</c>.
        /// </value>
        bool IsIPv6Printer { get; }
    }
}
