namespace Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes
{
    /// <summary>
    /// IEIRExecuteInfo
    /// </summary>
    public interface IEIRExecuteInfo : IAppExecuteInfo
    {
        /// <summary>
        /// Gets or sets the device ID.
        /// </summary>
        /// <value>
        /// The device ID.
        /// </value>
        string DeviceID { get; set; }

        /// <summary>
        /// Gets or sets the name of the printer.
        /// </summary>
        /// <value>
        /// The name of the printer.
        /// </value>
        string PrinterName { get; set; }

        /// <summary>
        /// Gets or sets the lang identifier iso.
        /// </summary>
        /// <value>
        /// The lang identifier iso.
        /// </value>
        string LangID_ISO { get; set; }

        /// <summary>
        /// Gets or sets the name of the reg key.
        /// </summary>
        /// <value>
        /// The name of the reg key.
        /// </value>
        string RegKeyName { get; set; }

        /// <summary>
        /// Gets or sets the execute timeout.
        /// </summary>
        /// <value>
        /// The execute timeout.
        /// </value>
        uint ExecuteTimeout { get; set; }
    }
}
