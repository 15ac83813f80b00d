/*
 * Exposes the wizard's timing, signal and launch settings as static properties backed by a
 * settable IViewModelSettings. Each property reads the matching member of Settings and falls back
 * to a fixed default only while Settings is null. Because the members are non-nullable, a
 * configured 0 is used as given. Timings are in milliseconds, for example 3000 for
 * WaitTimeForConnectionSuccess and 1500 for WaitTimeForEndProgress. RadioAntennaLevelLow and
 * RadioAntennaLevelHigh fall back to 39 and 79, and IsUluruLaunch falls back to false.
 */
using Selnevel.IJ.ESetup.App.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public static class ViewModelSettings
    {
        #region Settings

        /// <summary>
        /// Until this is assigned, every read returns its fallback. ConnectionSuccessViewModelBase
        /// and DriverInstallViewModelBase read their waits through the properties below.
        /// </summary>
        public static IViewModelSettings Settings { get; set; }

        /// <summary>
        /// 待ち時間（通常接続） :3000ms
        /// </summary>
        public static int WaitTimeForConnectionSuccess => Settings?.WaitTimeForConnectionSuccess ?? 3 * 1000;

        /// <summary>
        /// CLSする時のタイムアウト :120000ms
        /// </summary>
        public static int TimeoutForPrinterSearchAfterCLS => Settings?.TimeoutForPrinterSearchAfterCLS ?? 2 * 60 * 1000;

        /// <summary>
        /// ネットワーク機器検索間隔 :60000ms
        /// </summary>
        public static int TimeoutForNetworkPrinter => Settings?.TimeoutForNetworkPrinter ?? 1 * 60 * 1000;

        /// <summary>
        /// AP一覧待ち時間（シグナルレベルの更新間隔を考慮)
        /// </summary>
        public static int WaitTimeForApPassCheck => Settings?.WaitTimeForApPassCheck ?? 500;

        /// <summary>
        /// ドライバインストール完了までに常に時間がかかる目安(Win7)
        /// </summary>
        public static int WaitTimeForDriverInstallProgressForWin7 => Settings?.WaitTimeForDriverInstallProgressForWin7 ?? 5 * 60 * 1000;

        /// <summary>
        /// ドライバインストール完了までに常に時間がかかる目安(Win8以降)
        /// </summary>
        public static int WaitTimeForDriverInstallProgressForWin8Later => Settings?.WaitTimeForDriverInstallProgressForWin8Later ?? 3 * 60 * 1000;

        /// <summary>
        /// キュー作成プログレスの待ち時間 :120000ms
        /// </summary>
        public static int WaitTimeForQueueCreatingProgress => Settings?.WaitTimeForQueueCreatingProgress ?? 2 * 60 * 1000;

        /// <summary>
        /// プログレスの最後が100になるまでの待ち時間
        /// 規定値：1500ms 実機起動調整時に送り時間が短いときがあるので1500ms
        /// </summary>
        public static int WaitTimeForEndProgress => Settings?.WaitTimeForEndProgress ?? 1500;

        /// <summary>
        /// TimerForUSBConnectManualDlg
        /// </summary>
        public static int TimerForUSBConnectManualDlg => Settings?.TimerForUSBConnectManualDlg ?? 3 * 60 * 1000;

        /// <summary>
        /// TimeoutForSearchAllPrinters
        /// </summary>
        public static int TimeoutForSearchAllPrinters => Settings?.TimeoutForSearchAllPrinters ?? 30 * 1000;

        /// <summary>
        /// 警告のRadioアンテナ限界値
        /// </summary>
        public static int RadioAntennaLevelLow => Settings?.RadioAntennaLevelLow ?? 39;

        /// <summary>
        /// 良好のRadioアンテナ限界値
        /// </summary>
        public static int RadioAntennaLevelHigh => Settings?.RadioAntennaLevelHigh ?? 79;

        /// <summary>
        /// ESP+LocalInstallerで起動した
        /// </summary>
        public static bool IsUluruLaunch => Settings?.IsUluruLaunch ?? false;

        #endregion
    }
}
