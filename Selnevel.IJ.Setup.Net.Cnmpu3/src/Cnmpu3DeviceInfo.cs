using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Net.Cnmpu3
{
    /// <summary>
    ///     Structure used for passing printer device information to the caller of the u3 class library.
    /// </summary>
    public class Cnmpu3DeviceInfo : ICnmpu3DeviceInfo
    {
        /// <summary>
        ///     Sets the initial value for the InterfaceList.
        /// </summary>
        public Cnmpu3DeviceInfo()
        {
            // The list starts empty rather than null, so callers can always add to or walk
            // InterfaceList, even for a device reported with no interfaces.
            InterfaceList = new List<ICnmpu3InterfaceInfo>();
        }

        // Setter of ModelName property can be public because is for pure c#
        /// <inheritdoc />
        public string ModelName { get; set; }

        // Setter of ParentName property can be public because is for pure c#
        /// <inheritdoc />
        public string ParentName { get; set; }

        // Setter of InterfaceList property can be public because is for pure c#
        /// <inheritdoc />
        public List<ICnmpu3InterfaceInfo> InterfaceList { get; set; }
    }
}
