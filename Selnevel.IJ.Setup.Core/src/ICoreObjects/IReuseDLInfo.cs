namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
    using System.Collections.Generic;

    /// <summary>
    /// Interface of ReuseDLInfo
    /// </summary>
    public interface IReuseDLInfo
    {
        /// <summary>
        /// Gets or sets the latest full path.
        /// </summary>
        /// <value>
        /// The latest full path.
        /// </value>
        string LatestFullPath { get; set; }

        /// <summary>
        /// Gets or sets the latest XML information.
        /// </summary>
        /// <value>
        /// The latest XML information.
        /// </value>
        ILatestXMLInfo LatestXMLInfo { get; set; }

        /// <summary>
        /// Gets or sets the application download list.
        /// </summary>
        /// <value>
        /// The application download list.
        /// </value>
        List<IAppDownloadInfo> AppDownloadList { get; set; }
    }
}
