using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Net.Cnmpu3
{
    /// <summary>
    ///     Structure used for passing data to the caller of the u3 class library.
    /// </summary>
    public class Cnmpu3InterfaceInfo : ICnmpu3InterfaceInfo
    {
        /// <inheritdoc />
        public string DevicePath { get; set; }

        /// <inheritdoc />
        public string DeviceInstanceID { get; set; }
    }
}
