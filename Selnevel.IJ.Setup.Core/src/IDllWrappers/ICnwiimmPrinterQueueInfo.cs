/*
 * Describes one printer queue returned by ExecuteAfterInstallAndCreatePort: friendly name, port
 * name and a ulong driver version, all read-only.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwiimmPrinterQueueInfo構造体)
    /// </summary>
    public interface ICnwiimmPrinterQueueInfo
    {
        string PrinterFriendlyName { get; }

        string PortName { get; }

        ulong DriverVersion { get; }
    }
}
