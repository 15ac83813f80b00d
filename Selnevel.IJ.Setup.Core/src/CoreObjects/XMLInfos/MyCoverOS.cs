/*
 * Reads a cover_os element for LatestXMLInfo. Its type attribute becomes OSType, and every child
 * element becomes one LatestSupportedOSInfo.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{
    /// <summary>
    /// MyCoverOS情報
    /// </summary>
    public class MyCoverOS : IMyCoverOS
    {
        /// <summary>
        /// OSタイプ
        /// </summary>
        public string OSType { get; set; }

        /// <summary>
        /// Setupがサポートするその他OSリストを提供します
        /// </summary>
        public List<ISupportedOSInfo> SupportedOSInfo { get; set; }

        /// <summary>
        /// MyCoverOS情報を保持
        /// </summary>
        public MyCoverOS(XElement xElement)
        {
            //アトリビュート
            foreach (var att in xElement?.Attributes().Select(item => item))
            {
                if(att.Name.ToString() == "type")
                {
                    this.OSType = att.Value;
                }
            }

            // Unlike the other list properties in these parsers, SupportedOSInfo is always
            // created. It is empty rather than null when there are no children.
            this.SupportedOSInfo = new List<ISupportedOSInfo>();
            // エレメント
            foreach (var ele in xElement?.Elements().Select(item => item))
            {
                // Child element names are not checked before conversion.
                this.SupportedOSInfo.Add(new LatestSupportedOSInfo(ele));
            }
        }
    }
}
