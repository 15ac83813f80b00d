namespace Selnevel.IJ.Setup.Core.ICoreHandlers
{
    using System.ComponentModel;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Setup.Core.ICoreObjects;

    /// <summary>
    /// The interface for the IDownloadHandler
    /// </summary>
    internal interface IDownloadHandler : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the Newly Downloaded Size(Download Byte Size).
        /// </summary>
        /// <value>
        /// The  Newly Downloaded Size.
        /// </value>
        ulong NewlyDownloadedSize { get; set; }

        /// <summary>
        /// Execute run download.
        /// </summary>
        /// <param name="url">The download URL.</param>
        /// <param name="path">The file path.</param>
        /// <param name="proxyInfo">The proxy information.</param>
        /// <returns>The download result.</returns>
        DownloadResult ExecuteDownload(string url, string path, IProxyInfo proxyInfo);

        /// <summary>
        /// Sets the property changed.
        /// </summary>
        /// <param name="propertyChangedEvemtHandler">The property changed evemt handler.</param>
        void SetPropertyChanged(ref PropertyChangedEventHandler propertyChangedEvemtHandler);

        /// <summary>
        /// Removes the property changed.
        /// </summary>
        /// <param name="propertyChangedEvemtHandler">The property changed evemt handler.</param>
        void RemovePropertyChanged(ref PropertyChangedEventHandler propertyChangedEvemtHandler);
    }
}
