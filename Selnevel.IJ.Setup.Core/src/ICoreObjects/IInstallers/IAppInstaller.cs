namespace Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers
{
    /// <summary>
    /// IAppInstaller Interface.
    /// </summary>
    public interface IAppInstaller : IInstaller
    {
        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        /// <value>
        /// The name of the device.
        /// </value>
        string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets the device ID.
        /// </summary>
        /// <value>
        /// The device ID.
        /// </value>
        string DeviceID { get; set; }

        /// <summary>
        /// Gets or sets the region.
        /// </summary>
        /// <value>
        /// The region.
        /// </value>
        string Region { get; set; }

        /// <summary>
        /// Gets or sets the residence.
        /// </summary>
        /// <value>
        /// The residence.
        /// </value>
        string Residence { get; set; }

        /// <summary>
        /// Gets or sets the primary language identifier.
        /// </summary>
        /// <value>
        /// The primary language identifier.
        /// </value>
        uint PrimaryLangID { get; set; }

        /// <summary>
        /// Gets or sets the sub language identifier.
        /// </summary>
        /// <value>
        /// The sub language identifier.
        /// </value>
        uint SubLangID { get; set; }
    }
}
