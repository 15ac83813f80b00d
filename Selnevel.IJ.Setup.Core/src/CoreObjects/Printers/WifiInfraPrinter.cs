/*
 * Printer built by InfraPrinter.CreatePrinter for connect mode 5; it adds only the ":WifiInfra"
 * suffix to InfraPrinter's text form.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Printers
{
    internal class WifiInfraPrinter : InfraPrinter, IWifiInfraPrinter
    {
        public WifiInfraPrinter(ICnwidsdPrinterInfo printerInfo)
            : base(printerInfo)
        {
        }

        public override string ToString()
        {
            return base.ToString() + ":WifiInfra";
        }
    }
}
