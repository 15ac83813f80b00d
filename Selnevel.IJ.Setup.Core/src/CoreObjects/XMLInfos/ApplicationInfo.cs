/*
 * Reads the name, os and lang child elements of an application element into strings. Other
 * children are ignored, an absent child leaves its property null, and when a child repeats, the
 * last value wins.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using System.Linq;
using System.Xml.Linq;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{
    /// <summary>
    /// アプリケーションの情報
    /// </summary>
    public class ApplicationInfo : IApplicationInfo
    {
        /// <summary>
        /// 名前
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Holds the raw text of the "os" child, or null if that child is absent.
        /// </summary>
        public string OS { get; set; }

        public string Lang { get; set; }

        /// <summary>
        /// アプリケーションの情報
        /// </summary>
        public ApplicationInfo(XElement xElement)
        {
            // エレメント
            foreach (XElement ele in xElement?.Elements().Select(item => item))
            {
                // Matching uses the full element name, so a namespaced element would not match
                // these cases.
                switch (ele.Name.ToString())
                {
                    case "name":
                        this.Name = ele.Value;
                        break;
                    case "os":
                        this.OS = ele.Value;
                        break;
                    case "lang":
                        this.Lang = ele.Value;
                        break;
                }
            }
        }
    }
}
