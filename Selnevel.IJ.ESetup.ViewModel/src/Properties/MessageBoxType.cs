/*
 * Selects which message box to show. The choices run from unsupported-printer and network
 * troubleshooting notices to the test print, EULA refusal and the age check before sending
 * information.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum MessageBoxType
    {
        Empty = 0,
        DetectUnsupportedPrinterCLS,

        // Network Tr. Trouble shooting: Search機器＋セットアップ
        NetworkTroubleShootGuide,

        // skipすることなく、USB認識せず、USBドキュメント未読でSkipした。案内を参照する。
        RecommendOpenUSBWebManual,

        SendTestPrintData,
        DisagreeEULA,

        // 情報送信時に年齢確認ダイアログを表示する
        AskAgeForSendingInformation,
    }
}
