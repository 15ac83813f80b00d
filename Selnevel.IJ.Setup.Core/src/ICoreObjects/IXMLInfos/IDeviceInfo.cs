/*
 * Flat record for one device: its ID, type and contents, its printer, fax and scanner driver
 * names, an interface type and a name, all kept as strings.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {
    public interface IDeviceInfo {
        string DeviceID { get; set; }
        string DeviceType { get; set; }
        string DeviceContents { get; set; }
        string PrinterDriverName { get; set; }
        string FaxDriverName { get; set; }
        string ScannerDriverName { get; set; }
        string IFType { get; set; }
        string DeviceName { get; set; }
    }
}
