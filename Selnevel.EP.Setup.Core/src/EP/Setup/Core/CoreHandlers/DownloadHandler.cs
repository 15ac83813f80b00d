/*
 * Runs one download through the native cnwhdl wrapper and turns its outcome into a DownloadResult.
 * ExecuteDownload creates an instance, sets proxy credentials, and starts the download with
 * Latest_CollectionChanged as the callback. It then polls the stored state info once a second and
 * publishes total and per-tick byte counts through PropertyChanged. Cancellation comes the other
 * way: SetPropertyChanged wires a service's PropertyChanged to Service_PropertyChanged, which
 * raises isCanceling, and the loop then asks the wrapper to cancel. The native instance is
 * destroyed in a finally block.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;
using Selnevel.EP.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;

namespace Selnevel.EP.Setup.Core.CoreHandlers
{
    // Declared inside the namespace: at file level the alias is hidden by the namespace
    // Selnevel.EP.Setup.Core.Properties, which the lookup meets first.
    using Properties = Selnevel.IJ.Setup.Core.Properties;

    public class DownloadHandler : IDownloadHandler
    {
        #region [Private Member]
        private readonly ICnwhdlWrapper cnwhdlWrapper;
        private readonly IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler;
        /// <summary>
        /// Latest state report for dlInstance, written by the callback and read by the polling
        /// loop; null until the first matching report arrives.
        /// </summary>
        private ICnwhdlDownloadStateInfo cnwhdlDownloadStateInfo;
        /// <summary>
        /// Handle of the current native instance, IntPtr.Zero when none exists; incoming state
        /// reports are matched against it.
        /// </summary>
        private IntPtr dlInstance = IntPtr.Zero;
        /// <summary>
        /// Only ever set to true by Service_PropertyChanged; checked on each polling tick.
        /// </summary>
        private bool isCanceling;
        private ulong newlyDownloadedSize;
        /// <summary>
        /// CurrentSize seen at the previous tick, used as the base for each delta.
        /// </summary>
        private ulong alreadyDownloadedSize;
        private ulong? dlTotalFileSize;
        #endregion

        #region [Constructor/Destructor]
        public DownloadHandler(
            ICnwhdlWrapper cnwhdlWrapper,
            IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler)
        {
            this.cnwhdlWrapper = cnwhdlWrapper;
            this.getApplicationUniqueInfoHandler = getApplicationUniqueInfoHandler;
        }

        #endregion

        #region ]Public Member]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Bytes added since the previous tick rather than a running total.
        /// </summary>
        public ulong NewlyDownloadedSize { get => newlyDownloadedSize; set => BindingHelper.SetProperty(ref newlyDownloadedSize, value, PropertyChanged, this); }

        public ulong? DlTotalFileSize { get => dlTotalFileSize; set => BindingHelper.SetProperty(ref dlTotalFileSize, value, PropertyChanged, this); }

        public Properties.DownloadResult ExecuteDownload(string url, string path, IProxyInfo proxyInfo)
        {
            // Check cnwhdlWrapper is nullable.
            if (this.cnwhdlWrapper == null)
            {
                return Properties.DownloadResult.OtherError;
            }

            // Execute pre-process of download.
            var resultPre = this.PreDownloadProcess(proxyInfo);
            if (resultPre == false)
            {
                return Properties.DownloadResult.OtherError;
            }

            try
            {
                //get application UA
                var ua = getApplicationUniqueInfoHandler.GetApplicationUserAgent();

                // Start downloading in cnwhdl.dll.
                CnwhdlError errCode = this.cnwhdlWrapper.StartDownload(
                    this.dlInstance,
                    ua,
                    url,
                    path,
                    Latest_CollectionChanged);

                // Any StartDownload error returns OtherError; the finally block still destroys the
                // instance.
                if (errCode != CnwhdlError.CNWHDL_ERROR_CODE_SUCCESS)
                {
                    return Properties.DownloadResult.OtherError;
                }

                CrossModelHandler.TraceLog(message: "The download process is Started");

                // According to the progress of download, set value which each control refers and the process whether it cancel.
                while (this.cnwhdlDownloadStateInfo == null ||
                    this.cnwhdlDownloadStateInfo.DownloadState == CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_PROCESSING)
                {
                    // Until the first state report arrives, each tick only runs the cancel check
                    // and the sleep.
                    if (cnwhdlDownloadStateInfo != null)
                    {
                        DlTotalFileSize = cnwhdlDownloadStateInfo.TotalSize;

                        var dlCurrentSize = cnwhdlDownloadStateInfo.CurrentSize;

                        // Example: with a base of 300 and CurrentSize 500, NewlyDownloadedSize
                        // becomes 200 and the base moves to 500; an unchanged CurrentSize only
                        // logs.
                        if (dlCurrentSize == alreadyDownloadedSize)
                        {
                            CrossModelHandler.TraceLog(message: "Not Progressing");
                        }
                        else
                        {
                            CrossModelHandler.TraceLog(message: "Now Downloading");
                            NewlyDownloadedSize = dlCurrentSize - alreadyDownloadedSize;
                        }
                        alreadyDownloadedSize = dlCurrentSize;
                        // Clears the backing field directly, bypassing the setter, so the reset
                        // raises no notification.
                        newlyDownloadedSize = 0;
                    }

                    if (this.isCanceling == true)
                    {
                        // Called again on every tick while the state stays PROCESSING; the loop
                        // ends only when the native side reports another state.
                        this.cnwhdlWrapper.CancelDownload(instance: dlInstance);
                    }

                    // Progress updates and the reaction to a cancel lag by up to this interval.
                    Thread.Sleep(millisecondsTimeout: 1000);
                }

                // Set binding data
                DlTotalFileSize = cnwhdlDownloadStateInfo.TotalSize;
                // The loop exits only with non-null state info; this publishes bytes received
                // after the last tick, e.g. base 900 and final 1000 gives 100.
                NewlyDownloadedSize = cnwhdlDownloadStateInfo.CurrentSize - alreadyDownloadedSize;

                CrossModelHandler.TraceLog(message: "The download process is Finished");

                switch (this.cnwhdlDownloadStateInfo.DownloadState)
                {
                    case CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_COMPLETE:
                        return Properties.DownloadResult.Success;
                    case CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_CANCELED:
                        return Properties.DownloadResult.Cancel;
                    case CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_ERR_PROXY:
                        return Properties.DownloadResult.ProxyError;
                    case CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_ERR_TIMEOUT:
                        CrossModelHandler.TraceLog(message: "Timeout occurred during the download");
                        return Properties.DownloadResult.TimeoutError;
                    // Any other final state maps to OtherError.
                    default:
                        return Properties.DownloadResult.OtherError;
                }
            }
            finally
            {
                // Process of post-download.
                this.cnwhdlWrapper.DestroyInstance(instance: dlInstance);

                // After the reset, later reports for the destroyed handle no longer match in
                // Latest_CollectionChanged.
                this.dlInstance = IntPtr.Zero;
            }
        }


        /// <summary>
        /// The delegate is passed by ref so the handler is added to the caller's own event field;
        /// removal needs that same field.
        /// </summary>
        public void SetPropertyChanged(ref PropertyChangedEventHandler servicePropertyChanged)
        {
            servicePropertyChanged += Service_PropertyChanged;
        }

        public void RemovePropertyChanged(ref PropertyChangedEventHandler servicePropertyChanged)
        {
            servicePropertyChanged -= Service_PropertyChanged;
        }
        #endregion

        #region ]Private Member]
        /// <summary>
        /// Invoked by the wrapper as reports are added; only Add actions and items whose Instance
        /// equals the current handle are kept, and a later match in one batch replaces an earlier
        /// one.
        /// </summary>
        private void Latest_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    if (item is ICnwhdlDownloadStateInfo newInfo)
                    {
                        if (newInfo.Instance == this.dlInstance)
                        {
                            this.cnwhdlDownloadStateInfo = newInfo;
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Pre-process of download common.
        /// </summary>
        /// <returns><c>true</c>, if download process successful, <c>false</c> otherwise.</returns>
        private bool PreDownloadProcess(IProxyInfo proxyInfo)
        {
            // A Zero handle makes ExecuteDownload return OtherError before its try block, so nothing
            // is destroyed.
            this.dlInstance = this.cnwhdlWrapper.CreateInstance();

            // to get IntPtr value of the instance created above.
            if (this.dlInstance == IntPtr.Zero)
            {
                return false;
            }

            // Set the credits to the instance above when it has the value in the ProxyInformationManager.
            if (proxyInfo != null && proxyInfo.Identification != null && proxyInfo.Password != null)
            {
                // Credentials are set only when both name and password are non-null.
                this.cnwhdlWrapper.SetCredential(
                    instance: this.dlInstance,
                    username: proxyInfo.Identification,
                    password: proxyInfo.Password);
            }

            return true;
        }

        /// <summary>
        /// get event when Cancel button is cliked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void Service_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Both service types behave alike: only a change of IsCanceling to true is copied, so
            // the flag is never cleared here.
            if (sender is ILatestProcessService latestService)
            {
                if (e.PropertyName == "IsCanceling" && latestService.IsCanceling)
                {
                    isCanceling = latestService.IsCanceling;
                }
            }
            else if (sender is IApplicationDLProcessService appDLService)
            {
                if (e.PropertyName == "IsCanceling" && appDLService.IsCanceling)
                {
                    isCanceling = appDLService.IsCanceling;
                }
            }
        }

        #endregion
    }
}
