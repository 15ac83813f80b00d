/*
 * Copies the eight known children of a device_info element, such as device_id and if_type, into
 * string properties by exact element name. LatestXMLInfo builds this object from its device_info
 * element. Unknown children are skipped, missing ones leave null, and repeated ones keep the last
 * value.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using System.Linq;
using System.Xml.Linq;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{    
    /// <summary>
    /// Deviceの情報
    /// </summary>
    public class DeviceInfo : IDeviceInfo
    {        
        /// <summary>
        /// Each property holds the raw XElement.Value text of its matching child, with no trimming
        /// or parsing, so an empty tag gives an empty string.
        /// </summary>
        public string DeviceID { get; set; }

        public string DeviceType { get; set; }

        public string DeviceContents { get; set; }

        public string PrinterDriverName { get; set; }

        public string FaxDriverName { get; set; }

        public string ScannerDriverName { get; set; }

        public string IFType { get; set; }

        public string DeviceName { get; set; }

        /// <summary>
        /// Deviceの情報
        /// </summary>
        public DeviceInfo(XElement xElement)
        {
            // エレメント
            foreach (var ele in xElement?.Elements().Select(item => item))
            {
                // Name comparison is exact and case-sensitive, so "Device_ID" would not match.
                switch (ele.Name.ToString())
                {
                    case "device_id":
                        this.DeviceID = ele.Value;
                        break;
                    case "device_type":
                        this.DeviceType = ele.Value;
                        break;
                    case "device_contents":
                        this.DeviceContents = ele.Value;
                        break;
                    case "printer_driver_name":
                        this.PrinterDriverName = ele.Value;
                        break;
                    case "fax_driver_name":
                        this.FaxDriverName = ele.Value;
                        break;
                    case "scanner_driver_name":
                        this.ScannerDriverName = ele.Value;
                        break;
                    case "if_type":
                        this.IFType = ele.Value;
                        break;
                    case "device_name":
                        this.DeviceName = ele.Value;
                        break;
                }
            }
        }
    }
}
