/*
 * Defines the settings contract behind ViewModelSettings: timings in milliseconds, antenna
 * thresholds and a launch flag.
 */
namespace Selnevel.IJ.ESetup.App.Properties
{
    public interface IViewModelSettings
    {
        int WaitTimeForConnectionSuccess { get; set; }
        int TimeoutForPrinterSearchAfterCLS { get; set; }
        int TimeoutForNetworkPrinter { get; set; }
        int WaitTimeForApPassCheck { get; set; }
        int WaitTimeForDriverInstallProgressForWin7 { get; set; }
        int WaitTimeForDriverInstallProgressForWin8Later { get; set; }
        int WaitTimeForQueueCreatingProgress { get; set; }
        int WaitTimeForEndProgress { get; set; }
        int TimerForUSBConnectManualDlg { get; set; }
        int TimeoutForSearchAllPrinters { get; set; }
        int RadioAntennaLevelLow { get; set; }
        int RadioAntennaLevelHigh { get; set; }
        /// <summary>
        /// This is the only get-only member, so a settings object cannot change it through this
        /// interface.
        /// </summary>
        bool IsUluruLaunch { get; }
    }
}
