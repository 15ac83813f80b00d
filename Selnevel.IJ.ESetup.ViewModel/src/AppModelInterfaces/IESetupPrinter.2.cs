/*
 * Describes one detected printer across its possible links. It holds identity and addresses, flags
 * for each connection kind, priority lists of supported interfaces, and a separate object per
 * connection kind. IsSamePrinter compares two entries, and Update takes another printer object and
 * returns a bool.
 */
using System.Collections.Generic;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    public interface IESetupPrinter
    {
        string DeviceID { get; }

        string SerialNumberForView { get; }

        string MacAddress { get; set; }

        string IPv4Address { get; set; }

        string IPv6Address { get; set; }

        bool IsDetectedAsClsPrinter { get; }

        /// <summary>
        /// Nullable, so null is a third state beside true and false.
        /// </summary>
        bool? IsClsSuccess { get; set; }
        
        bool IsWiredLanConnected { get; }

        bool IsWifiInfraConnected { get; }

        bool IsDirectConnected { get; }

        bool IsUsbConnected { get; }

        List<SupportIF> SupportIFPriorityList { get; set; }

        List<SupportWifiIF> SupportWifiPriorityList { get; set; }

        bool IsDirectAvailable { get; }

        bool IsUnsupported { get; }

        object ClsPrinter { get; }

        object WifiInfraPrinter { get; }

        object WiredInfraPrinter { get;  }

        object DirectPrinter { get; }

        object UsbPrinter { get; }

        bool IsSamePrinter(IESetupPrinter esetupPrinter);

        bool Update(object printer);
    }
}
