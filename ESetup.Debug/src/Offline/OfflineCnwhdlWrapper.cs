using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.Debug.Properties;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.ESetup.Debug.Offline
{
    /// <summary>
    /// The downloader of offline mode: "downloads" a URL by copying the file at
    /// OfflineModeFilePath\host\path, and reports the result as the network downloader does.
    /// </summary>
    public class OfflineCnwhdlWrapper : DllWrapperBase, ICnwhdlWrapper
    {
        private static long lastInstance;

        private readonly ObservableCollection<ICnwhdlDownloadStateInfo> downloadStateInfoStore = new ObservableCollection<ICnwhdlDownloadStateInfo>();

        /// <summary>
        /// Gives a new download instance.
        /// </summary>
        /// <returns>Its handle.</returns>
        public IntPtr CreateInstance()
        {
            return new IntPtr(Interlocked.Increment(ref lastInstance));
        }

        /// <summary>
        /// Ends a download instance; nothing is held for it.
        /// </summary>
        /// <param name="instance">The instance.</param>
        public void DestroyInstance(IntPtr instance)
        {
        }

        /// <summary>
        /// Proxy credentials are not needed to read local files.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="username">Not used.</param>
        /// <param name="password">Not used.</param>
        /// <returns>Success.</returns>
        public CnwhdlError SetCredential(IntPtr instance, string username, string password)
        {
            return CnwhdlError.CNWHDL_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// The protocol is not needed to read local files.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="secureProtocolSetting">Not used.</param>
        /// <returns>Success.</returns>
        public CnwhdlError SetSecureProtocol(IntPtr instance, ulong secureProtocolSetting)
        {
            return CnwhdlError.CNWHDL_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// Copies the offline file of the URL to the output path and reports completion, or a
        /// network error when the offline path has no such file.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="userAgent">Not used.</param>
        /// <param name="url">The URL.</param>
        /// <param name="outputPath">Where the file goes.</param>
        /// <param name="eh">Receives the download state.</param>
        /// <returns>Success, or a parameter error without a handler or URL.</returns>
        public CnwhdlError StartDownload(IntPtr instance, string userAgent, string url, string outputPath, NotifyCollectionChangedEventHandler eh)
        {
            if (eh == null || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
            {
                return CnwhdlError.CNWHDL_ERROR_CODE_PARAM;
            }

            this.downloadStateInfoStore.CollectionChanged += eh;
            string offlineFile = Path.Combine(new[] { DebugSettings.OfflineModeFilePath ?? string.Empty, uri.Host }.Concat(Uri.UnescapeDataString(uri.AbsolutePath).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)).ToArray());
            var state = new DownloadStateInfo { Instance = instance, DownloadState = CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_ERR_NETWORK };
            try
            {
                if (File.Exists(offlineFile))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(outputPath)));
                    File.Copy(offlineFile, outputPath, true);
                    state.TotalSize = state.CurrentSize = (ulong)new FileInfo(outputPath).Length;
                    state.DownloadState = CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_COMPLETE;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                state.DownloadState = CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_ERR_FILE;
            }

            CrossModelHandler.TraceLog("Offline download " + url + " from " + offlineFile + " : " + state.DownloadState);
            this.downloadStateInfoStore.Add(state);
            return CnwhdlError.CNWHDL_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// A copy ends before StartDownload returns, so there is nothing to cancel.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <returns>Success.</returns>
        public CnwhdlError CancelDownload(IntPtr instance)
        {
            return CnwhdlError.CNWHDL_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// State of an offline download.
        /// </summary>
        private class DownloadStateInfo : ICnwhdlDownloadStateInfo
        {
            public IntPtr Instance { get; set; }

            public ulong CurrentSize { get; set; }

            public ulong TotalSize { get; set; }

            public CnwhdlDownloadState DownloadState { get; set; }
        }
    }
}
