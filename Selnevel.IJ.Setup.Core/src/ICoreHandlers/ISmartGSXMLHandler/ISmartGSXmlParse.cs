namespace Selnevel.IJ.Setup.Core.ICoreHandlers.ISmartGSXMLHandler
{
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;

    /// <summary>
    /// Interface for RequiredInfo XML file.
    /// </summary>
    internal interface ISmartGSXmlParse
    {
        /// <summary>
        /// Parses the required information XML.
        /// </summary>
        /// <param name="contentsPath">The contents path.</param>
        /// <param name="langXml">XML of language definition.</param>
        /// <returns>SmartGS Contents XML Information.</returns>
        ISmartGSContentsXMLInfo ParseSmartGSXml(string contentsPath, string langXml);
    }
}
