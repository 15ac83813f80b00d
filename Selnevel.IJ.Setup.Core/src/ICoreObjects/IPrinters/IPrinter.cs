/*
 * Describes a printer by read-only identity strings and settable capability fields, with a USB
 * variant that adds port and instance identifiers.
 */
using System;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters {

    public interface IPrinter {
        string DeviceID { get; }
        string SerialNumber { get; }
        string Last5ofSerial { get; }
        string Pdr { get; set; }
        string CurrentSupportCode { get; set; }
        /// <summary>
        /// These nullable flags have a third state, null, apart from true and false, so check
        /// HasValue before reading Value.
        /// </summary>
        bool? IsSupportAppSmartGS { get; set; }
        bool? IsSupportSubscription { get; set; }
        bool? IsSupportAutoRomUpdate { get; set; }
        string GotoWebType { get; set; }
        Boolean IsSamePrinter(IPrinter printer);
    }

    public interface IUsbPrinter : IPrinter {
        string PortName { get; }
        string InstanceID { get; }
    }
}
