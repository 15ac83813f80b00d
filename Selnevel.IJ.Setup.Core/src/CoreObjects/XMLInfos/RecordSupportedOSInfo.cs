/*
 * Reads one child of a record's cover_os_set. The os_ver, lower and arch children become OsVer,
 * SpVer and Architecture as raw text. Other children are ignored, and missing ones leave their
 * property null.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using System.Linq;
using System.Xml.Linq;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{
    /// <summary>
    /// レコード内OS情報
    /// </summary>
    public class RecordSupportedOSInfo : ISupportedOSInfo
    {
        /// <summary>
        /// OSバージョン
        /// </summary>
        public string OsVer { get; set; }

        /// <summary>
        /// SPバージョン
        /// </summary>
        public string SpVer { get; set; }

        /// <summary>
        /// アーキテクチャ
        /// </summary>
        public string Architecture { get; set; }

        /// <summary>
        /// レコード内OS情報
        /// </summary>
        public RecordSupportedOSInfo(XElement xElement)
        {
            // エレメント
            foreach (var ele in xElement?.Elements().Select(item => item))
            {
                // When a child name repeats, the last occurrence wins.
                switch (ele.Name.ToString())
                {
                    case "os_ver":
                        this.OsVer = ele.Value;
                        break;
                    // SpVer is filled only from the element named "lower". An element with any
                    // other name, such as "sp_ver", is not read.
                    case "lower":
                        this.SpVer = ele.Value;
                        break;
                    case "arch":
                        this.Architecture = ele.Value;
                        break;
                }
            }
        }
    }
}
