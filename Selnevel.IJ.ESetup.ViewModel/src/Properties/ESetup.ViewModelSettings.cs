using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    /// <summary>
    /// ESetupのViewModel層の汎用設定値の定義です。
    /// </summary>
    public static class ViewModelSettings
    {
        /// <summary>
        /// 設定のファサードです。
        /// </summary>
        public static App.Properties.IViewModelSettings Settings { set; get; }

        /// <summary>
        /// 「接続完了」画面を表示すべき最小時間（ミリ秒）を取得します。
        /// </summary>
        public static int WaitTimeForConnectionSuccess => Settings?.WaitTimeForConnectionSuccess ?? 3000;

        /// <summary>
        /// CLS誘導のプリンタを探す最大の時間（ミリ秒）を取得します。
        /// </summary>
        public static int TimeoutForPrinterSearchAfterCLS => Settings?.TimeoutForPrinterSearchAfterCLS ?? 120000;

        /// <summary>
        /// プリンタを発見してから次へ進む時間（ミリ秒）を取得します。
        /// </summary>
        public static int TimeoutForNetworkPrinter => Settings?.TimeoutForNetworkPrinter ?? 60000;

        /// <summary>
        /// AP検索後のSSID判定時間(ミリ秒）を取得します。
        /// </summary>
        /// <remarks>SDK仕様上の直接の理由はないが、
        /// 入力された値をSDKから取り出した実情報で検証するときに「都合の良い」と取得します。
        /// </remarks>
        public static int WaitTimeForApPassCheck => Settings?.WaitTimeForApPassCheck ?? 500;

        /// <summary>
        /// ドライバインストールのプログレスバーの終了最大時間（ミリ秒）Win7の場合を取得します。
        /// </summary>
        public static int WaitTimeForDriverInstallProgressForWin7 => Settings?.WaitTimeForDriverInstallProgressForWin7 ?? 300000;

        /// <summary>
        /// ドライバインストールのプログレスバーの終了最大時間（ミリ秒）Win8以降の場合を取得します。
        /// </summary>
        public static int WaitTimeForDriverInstallProgressForWin8Later => Settings?.WaitTimeForDriverInstallProgressForWin8Later ?? 180000;

        /// <summary>
        /// ドライバインストールのプログレスバーの終了最大時間（ミリ秒）キュー作成の場合を取得します。
        /// </summary>
        public static int WaitTimeForQueueCreatingProgress => Settings?.WaitTimeForQueueCreatingProgress ?? 120000;

        /// <summary>
        /// ドライバインストールのプログレスバーの終了時間（ミリ秒）を取得します。
        /// </summary>
        public static int WaitTimeForEndProgress => Settings?.WaitTimeForEndProgress ?? 1500;

        /// <summary>
        /// USBで接続するかのマニュアルダイアログのタイマー（ミリ秒）を取得します。
        /// </summary>
        public static int TimerForUSBConnectManualDlg => Settings?.TimerForUSBConnectManualDlg ?? 180000;

        /// <summary>
        /// プリンターの全台検索のタイムアウト時間（ミリ秒）を取得します。
        /// </summary>
        public static int TimeoutForSearchAllPrinters => Settings?.TimeoutForSearchAllPrinters ?? 30000;

        /// <summary>
        /// 地域判定のアンテナレベルの境界の低いほうを取得します。
        /// </summary>
        public static int RadioAntennaLevelLow => Settings?.RadioAntennaLevelLow ?? 39;

        /// <summary>
        /// 地域判定のアンテナレベルの境界の高いほうを取得します。
        /// </summary>
        public static int RadioAntennaLevelHigh => Settings?.RadioAntennaLevelHigh ?? 79;
    }
}
