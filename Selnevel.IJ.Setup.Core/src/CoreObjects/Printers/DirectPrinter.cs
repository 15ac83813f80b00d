/*
 * Represents a printer on a direct connection, built by InfraPrinter.CreatePrinter for connect
 * modes 6, 7 and 8; its text form adds ":Direct".
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Printers
{
    internal class DirectPrinter : InfraPrinter, IDirectPrinter
    {
        public DirectPrinter(ICnwidsdPrinterInfo printerInfo)
            : base(printerInfo)
        {
        }

        public override string ToString()
        {
            return base.ToString() + ":Direct";
        }
    }
}
