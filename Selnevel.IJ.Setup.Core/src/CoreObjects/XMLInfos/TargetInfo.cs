/*
 * Reads one target element into two string lists. The text of each child of cd_type_set goes into
 * CdType, and the text of each child of model_set goes into TargetModel.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{
    /// <summary>
    /// 対応アプリケーションの情報
    /// </summary>
    public class TargetInfo : ITargetInfo
    {
        /// <summary>
        /// ダウンロード種別リスト
        /// </summary>
        public List<string> CdType { get; set; }

        /// <summary>
        /// 対象機種リスト
        /// </summary>
        public List<string> TargetModel { get; set; }

        /// <summary>
        /// 対応アプリケーションの情報
        /// </summary>
        public TargetInfo(XElement xElement)
        {
            // エレメント
            foreach (var ele in xElement?.Elements().Select(item => item))
            {
                switch (ele.Name.ToString())
                {
                    // Each child's Value is its concatenated text content, so a cd_type_set with
                    // two children holding A and B gives [A, B]. Child names are not checked.
                    case "cd_type_set":
                        this.CdType = new List<string>();
                        foreach (var cEle in ele?.Elements().Select(item => item))
                        {
                            this.CdType.Add(cEle.Value);
                        }
                        break;
                    case "model_set":
                        // TargetModel stays null when model_set is absent, and a second model_set
                        // replaces the first list.
                        this.TargetModel = new List<string>();
                        foreach (var cEle in ele?.Elements().Select(item => item))
                        {
                            this.TargetModel.Add(cEle.Value);
                        }
                        break;
                    default:
                        continue;
                }
            }
        }
    }
}
