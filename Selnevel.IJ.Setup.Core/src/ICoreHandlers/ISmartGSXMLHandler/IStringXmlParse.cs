namespace Selnevel.IJ.Setup.Core.ICoreHandlers.ISmartGSXMLHandler
{
    using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.StringXMLData;

    /// <summary>
    /// IStringXmlParse
    /// </summary>
    internal interface IStringXmlParse
    {
        /// <summary>
        /// Parses the string XML.
        /// </summary>
        /// <param name="xmlPath">The XML path.</param>
        /// <returns>The string XML information.</returns>
        StringXmlInfo ParseStringXml(string xmlPath);
    }
}
