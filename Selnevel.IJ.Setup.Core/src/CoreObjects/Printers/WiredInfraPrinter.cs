/*
 * Printer built by InfraPrinter.CreatePrinter for connect mode 3; it adds only the ":WiredInfra"
 * suffix to InfraPrinter's text form.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Printers
{
    internal class WiredInfraPrinter : InfraPrinter, IWiredInfraPrinter
    {
        public WiredInfraPrinter(ICnwidsdPrinterInfo printerInfo)
            : base(printerInfo)
        {
        }

        public override string ToString()
        {
            return base.ToString() + ":WiredInfra";
        }
    }
}
