namespace Selnevel.IJ.Setup.Net.Cnwidif
{
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// cnwidif access point info class: one access point an interface sees.
    /// </summary>
    public class CnwidifApInfo : ICnwidifApInfo
    {
        /// <inheritdoc />
        public string SsidStr { get; set; }

        /// <summary>
        /// Gets or sets the BSSID, 12 hex digits as the library writes it; callers compare it with
        /// printer MAC addresses in the same form.
        /// </summary>
        public string BssidStr { get; set; }

        /// <inheritdoc />
        public uint Channel { get; set; }

        /// <inheritdoc />
        public int Rssi { get; set; }

        /// <inheritdoc />
        public int Noise { get; set; }
    }
}
