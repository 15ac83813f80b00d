namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    
    /// <summary>
    /// IAccessPoint Interface.
    /// </summary>
    public interface IAccessPoint
    {
        /// <summary>
        /// Gets the SSID.
        /// </summary>
        /// <value>
        /// The SSID.
        /// </value>
        string Ssid { get; }

        /// <summary>
        /// Gets the MAC address.
        /// </summary>
        /// <value>
        /// The MAC address.
        /// </value>
        string MacAddress { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is connected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is connected; otherwise, <c>false</c>.
        /// </value>
        bool IsConnected { get; set; }

        /// <summary>
        /// Gets the authentication.
        /// </summary>
        /// <value>
        /// The authentication.
        /// </value>
        ApPassAuthentication Authentication { get; }

        /// <summary>
        /// Gets the encryption.
        /// </summary>
        /// <value>
        /// The encryption.
        /// </value>
        int Encryption { get; }

        /// <summary>
        /// Gets the strength.
        /// </summary>
        /// <value>
        /// The strength.
        /// </value>
        int SignalLevel { get; }

        /// <summary>
        /// Gets the channel.
        /// </summary>
        /// <value>
        /// The channel.
        /// </value>
        uint Channel { get; }

        /// <summary>
        /// Gets the RSSI.
        /// </summary>
        /// <value>
        /// The RSSI.
        /// </value>
        int Rssi { get; }

        /// <summary>
        /// Gets the frequency.
        /// </summary>
        /// <value>
        /// The frequency.
        /// </value>
        WifiFrequencyBand Frequency { get; }

        /// <summary>
        /// Whether profile is exits or not.
        /// </summary>
        /// <value>true or false.</value>
        bool ExistProfile { get; }

        /// <summary>
        /// Gets the CNWIDSS setup profile information.
        /// </summary>
        /// <value>
        /// The CNWIDSS profile.
        /// </value>
        Core.IDllWrappers.ICnwidssSetupProfileInfo Profile { get; }

        /// <summary>
        /// Gets the network interface controler instanse.
        /// </summary>
        /// <value>
        /// The network interface controler.
        /// </value>
        INic ConnectNic { get; }

        /// <summary>
        /// Gets or sets the entered password.
        /// </summary>
        /// <value>
        /// The entered password.
        /// </value>
        string EnteredPassword { get; set; }
    }
}
