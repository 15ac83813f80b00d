using System.Collections.Generic;
using Selnevel.EP.Setup.Core.CoreObjects;

namespace Selnevel.IJ.ESetup.Core.ICoreObjects
{
    /// <summary>
    /// Lists the products that block setup, and the version at which each is unblocked.
    /// </summary>
    public interface IEPBlockProduct
    {
        string ProductGuid { get; set; }
        string UnblockVersion { get; set; }
    }

    public interface IEPDevice
    {
        string ModelName { get; set; }
        List<string> MdlNameList { get; set; }
        EPProductType ProductType { get; set; }
        List<IEPBlockProduct> BlockProductList { get; set; }

        /// <summary>
        /// URL format of the model's portal site ({0}: encoded device ID, {1}: ISO language ID).
        /// </summary>
        string PortalSite { get; set; }

        /// <summary>
        /// URL format of the model's online manual ({0}: encoded device ID, {1}: ISO language ID).
        /// </summary>
        string OnlineManual { get; set; }
    }

    public interface IEPResidence
    {
        string ResidenceId { get; set; }
        List<IEPDevice> DeviceList { get; set; }
    }

    /// <summary>
    /// Devices are grouped by residence, and each device lists the model names it matches.
    /// </summary>
    public interface IESetupDeviceInfo
    {
        List<IEPResidence> Residences { get; set; }
    }
}
