/*
 * Keeps text strings as a dictionary from key to text. The constructor starts it empty, so callers
 * can add and look up entries before anything else assigns it.
 */
using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.StringXMLData
{
    /// <summary>
    /// 文言情報（x-default用
    /// </summary>
    public class StringXmlInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public StringXmlInfo()
        {
            this.StringDictionary = new Dictionary<string, string>();

        }

        /// <summary>
        /// 文言情報
        /// </summary>
        public IDictionary<string, string> StringDictionary { get; set; }

    }
}
