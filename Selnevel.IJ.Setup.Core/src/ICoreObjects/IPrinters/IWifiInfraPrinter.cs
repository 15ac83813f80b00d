namespace Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters
{
    /// <summary>
    /// IWifiInfraPrinter Interface: marks a network printer of the Wi-Fi infrastructure kind, so that callers tell the kinds apart with `is`.
    /// </summary>
    public interface IWifiInfraPrinter : IInfraPrinter
    {
    }
}
