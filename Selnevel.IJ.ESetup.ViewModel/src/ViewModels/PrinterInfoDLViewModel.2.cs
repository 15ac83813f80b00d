/*
 * Shows the target printer's name and serial and picks the next step from its supported and
 * connected interfaces. After navigation, a failed last process raises the error popup. Otherwise,
 * a printer supporting two or more interfaces, with exactly one of wireless, USB or wired
 * connected and direct unavailable, gets a confirmation popup. That popup's buttons record the
 * chosen interface in SelectedIF and advance. Any other case auto-navigates. Separately,
 * PreAutoNavigateProcess answers true for a USB-only printer that is USB-connected.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// プリンタ情報のダウンロード画面ViewModel
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "analysis disable once InvalidXmlDocComment")]
    public class PrinterInfoDLViewModel : PrinterInfoDLViewModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">引数</param>
        public PrinterInfoDLViewModel(object[] objectArgs) : base(objectArgs)
        {
            // コマンド登録
            this.ShowConfirmWirelessConnectPopupCommand = RegisterCommand(() =>
                    ShowPopupDialog(PopupType.WirelessConfirmConnectMethodSetup),
                nameof(this.ShowConfirmWirelessConnectPopupCommand), ViewCommandType.Popup);
            // The three popup commands only open their dialog; OnNavigateShowPopupIfNeeded runs
            // them, and the dialog's buttons supply the navigation.
            this.ShowConfirmUSBConnectPopupCommand = RegisterCommand(() =>
                    ShowPopupDialog(PopupType.USBConfirmConnectMethodSetup),
                nameof(this.ShowConfirmUSBConnectPopupCommand), ViewCommandType.Popup);
            this.ShowConfirmWiredConnectPopupCommand = RegisterCommand(() =>
                    ShowPopupDialog(PopupType.WiredConfirmConnectMethodSetup),
                nameof(this.ShowConfirmWiredConnectPopupCommand), ViewCommandType.Popup);

            // Each connect command stores its interface in SelectedIF before calling GoToNext, so
            // the choice is recorded before the screen is left.
            this.ConnectByWirelessCommand = RegisterCommand(() =>
            {
                MsConnectionUsecase.SelectedIF = ConnectAllIF.WifiInfra;
                GoToNext();
            }, nameof(this.ConnectByWirelessCommand), ViewCommandType.Navigate);
            this.ConnectByUSBCommand = RegisterCommand(() =>
            {
                MsConnectionUsecase.SelectedIF = ConnectAllIF.Usb;
                GoToNext();
            }, nameof(this.ConnectByUSBCommand), ViewCommandType.Navigate);

            this.ConnectByWiredCommand = RegisterCommand(() =>
            {
                MsConnectionUsecase.SelectedIF = ConnectAllIF.Wired;
                GoToNext();
            }, nameof(this.ConnectByWiredCommand), ViewCommandType.Navigate);

            // Advances without touching SelectedIF, so whatever value it held before stays in
            // place.
            this.OtherConnectIFCommand = RegisterCommand(() => GoToNext(), nameof(this.OtherConnectIFCommand),
                ViewCommandType.Navigate);

            // nameof yields the enum member's name as a plain string, so the key here is
            // "WirelessConfirmConnectMethodSetup", matching the popup that hosts the link.
            this.OpenWebManualWirelessInPopupCommand = RegisterCommand(() =>
                    MsConnectionUsecase.OpenWebViaBrowser(nameof(PopupType.WirelessConfirmConnectMethodSetup)),
                nameof(this.OpenWebManualWirelessInPopupCommand), ViewCommandType.Click);

            // The wired key is "WiredConfirmConnectMethodSetup"; renaming a PopupType member
            // changes the string sent to OpenWebViaBrowser.
            this.OpenWebManualWiredInPopupCommand = RegisterCommand(() =>
                MsConnectionUsecase.OpenWebViaBrowser(nameof(PopupType.WiredConfirmConnectMethodSetup)),
                nameof(this.OpenWebManualWiredInPopupCommand), ViewCommandType.Click);

            // Same pattern for USB, with the key "USBConfirmConnectMethodSetup".
            this.OpenWebManualUsbInPopupCommand = RegisterCommand(() => MsConnectionUsecase.OpenWebViaBrowser(nameof(PopupType.USBConfirmConnectMethodSetup)),
                nameof(this.OpenWebManualUsbInPopupCommand), ViewCommandType.Click);

            // 対象プリンターのサポートIFを確認し、自動で次に遷移させる必要があるか確認
            PreAutoNavigateProcess = () =>
            {
                // Worked cases: list [Usb] with IsUsbConnected true gives true; [Usb] with
                // IsUsbConnected false, or [Usb, WifiInfra] in any state, gives false.
                bool answer = false;
                // 対象プリンターが対応するIFがUSBのみ、かつ、USB接続ありの場合判定にtrueを返す
                if (MsConnectionUsecase.TargetPrinter.SupportIFPriorityList.Count == 1 &&
                    MsConnectionUsecase.TargetPrinter.SupportIFPriorityList.Contains(SupportIF.Usb) &&
                    this.MsConnectionUsecase.TargetPrinter.IsUsbConnected)
                {
                    // Only this path sets true; every other combination leaves the initial false.
                    answer = true;
                }

                return answer;
            };
        }

        /// <summary>
        /// OnNavigated
        /// </summary>
        /// <returns>遷移完了通知</returns>
        public override async Task OnNavigatedAsync()
        {
            // Base handling is awaited before the popup decision; after ConfigureAwait(false), the
            // decision may run off the captured context.
            await base.OnNavigatedAsync().ConfigureAwait(false);
            OnNavigateShowPopupIfNeeded();
        }

        /// <summary>OnNavigate時に呼ばれるポップアップ表示メソッド</summary>
         [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "analysis disable once InvalidXmlDocComment")]
         public void OnNavigateShowPopupIfNeeded()
        {
            // ここで処理失敗ならエラーポップアップ出す
            if (!(ActivityHistory.LastProcessAsClone.ProcessResult.Equals(ViewProcessResult.Success)))
            {
                ShowErrorPopupCommand.Execute();
                // Returning stops all popup and auto-navigation logic once the error popup is
                // requested.
                return;
            }

            // 対象プリンターが対応するIFが2つ以上で、1つのみ接続の場合ポップアップを表示する
            // 対応ポートが1つ以下→ポップアップ不要

            if (this.MsConnectionUsecase.TargetPrinter.SupportIFPriorityList.Count >= 2)
            {
                // Each branch needs exactly one of wireless, USB and wired connected, with
                // IsDirectAvailable false. For example, wireless and USB both connected matches
                // none and falls through to auto-navigation.
                if (this.MsConnectionUsecase.TargetPrinter.IsWifiInfraConnected
                    && !this.MsConnectionUsecase.TargetPrinter.IsUsbConnected
                    && !this.MsConnectionUsecase.TargetPrinter.IsWiredLanConnected
                    && !this.MsConnectionUsecase.TargetPrinter.IsDirectAvailable)
                {
                    ShowConfirmWirelessConnectPopupCommand.Execute();
                    // Returning keeps AutoNavigateCommand from also firing after the wireless
                    // popup opens.
                    return;
                }
                else if (!this.MsConnectionUsecase.TargetPrinter.IsWifiInfraConnected
                         && this.MsConnectionUsecase.TargetPrinter.IsUsbConnected
                         && !this.MsConnectionUsecase.TargetPrinter.IsWiredLanConnected
                         && !this.MsConnectionUsecase.TargetPrinter.IsDirectAvailable
                        )
                {
                    ShowConfirmUSBConnectPopupCommand.Execute();
                    // As above, the return leaves the next step to the popup's buttons.
                    return;
                }
                else if (!this.MsConnectionUsecase.TargetPrinter.IsWifiInfraConnected
                         && !this.MsConnectionUsecase.TargetPrinter.IsUsbConnected
                         && this.MsConnectionUsecase.TargetPrinter.IsWiredLanConnected
                         && !this.MsConnectionUsecase.TargetPrinter.IsDirectAvailable
                        )
                {
                    ShowConfirmWiredConnectPopupCommand.Execute();
                    return;
                }
            }

            // Reached with a successful result when fewer than two interfaces are supported, or
            // when the connection pattern matches no popup, for example three supported interfaces
            // with nothing connected.
            AutoNavigateCommand.Execute();
        }

        /// <summary> 対象プリンター名</summary>
        public string TargetPrinterName => MsConnectionUsecase.TargetPrinter.DeviceID;

        /// <summary> 対象プリンターのシリアル番号</summary>
        public string TargetSerialNum => MsConnectionUsecase.TargetPrinter.SerialNumberForView;

        /// <summary> ポップアップのWIRELESSボタン押下時の処理を呼び出すコマンド</summary>
        public CommandExecutor ConnectByWirelessCommand { get; set; }

        /// <summary> ポップアップのUSBボタン押下時の処理を呼び出すコマンド</summary>
        public CommandExecutor ConnectByUSBCommand { get; set; }

        /// <summary> ポップアップのWIREDボタン押下時の処理を呼び出すコマンド</summary>
        public CommandExecutor ConnectByWiredCommand { get; set; }

        /// <summary> いずれでもないボタン押下時の処理を呼び出すコマンド</summary>
        public CommandExecutor OtherConnectIFCommand { get; set; }

        /// <summary> 詳細確認はこちらボタン（ワイヤレス）押下時元画面を表示したまま、Webマニュアルを起動する</summary>
        public CommandExecutor OpenWebManualWirelessInPopupCommand { get; set; }

        /// <summary> 詳細確認はこちらボタン（有線）押下</summary>
        public CommandExecutor OpenWebManualWiredInPopupCommand { get; set; }

        /// <summary> 詳細確認はこちらボタン（USB）押下</summary>
        public CommandExecutor OpenWebManualUsbInPopupCommand { get; set; }

        /// <summary>ワイヤレスでの接続情報のみがあった時に表示するポップアップ呼び出し用コマンド</summary>
        internal CommandExecutor ShowConfirmWirelessConnectPopupCommand { get; set; }

        /// <summary>USBでの接続情報のみがあった時に表示するポップアップ呼び出し用コマンド</summary>
        internal CommandExecutor ShowConfirmUSBConnectPopupCommand { get; set; }

        /// <summary>有線での接続情報のみがあった時に表示するポップアップ呼び出し用コマンド</summary>
        internal CommandExecutor ShowConfirmWiredConnectPopupCommand { get; set; }
    }
}
