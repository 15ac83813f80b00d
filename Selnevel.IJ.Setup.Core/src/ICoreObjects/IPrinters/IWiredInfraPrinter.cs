namespace Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters
{
    /// <summary>
    /// IWiredInfraPrinter Interface: marks a network printer of the wired infrastructure kind, so that callers tell the kinds apart with `is`.
    /// </summary>
    public interface IWiredInfraPrinter : IInfraPrinter
    {
    }
}
