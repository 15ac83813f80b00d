namespace Selnevel.IJ.Setup.Core.CoreHandlers
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Threading;
    using Common.Utility;
    using ICoreHandlers;
    using ICoreObjects;
    using IDllWrappers;
    using IServices;
    using Properties;

    internal class DownloadHandler : IDownloadHandler
    {
        private readonly ICnwhdlWrapper cnwhdlWrapper;

        private readonly IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler;

        private IntPtr dlInstance = IntPtr.Zero;

        private ICnwhdlDownloadStateInfo cnwhdlDownloadStateInfo;

        private bool isCanceling;

        private ulong newlyDownloadedSize;

        private ulong alreadyDownloadedSize;

        private ulong? dlTotalFileSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadHandler"/> class.
        /// </summary>
        /// <param name="cnwhdlWrapper">The cnwhdl wrapper.</param>
        /// <param name="getApplicationUniqueInfoHandler">Get Application Info Handler.</param>
        internal DownloadHandler(
            ICnwhdlWrapper cnwhdlWrapper,
            IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler)
        {
            this.cnwhdlWrapper = cnwhdlWrapper;
            this.getApplicationUniqueInfoHandler = getApplicationUniqueInfoHandler;
        }

        /// <summary>
        /// Occurs when [property changed].
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the newly downloaded size.
        /// </summary>
        /// <value>The newly downloaded size.</value>
        public ulong NewlyDownloadedSize
        {
            get => this.newlyDownloadedSize;

            set => BindingHelper.SetProperty(ref this.newlyDownloadedSize, value, this.PropertyChanged, this, nameof(this.NewlyDownloadedSize));
        }

        /// <summary>
        /// Gets or sets the size of the dl total file.
        /// </summary>
        /// <value>The size of the dl total file.</value>
        public ulong? DlTotalFileSize
        {
            get => this.dlTotalFileSize;

            set => BindingHelper.SetProperty(ref this.dlTotalFileSize, value, this.PropertyChanged, this, nameof(this.DlTotalFileSize));
        }

        /// <summary>
        /// Executes the download.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="path">The path.</param>
        /// <returns>The download result.</returns>
        /// <param name="proxyInfo">The proxy information.</param>
        public DownloadResult ExecuteDownload(string url, string path, IProxyInfo proxyInfo)
        {
            if (this.cnwhdlWrapper == null)
            {
                return DownloadResult.OtherError;
            }

            // If an error occurs during the pre-processing of the download, an error will occur and the process will end.
            if (!this.PreDownloadProcess(proxyInfo))
            {
                return DownloadResult.OtherError;
            }

            try
            {
                var userAgent = this.getApplicationUniqueInfoHandler.GetApplicationUserAgent();
                var result = this.cnwhdlWrapper.StartDownload(this.dlInstance, userAgent, url, path, this.Latest_CollectionChanged);
                if (result != CnwhdlError.CNWHDL_ERROR_CODE_SUCCESS)
                {
                    return DownloadResult.OtherError;
                }

                CrossModelHandler.TraceLog("The download process is Started", "ExecuteDownload");

                while (this.cnwhdlDownloadStateInfo == null
                       || this.cnwhdlDownloadStateInfo.DownloadState == CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_PROCESSING)
                {
                    if (this.cnwhdlDownloadStateInfo != null)
                    {
                        this.DlTotalFileSize = this.cnwhdlDownloadStateInfo.TotalSize;

                        var currentDLSize = this.cnwhdlDownloadStateInfo.CurrentSize;

                        if (currentDLSize == this.alreadyDownloadedSize)
                        {
                            CrossModelHandler.TraceLog("Not Progressing", "ExecuteDownload");
                        }
                        else
                        {
                            CrossModelHandler.TraceLog("Now Downloading", "ExecuteDownload");
                            this.NewlyDownloadedSize = currentDLSize - this.alreadyDownloadedSize;
                        }

                        this.alreadyDownloadedSize = currentDLSize;
                        this.newlyDownloadedSize = 0;
                    }

                    if (this.isCanceling)
                    {
                        this.cnwhdlWrapper.CancelDownload(this.dlInstance);
                    }

                    Thread.Sleep(1000);
                }

                this.DlTotalFileSize = this.cnwhdlDownloadStateInfo.TotalSize;

                this.NewlyDownloadedSize = this.cnwhdlDownloadStateInfo.CurrentSize - this.alreadyDownloadedSize;

                CrossModelHandler.TraceLog("The download process is Finished", "ExecuteDownload");

                switch (this.cnwhdlDownloadStateInfo.DownloadState)
                {
                    case CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_COMPLETE:
                        return DownloadResult.Success;
                    case CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_CANCELED:
                        return DownloadResult.Cancel;
                    case CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_ERR_PROXY:
                        return DownloadResult.ProxyError;
                    case CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_ERR_TIMEOUT:
                        CrossModelHandler.TraceLog("Timeout occurred during the download", "ExecuteDownload");
                        return DownloadResult.TimeoutError;
                    default:
                        return DownloadResult.OtherError;
                }
            }
            finally
            {
                this.cnwhdlWrapper.DestroyInstance(this.dlInstance);
                this.dlInstance = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Sets the property changed.
        /// </summary>
        /// <param name="servicePropertyChanged">The service property changed.</param>
        public void SetPropertyChanged(ref PropertyChangedEventHandler servicePropertyChanged)
        {
            servicePropertyChanged += this.Service_PropertyChanged;
        }

        /// <summary>
        /// Removes the property changed.
        /// </summary>
        /// <param name="servicePropertyChanged">The service property changed.</param>
        public void RemovePropertyChanged(ref PropertyChangedEventHandler servicePropertyChanged)
        {
            servicePropertyChanged -= this.Service_PropertyChanged;
        }

        /// <summary>
        /// Latests the collection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void Latest_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Add)
            {
                return;
            }

            foreach (var newItem in e.NewItems)
            {
                if (!(newItem is ICnwhdlDownloadStateInfo downloadStateInfo) || downloadStateInfo.Instance != this.dlInstance)
                {
                    continue;
                }

                this.cnwhdlDownloadStateInfo = downloadStateInfo;
            }
        }

        /// <summary>
        /// Actions to be performed before downloading are executed.
        /// </summary>
        /// <param name="proxyInfo">The proxy information.</param>
        /// <returns>true if there is no error, otherwise false.</returns>
        private bool PreDownloadProcess(IProxyInfo proxyInfo)
        {
            this.dlInstance = this.cnwhdlWrapper.CreateInstance();
            if (this.dlInstance == IntPtr.Zero)
            {
                return false;
            }

            if (proxyInfo?.Identification != null && proxyInfo?.Password != null)
            {
                this.cnwhdlWrapper.SetCredential(this.dlInstance, proxyInfo.Identification, proxyInfo.Password);
            }

            return true;
        }

        /// <summary>
        /// Services the property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void Service_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is ILatestProcessService service)
            {
                if (
                    e.PropertyName == "IsCanceling"
                    && service.IsCanceling)
                {
                    this.isCanceling = service.IsCanceling;
                }
            }
            else if (sender is IApplicationDLProcessService appService)
            {
                if (
                    e.PropertyName == "IsCanceling"
                    && appService.IsCanceling)
                {
                    this.isCanceling = appService.IsCanceling;
                }
            }
        }
    }
}
