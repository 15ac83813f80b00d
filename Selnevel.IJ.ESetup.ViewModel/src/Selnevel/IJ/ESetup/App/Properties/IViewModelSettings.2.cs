using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.App.Properties
{
    /// <summary>
    /// ViewModel層の設定定数のインターフェースです。
    /// </summary>
    public interface IViewModelSettings
    {
        /// <summary>
        /// 自動ナビゲートの遅延時間を取得または設定します。
        /// </summary>
        int WaitTimeForConnectionSuccess { set; get; }

        /// <summary>
        /// プリンター検索の最大待ち時間を取得または設定します。
        /// </summary>
        int TimeoutForPrinterSearchAfterCLS { set; get; }

        /// <summary>
        /// プリンター検索の最大待ち時間を取得または設定します。
        /// </summary>
        int TimeoutForNetworkPrinter { set; get; }

        /// <summary>
        /// AP検索後のSSID判定時間(ミリ秒）を取得します。
        /// </summary>
        int WaitTimeForApPassCheck { set; get; }

        /// <summary>
        /// ドライバインストールのプログレスバーの終了最大時間（ミリ秒）Win7の場合を取得または設定します。
        /// </summary>
        int WaitTimeForDriverInstallProgressForWin7 { set; get; }

        /// <summary>
        /// ドライバインストールのプログレスバーの終了最大時間（ミリ秒）Win8以降の場合を取得または設定します。
        /// </summary>
        int WaitTimeForDriverInstallProgressForWin8Later { set; get; }

        /// <summary>
        /// ドライバインストールのプログレスバーの終了最大時間（ミリ秒）キュー作成の場合を取得または設定します。
        /// </summary>
        int WaitTimeForQueueCreatingProgress { set; get; }

        /// <summary>
        /// ドライバインストールのプログレスバーの終了時間（ミリ秒）を取得または設定します。
        /// </summary>
        int WaitTimeForEndProgress { set; get; }

        /// <summary>
        /// USBで接続するかのマニュアルダイアログのタイマー（ミリ秒）を取得または設定します。
        /// </summary>
        int TimerForUSBConnectManualDlg { set; get; }

        /// <summary>
        /// プリンターの全台検索のタイムアウト時間（ミリ秒）を取得または設定します。
        /// </summary>
        int TimeoutForSearchAllPrinters { set; get; }

        /// <summary>
        /// 地域判定のアンテナレベルの境界の低いほうを取得します。
        /// </summary>
        int RadioAntennaLevelLow { set; get; }

        /// <summary>
        /// 地域判定のアンテナレベルの境界の高いほうを取得する
        /// </summary>
        int RadioAntennaLevelHigh { get; set; }

    }
}
