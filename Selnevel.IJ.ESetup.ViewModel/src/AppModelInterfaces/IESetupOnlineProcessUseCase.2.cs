/*
 * Declares online download work for common data, model data, or model data with parsing. Through
 * PropertyChanged a view can bind the process and byte counters as progress, while IsCanceling and
 * CancelProcess deal with stopping a run.
 */
using System.ComponentModel;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    public interface IESetupOnlineProcessUseCase : INotifyPropertyChanged
    {
        int TotalProcessCount { get; set; }
        int CurrentProcessCount { get; set; }

        ulong TotalDownloadSize { get; set; }
        ulong AlreadyDownloadedSize { get; set; }

        bool IsCanceling { get; set; }

        ViewProcessResult ExecuteCommonLatestDLProcess();

        ViewProcessResult ExecuteModelLatestDLProcess();

        ViewProcessResult ExecuteOnlyModelLatestDLAndParse();

        bool IsShowSelectDriverDialog();

        void CancelProcess();
    }
}
