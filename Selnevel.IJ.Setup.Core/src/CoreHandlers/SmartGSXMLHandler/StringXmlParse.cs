/*
 * Loads an XML file and turns its string elements into a key and value dictionary. ParseStringXml
 * returns null when the file is missing or cannot be loaded, logging the load error; otherwise
 * ParseStringInfo fills a new StringXmlInfo from the root's direct children.
 */
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.StringXMLData;
using Selnevel.IJ.Setup.Core.ICoreHandlers.ISmartGSXMLHandler;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreHandlers.SmartGSXMLHandler
{
    internal class StringXmlParse : IStringXmlParse
    {
        /// <summary>
        /// Rebuilt on each parse; an instance returned earlier is not changed by later calls.
        /// </summary>
        private StringXmlInfo stringXmlInfo;

        public StringXmlInfo ParseStringXml(string xmlPath)
        {
            if (!File.Exists(xmlPath))
            {
                return null;
            }

            XElement element;
            try
            {
                element = XElement.Load(xmlPath);
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog(
                    "SmartGSStringXML Load Failed Exception：" + ex.Message.ToString(CultureInfo.InvariantCulture));
                return null;
            }

            if (element == null)
            {
                return null;
            }

            this.ParseStringInfo(element);

            return this.stringXmlInfo;
        }

        private void ParseStringInfo(XElement element)
        {
            this.stringXmlInfo = new StringXmlInfo();
            // Only direct children named string in the StringXMLNameSpace are read; elements
            // without attributes are skipped, and the key comes from the first attribute whatever
            // its name.
            foreach (var subElement in element.Elements(CoreConstants.StringXMLNameSpace + "string"))
            {
                if (subElement.Attributes().Any())
                {
                    string key = subElement.FirstAttribute.Value;
                    if (subElement.Value != null)
                    {
                        string value = subElement.Value;
                        this.stringXmlInfo.StringDictionary.Add(key, value);
                    }
                }
            }
        }
    }
}
