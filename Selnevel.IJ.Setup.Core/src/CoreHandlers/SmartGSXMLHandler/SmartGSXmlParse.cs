namespace Selnevel.IJ.Setup.Core.CoreHandlers.SmartGSXMLHandler
{
    using Setup.Core.ICoreHandlers.ISmartGSXMLHandler;
    using Setup.Core.ICoreObjects.IXMLInfos;

    /// <summary>
    /// SmartGSXmlParser class
    /// </summary>
    internal class SmartGSXmlParse : ISmartGSXmlParse
    {
        /// <summary>
        /// Method to parse SmartGS Xml
        /// </summary>
        /// <param name="contentsPath">Contents file path</param>
        /// <param name="langXml">Language xml file name</param>
        /// <returns>Parse result of SmartGSContentsXMLInfo</returns>
        public ISmartGSContentsXMLInfo ParseSmartGSXml(string contentsPath, string langXml)
        {
            // The strings table is parsed first because the contents parser needs it to resolve
            // every id.
            IStringXmlParse stringXmlParse = new StringXmlParse();
            // The language file is looked for directly inside the contents folder.
            string stringFile = contentsPath + "\\" + langXml;
            var stringXmlData = stringXmlParse.ParseStringXml(stringFile);

            IContentsXmlParse contentsXmlParse = new ContentsXmlParse();
            // A null here means the contents file is missing, the strings table is unavailable,
            // the load failed, or the version is out of range.
            var parseResult = contentsXmlParse.ParseContentsXml(contentsPath, stringXmlData);
            return parseResult;
        }
    }
}
