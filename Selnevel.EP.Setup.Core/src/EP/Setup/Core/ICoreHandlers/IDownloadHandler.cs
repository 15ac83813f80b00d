/*
 * Contract for a handler that runs a download to a DownloadResult, reports per-tick bytes through
 * change notification, and hooks or unhooks a service's cancel notifications.
 */
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.Properties;
using System.ComponentModel;

namespace Selnevel.EP.Setup.Core.ICoreHandlers
{
    public interface IDownloadHandler : INotifyPropertyChanged
    {
        #region [Public Member]

        ulong NewlyDownloadedSize { get; set; }

        DownloadResult ExecuteDownload(string url, string path, IProxyInfo proxyInfo);

        void SetPropertyChanged(ref PropertyChangedEventHandler propertyChangedEvemtHandler);
        void RemovePropertyChanged(ref PropertyChangedEventHandler propertyChangedEvemtHandler);
        #endregion
    }
}
