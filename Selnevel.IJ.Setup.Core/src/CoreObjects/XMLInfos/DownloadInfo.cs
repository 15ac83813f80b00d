/*
 * Reads one download entry, putting the id attribute into ID and the url, size and capacity
 * children into strings. RecordInfo creates one of these for each child of download_set.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using System.Linq;
using System.Xml.Linq;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{
    /// <summary>
    /// ダウンロードURLの情報
    /// </summary>
    public class DownloadInfo:IDownloadInfo
    {
        public string ID { get; set; }

        public string URL { get; set; }

        /// <summary>
        /// Size and Capacity stay as text. No number parsing happens here, so any numeric use needs
        /// a conversion.
        /// </summary>
        public string Size { get; set; }

        public string Capacity { get; set; }

        /// <summary>
        /// ダウンロードURLの情報を保持
        /// </summary>
        public DownloadInfo(XElement xElement)
        {
            // アトリビュート
            foreach (var att in xElement?.Attributes().Select(item => item))
            {
                // Only the id attribute is read. A missing id leaves ID null.
                if(att.Name.ToString() == "id")
                {
                    this.ID = att.Value;
                }
            }

            // エレメント
            foreach (var ele in xElement?.Elements().Select(item => item))
            {
                switch (ele.Name.ToString())
                {
                    case "url":
                        this.URL = ele.Value;
                        break;
                    case "size":
                        this.Size = ele.Value;
                        break;
                    case "capacity":
                        this.Capacity = ele.Value;
                        break;
                }
            }
        }
    }
}
