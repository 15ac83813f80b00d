/*
 * Selects which popup a view shows. The choices cover the processing spinner, CLS confirmations,
 * and network and SSID dialogs. They also cover IP or hostname search failures, download cancel
 * and error prompts, EULA and composite-data errors. Empty is the zero default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum PopupType
    {
        Empty = 0,

        // スピナー
        Processing,

        // CLS検出
        ClSConfirmConnectMethodSetup,
        /// <summary>
        /// A second CLS confirmation, for continuing setup, next to the connect-method one above.
        /// </summary>
        ClSConfirmConnectContinueSetup,

        // ネットワークが切断状態である(もしくはNW自体が存在しない)
        NicDiable,
        /// <summary>
        /// Connection failure, kept apart from the adapter-disabled state above.
        /// </summary>
        ConnectionFail,

        // AP検索
        SelectSsidApSearch,

        //以下、検出IP/ホスト名系dialog
        SelectSsid5GHz,             // //1.1.4 ダブルバンドAP のとき
        SelectSsidNotConnected,     // //1.1.2 SSIDが選択されていない
        SearchWithIPFail,           // //1.4 IPアドレス／ホスト名検索の場合(入力された機器が存在しない)
        SearchWithIPFail_UnsupportDevice,// "1.4 IPアドレス／ホスト名検索の場合(入力されたIP機器(サポート対象外))"
        //以上、検出IP/ホスト名系dialog
        
        ClSConfirmPrinterNameSetup,

        InstallError,
        
        // CommonDataのオンラインダウンロードのキャンセル
        CommonDownloadCancel,

        // モデルオンラインダウンロードのキャンセル
        UniqueDownloadCancel,

        // CommonDataのオンラインダウンロードのエラー
        CommonDownloadError,

        // モデルオンラインダウンロードのエラー
        UniqueDownloadError,

        // プリンタ情報用オンラインダウンロードのエラー
        PrinterInfoDownloadError,

        // CLS設定後の最新オンラインダウンロードのエラー
        PrinterInfoDownloadErrorAfterCLS,

        // 有線ネットワークセットアップ確認画面
        WiredConfirmConnectMethodSetup,

        // 無線ネットワークセットアップ確認画面
        WirelessConfirmConnectMethodSetup,

        // USBネットワークセットアップ確認
        USBConfirmConnectMethodSetup,

        // "IP/ホスト名指定設定時のネットワーク選択画面"
        ConfirmNWSetup,

        // SSID selection
        CheckChangePCSsid,
        /// <summary>
        /// SSID password prompts: one tied to an automatic password check and one for manual entry.
        /// </summary>
        SsidAutoPasswordCheck,
        InputPassword,

        // EULAを表示する
        CommonEULA,

        /// <summary>
        /// Composite data error for the normal path; the IP or hostname search case has its own
        /// value below.
        /// </summary>
        CompositeExistsError,

        // IP/Hostname検索でCompositeDataが見つからなかったときのエラーポップアップ
        IPSearchCompositeExistsError,
    }
}
