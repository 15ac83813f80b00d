namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    /// <summary>
    /// The Interface of ProxyInfo.
    /// </summary>
    public interface IProxyInfo
    {
        /// <summary>
        /// Gets or sets the identification.
        /// </summary>
        /// <value>
        /// The identification.
        /// </value>
        string Identification { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        string Password { get; set; }
    }
}
