/*
 * Exposes an online download process to a UI: progress counts, byte sizes and the cancel flag are
 * properties observed through INotifyPropertyChanged, Initialize takes three handlers, and
 * CancelProcess plus three Execute methods drive the work, each Execute returning a
 * DownloadSetupResult.
 */
using System.ComponentModel;

using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.IUseCases
{
    /// <summary>
    /// OnlineProcessUseCaseのIUI特化Interface
    /// </summary>
    public interface IOnlineProcessUseCase : INotifyPropertyChanged
    {
        #region // Property定義
        int TotalProcessCount { get; }
        int CurrentProcessCount { get; }
        bool IsCanceling { get; }
        /// <summary>
        /// Unlike the counts, both byte sizes can be set from outside; ulong keeps them
        /// non-negative.
        /// </summary>
        ulong AlreadyDownloadSize { get; set; }
        ulong DlTotalFilesSize { get; set; }
        #endregion

        #region // Method定義
        void Initialize(IXMLCheckHandler xMLCheckHandler
                                        , IDLSrcDstMakeHandler dLSrcDstMakeHandler
                                        , IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler);
        void CancelProcess();
        DownloadSetupResult ExecuteLatestDLProcess(LatestType latestType);
        DownloadSetupResult ExecuteOnlyLatestDLAndParse(LatestType latestType);
        DownloadSetupResult ExecuteOnlyModelLatestDLAndParse(string deviceID);
        #endregion
    }
}
