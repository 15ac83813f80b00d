namespace Selnevel.IJ.Setup.Core.IServices
{
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
    using Selnevel.IJ.Setup.Core.Properties;
    /// <summary>
    /// This class provides the interface of SmartGSDLProcessService.
    /// </summary>
    public interface ISmartGSDLProcessService
    {
        /// <summary>
        /// This method is execute smart GS download process.
        /// </summary>
        /// <param name="dLSrcDstMakeHandler">Using the method of making paths.</param>
        /// <param name="getApplicationUniqueInfoHandler">Using the method of obtaining product-specific information.</param>
        void Initialize(
            IDLSrcDstMakeHandler dLSrcDstMakeHandler,
            IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler);

        /// <summary>
        /// This method creates SmartGS download folder.
        /// </summary>
        /// <returns>Whether creation is successful..</returns>
        bool CreatSmartGSDLFolder();

        /// <summary>
        /// This method preparation DL src and dst.
        /// </summary>
        /// <param name="src">Settled source path.</param>
        /// <param name="dst">Settled destination path.</param>
        /// <param name="deviceID">It is an ID that defines a model.</param>
        /// <param name="pdr">Serial number.</param>
        /// <returns>Whether the preparation was completed successfully.</returns>
        bool GetSrcDstForSmartGS(out string src, out string dst, string deviceID, string pdr);

        /// <summary>
        /// This method Parses XML for smart GS
        /// </summary>
        /// <param name="unZipSmartGSFolderPath">XML path.</param>
        /// <param name="langID">Language ID to be followed.</param>
        /// <returns>Result of xml parse .</returns>
        ISmartGSContentsXMLInfo SmartGSXMLParse(string unZipSmartGSFolderPath, string langID);

        /// <summary>
        /// This method obtaining of compressed file.
        /// </summary>
        /// <param name="url">URL path extracted from XML.</param>
        /// <param name="path">Destination path.</param>
        /// <param name="proxyInfo">Input proxy if needed.</param>
        /// <returns>Result of obtaining file.</returns>
        bool ExecuteObtainFile(
            string url,
            string path,
            IProxyInfo proxyInfo);
        /// <summary>
        /// Unzip compressed download file for SmartGS.
        /// </summary>
        /// <param name="smartGSZipFilePath">Compressed file path.</param>
        /// <returns>Unzip folder path.</returns>
        string ExecuteSmartGSUnZip(string smartGSZipFilePath);
    }
}
