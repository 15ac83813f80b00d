namespace Selnevel.IJ.Setup.Net.Cnwidsd
{
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// cnwidsd printer info class.
    /// </summary>
    public class CnwidsdPrinterInfo : ICnwidsdPrinterInfo
    {
        #region init

        /// <summary>
        /// Initializes a new instance of the <see cref="CnwidsdPrinterInfo"/> class.
        /// </summary>
        public CnwidsdPrinterInfo()
        {
        }
        #endregion

        #region ICnwidsdPrinterInfo member

        /// <summary>
        /// Gets or sets the NicIndex.
        /// </summary>
        public int NicIndex
        {
            // Copied unchanged from the native record's NicIndex.
            get; set;
        }

        /// <summary>
        /// Gets or sets the IpAddressStr.
        /// </summary>
        public string IpAddressStr
        {
            // From a fixed buffer of 46 characters in the native record, so the text is at most 45
            // characters plus the terminator.
            get; set;
        }

        /// <summary>
        /// Gets or sets the MacAddressStr.
        /// </summary>
        public string MacAddressStr
        {
            // From a fixed buffer of 13 characters in the native record, which leaves 12
            // characters after the terminator.
            get; set;
        }

        /// <summary>
        /// Gets or sets the SerialNumberStr.
        /// </summary>
        public string SerialNumberStr
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the ModelName.
        /// </summary>
        public string ModelName
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the DeviceType.
        /// </summary>
        public int DeviceType
        {
            // Raw native value; IsIJPrinter and IsEPPrinter compare it with 0x04 and 0x03.
            get; set;
        }

        /// <summary>
        /// Gets or sets the CurrentConnectMode.
        /// </summary>
        public int CurrentConnectMode
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the DeviceId.
        /// </summary>
        public string DeviceId
        {
            // From a fixed buffer of 1024 characters in the native record, so longer text is cut
            // off.
            get; set;
        }

        /// <summary>
        /// Gets or sets the BonjourName.
        /// </summary>
        public string BonjourName
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the IsUnicast.
        /// </summary>
        public bool IsUnicast
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the IsSameSegment.
        /// </summary>
        public bool IsSameSegment
        {
            get; set;
        }
        #endregion
    }
}
