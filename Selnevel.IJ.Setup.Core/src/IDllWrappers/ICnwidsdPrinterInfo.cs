/*
 * Describes one printer found by an ICnwidsdWrapper search. Every member is read-only except
 * CurrentConnectMode, which callers may overwrite. NicIndex is an int, whereas several
 * ICnwidssWrapper calls take nicIndex as a uint.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス( CnwidsdPrinterInfo構造体)
    /// </summary>
    public interface ICnwidsdPrinterInfo
    {
        int NicIndex { get; }
        string IpAddressStr { get; }
        string MacAddressStr { get; }
        string SerialNumberStr { get; }
        string ModelName { get; }
        int DeviceType { get; }
        int CurrentConnectMode { get; set; }
        string DeviceId { get; }
        string BonjourName { get; }
        bool IsUnicast { get; }
        bool IsSameSegment { get; }
    }
}
