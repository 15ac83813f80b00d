using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.CoreHandlers.SmartGSXMLHandler;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// SmartGSDL process service class.
    /// </summary>
    /// <remarks>
    /// This class is service class, so it has the Dll wrapper interface instance.
    /// Because, be different from the Handler class, Dll wrapper instance need be instantiate from DI container.
    /// In addition, this class has the event of notifying that property from lower class has been updated.
    /// </remarks>
    public class SmartGSDLProcessService : ServiceBase, ISmartGSDLProcessService
    {
        #region Fields

        private readonly ICnwhdlWrapper cnwhdlWrapper;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initialize a new instance of the <see cref="SmartGSDLProcessService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">List of CLI/C wrapper instance.</param>
        public SmartGSDLProcessService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Takes the first wrapper in the list that implements the interface, so the list order
            // decides which one is used.
            this.cnwhdlWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwhdlWrapper) as ICnwhdlWrapper);
        }

        #endregion Constructor

        #region Property

        /// <summary>
        /// Gets or sets DL src/dst make handler instance.
        /// </summary>
        protected IDLSrcDstMakeHandler DLSrcDstMakeHandler { get; set; }

        /// <summary>
        /// Gets or sets the instance of the application unique information handler
        /// </summary>
        protected IGetApplicationUniqueInfoHandler GetApplicationUniqueInfoHandler { get; set; }

        #endregion Property

        #region ISmartGSDLProcessService Method

        /// <summary>
        /// Initialize objects.
        /// </summary>
        /// <param name="dLSrcDstMakeHandler">Instance of DLSrcDstMakeHandler.</param>
        /// <param name="getApplicationUniqueInfoHandler">Instance of GetApplicationUniqueInfoHandler.</param>
        public void Initialize(IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler)
        {
            this.DLSrcDstMakeHandler = dLSrcDstMakeHandler;
            this.GetApplicationUniqueInfoHandler = getApplicationUniqueInfoHandler;
        }

        /// <summary>
        /// Create SmartGSDL download folder.
        /// </summary>
        /// <returns>Create SmartGSDL download folder result.</returns>
        public bool CreatSmartGSDLFolder()
        {
            return this.DLSrcDstMakeHandler?.CreateSmartGSDLFolder() ?? false;
        }

        /// <summary>
        /// Execute obtain file to Internet.
        /// </summary>
        /// <param name="url">Url of obtain file.</param>
        /// <param name="path">Path of save file.</param>
        /// <param name="proxyInfo">Proxy information.</param>
        /// <returns>Download file result status.</returns>
        public bool ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            return this.ObtainFile(url, path, proxyInfo);
        }

        /// <summary>
        /// Gets Life Span Provide Url.
        /// </summary>
        /// <param name="src">Life Span Provide Url.</param>
        /// <param name="dst">SmartGSDL qal file path.</param>
        /// <param name="deviceID">Device Id to get the destination directory.</param>
        /// <param name="pdr">pdr to get the destination directory.</param>
        /// <returns>Create src/dst result.</returns>
        public virtual bool GetSrcDstForSmartGS(out string src, out string dst, string deviceID, string pdr)
        {
            // src depends on deviceID and pdr, while dst does not. Both must be non-empty for
            // success.
            src = this.DLSrcDstMakeHandler?.GetSmartGSContentsUrl(deviceID, pdr);
            dst = this.DLSrcDstMakeHandler?.GetSmartGSFilePath();

            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// SmartGS contents Direcotry Xml Parse.
        /// </summary>
        /// <param name="unZipSmartGSFolderPath">SmartGS Unzip folder path.</param>
        /// <param name="langID">Language ID.</param>
        /// <returns>SmartGS Parse results.</returns>
        public ISmartGSContentsXMLInfo SmartGSXMLParse(string unZipSmartGSFolderPath, string langID)
        {
            SmartGSXmlParse smartGSXmlParse = new SmartGSXmlParse();
            // The invariant culture keeps the relative path independent of the user's regional
            // settings when langID is inserted.
            string relativePathBase = string.Format(System.Globalization.CultureInfo.InvariantCulture, CoreConstants.StringXMLRelativePathBase, langID);

            return smartGSXmlParse.ParseSmartGSXml(unZipSmartGSFolderPath, relativePathBase);
        }

        /// <summary>
        /// Execute SmartGSDL File Unzip.
        /// </summary>
        /// <param name="smartGSZipFilePath">Save File Path.</param>
        /// <returns>SmartGSDL File Unzip Result.</returns>
        public string ExecuteSmartGSUnZip(string smartGSZipFilePath)
        {
            // A missing zip file gives the same null as a failed extraction.
            if (!File.Exists(smartGSZipFilePath))
            {
                return null;
            }

            string unzipFolderPath = this.DLSrcDstMakeHandler.CreateUnZipFolder(smartGSZipFilePath);

            try
            {
                // ExtractToDirectory throws if an entry's file already exists in the target
                // folder. That failure, like any other, turns into null, and files already
                // extracted are left in place.
                ZipFile.ExtractToDirectory(smartGSZipFilePath, unzipFolderPath);
            }
            catch (Exception)
            {
                return null;
            }

            // The archive must unpack to exactly one top-level folder, which is returned as the
            // content root. Loose top-level files do not count toward this check.
            string[] directories = Directory.GetDirectories(unzipFolderPath);

            if (directories.Length != 1)
            {
                return null;
            }

            return directories[0];
        }

        /// <summary>
        /// Download file.
        /// </summary>
        /// <param name="url">Download URL.</param>
        /// <param name="path">Save path.</param>
        /// <param name="proxyInfo">Proxy information.</param>
        /// <returns>Download file result status.</returns>
        public virtual bool ObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            // Unlike LatestProcessService, no progress events are subscribed here, so size totals
            // are not tracked.
            IDownloadHandler downloadHandler = new DownloadHandler(cnwhdlWrapper, this.GetApplicationUniqueInfoHandler);

            DownloadResult downloadResult = downloadHandler.ExecuteDownload(url, path, proxyInfo);

            // Every result other than Success becomes false, and the specific status is lost.
            if (downloadResult == DownloadResult.Success)
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
