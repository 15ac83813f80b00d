/*
 * Parses one record element from app.xml's record_set. It reads the id and ver attributes, then
 * three optional container elements whose children become cover-OS, target and download entries.
 * Each list exists only when its container appears, so a missing container leaves the list null
 * and an empty container gives an empty list.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{
    /// <summary>
    /// レコード情報
    /// </summary>
    public class RecordInfo : IRecordInfo
    {
        /// <summary>
        /// レコードID
        /// </summary>
        public string RecordID { get; set; }

        /// <summary>
        /// Holds the text of the ver attribute, with no version parsing.
        /// </summary>
        public string RecordVer { get; set; }

        /// <summary>
        /// カバーOS情報リスト
        /// </summary>
        public List<ISupportedOSInfo> CoverOSInfoList { get; set; }

        /// <summary>
        /// ターゲット情報リスト
        /// </summary>
        public List<ITargetInfo> TargetInfoList { get; set; }

        /// <summary>
        /// ダウンロード情報リスト
        /// </summary>
        public List<IDownloadInfo> DownloadInfoList { get; set; }

        /// <summary>
        /// レコード情報を保持
        /// </summary>
        public RecordInfo(XElement xElement)
        {
            // アトリビュート
            foreach (var att in xElement?.Attributes().Select(item => item))
            {
                // Other attributes are ignored. A repeated attribute cannot occur because XML
                // forbids duplicate attribute names on one element.
                switch(att.Name.ToString())
                {
                    case "id":
                        this.RecordID = att.Value;
                        break;
                    case "ver":
                        this.RecordVer = att.Value;
                        break;
                }
            }

            // エレメント
            foreach (var ele in xElement?.Elements().Select(item => item))
            {
                switch (ele.Name.ToString())
                {
                    // Children of cover_os_set use RecordSupportedOSInfo, not the
                    // LatestSupportedOSInfo that MyCoverOS uses.
                    case "cover_os_set":
                        this.CoverOSInfoList = new List<ISupportedOSInfo>();
                        foreach (var cEle in ele?.Elements().Select(item => item))
                        {
                            this.CoverOSInfoList.Add(new RecordSupportedOSInfo(cEle));
                        }
                        break;
                    // Every child of target_set becomes a TargetInfo, regardless of its element
                    // name.
                    case "target_set":
                        this.TargetInfoList = new List<ITargetInfo>();
                        foreach (var cEle in ele?.Elements().Select(item => item))
                        {
                            this.TargetInfoList.Add(new TargetInfo(cEle));
                        }
                        break;
                    // A repeated container replaces the list from its earlier occurrence instead
                    // of appending to it.
                    case "download_set":
                        this.DownloadInfoList = new List<IDownloadInfo>();
                        foreach (var cEle in ele?.Elements().Select(item => item))
                        {
                            this.DownloadInfoList.Add(new DownloadInfo(cEle));
                        }
                        break;
                    default:
                        continue;
                }
            }
        }
    }
}
