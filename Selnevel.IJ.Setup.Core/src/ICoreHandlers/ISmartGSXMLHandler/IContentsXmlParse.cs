namespace Selnevel.IJ.Setup.Core.ICoreHandlers.ISmartGSXMLHandler
{
    using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS;
    using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.StringXMLData;
    using Core = Selnevel.IJ.Setup.Core;

    /// <summary>
    /// IContentsXmlParse
    /// </summary>
    internal interface IContentsXmlParse
    {
        /// <summary>
        /// Parses the contents XML.
        /// </summary>
        /// <param name="contentsPath">The contents path.</param>
        /// <param name="stringData">The string data.</param>
        /// <returns>SmartGS Contents XML Information.</returns>
        SmartGSContentsXMLInfo ParseContentsXml(string contentsPath, StringXmlInfo stringData);
    }
}
