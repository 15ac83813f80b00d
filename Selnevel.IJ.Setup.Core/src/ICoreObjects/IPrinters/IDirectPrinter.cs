namespace Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters
{
    /// <summary>
    /// IDirectPrinter Interface: marks a network printer found over a direct connection, so that callers tell the kinds apart with `is`.
    /// </summary>
    public interface IDirectPrinter : IInfraPrinter
    {
    }
}
