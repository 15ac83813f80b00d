/*
 * Step 2 screen shown after the printer information download. Depending on the result, it stops
 * with an error, asks the user to confirm the single interface the printer is connected through,
 * or moves on automatically. Navigation runs the base handler first, and then
 * OnNavigateShowPopupIfNeeded inspects the download result and the TargetPrinter flags. From the
 * popups, the connect commands store the chosen interface in the connection use case's SelectedIF
 * and advance, while the web manual commands open help pages. PreAutoNavigateProcess separately
 * detects a printer that supports only USB and is connected through USB.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using CommonViewModel = Selnevel.IJ.Common.ViewModel.Base.CommonViewModel;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>接続ガイドStep2「プリンター情報をダウンロードする」を管理するクラス</summary>
    public class PrinterInfoDLViewModel : PrinterInfoDLViewModelBase
    {
        #region コンストラクタ・初期化処理

        public PrinterInfoDLViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            // The three popup commands are internal and are executed from
            // OnNavigateShowPopupIfNeeded. Each one shows the confirmation popup for one
            // interface.
            this.ShowConfirmWirelessConnectPopupCommand = this.RegisterCommand(() =>
            {
                this.ShowPopupDialog(PopupType.WirelessConfirmConnectMethodSetup);
            });

            this.ShowConfirmUSBConnectPopupCommand = this.RegisterCommand(() =>
            {
                this.ShowPopupDialog(PopupType.USBConfirmConnectMethodSetup);
            });

            this.ShowConfirmWiredConnectPopupCommand = this.RegisterCommand(() =>
            {
                this.ShowPopupDialog(PopupType.WiredConfirmConnectMethodSetup);
            });

            // 「wirelessで接続」ボタン
            this.ConnectByWirelessCommand = this.RegisterCommand(() =>
            {
                // SelectedIF is set before GoToNext, so the choice is already stored in the use
                // case when navigation starts. The wireless choice maps to ConnectAllIF.WifiInfra.
                this.MsConnectionUsecase.SelectedIF = Properties.ConnectAllIF.WifiInfra;
                this.GoToNext();
            });

            // 「USBで接続」ボタン
            this.ConnectByUSBCommand = this.RegisterCommand(() =>
            {
                this.MsConnectionUsecase.SelectedIF = Properties.ConnectAllIF.Usb;
                this.GoToNext();
            });

            // 「Wired LANで接続」ボタン
            this.ConnectByWiredCommand = this.RegisterCommand(() =>
            {
                this.MsConnectionUsecase.SelectedIF = Properties.ConnectAllIF.Wired;
                this.GoToNext();
            });

            // 「上記以外での接続」プロパティ
            this.OtherConnectIFCommand = this.RegisterCommand(() => 
            {
                // SelectedIF is left untouched, so it keeps whatever value the use case already
                // held.
                this.GoToNext();
            });

            // 「wirelessでの接続方法が分からない場合」の「接続情報確認」ボタン
            this.OpenWebManualWirelessInPopupCommand = this.RegisterCommand(() => 
            { 
                // nameof yields the enum member's name as a plain string, here
                // "WirelessConfirmConnectMethodSetup", and that string is what OpenWebViaBrowser
                // receives. Renaming the PopupType member changes the string.
                this.MsConnectionUsecase.OpenWebViaBrowser(nameof(PopupType.WirelessConfirmConnectMethodSetup));
            }, ViewCommandType.HomeMainDisable);

            // 「Wired LANでの接続方法が分からない場合」の「接続情報確認」ボタン
            this.OpenWebManualWiredInPopupCommand = this.RegisterCommand(() => 
            { 
                this.MsConnectionUsecase.OpenWebViaBrowser(nameof(PopupType.WiredConfirmConnectMethodSetup));
            }, ViewCommandType.HomeMainDisable);

            // 「USBでの接続方法が分からない場合」の「接続情報確認」ボタン
            this.OpenWebManualUsbInPopupCommand = this.RegisterCommand(() => 
            { 
                this.MsConnectionUsecase.OpenWebViaBrowser(nameof(PopupType.USBConfirmConnectMethodSetup));
            }, ViewCommandType.HomeMainDisable);

            // ページ遷移を実行する前に制御を行う
            // 遷移が行われた後では、ページを再度表示するとき自動遷移し一覧が見れなくなるため
            this.PreAutoNavigateProcess = () =>
            {
                // Example: SupportIFPriorityList [Usb] with IsUsbConnected true returns true.
                // [Usb] while unconnected, [WifiInfra] or [Usb, WifiInfra] return false. Count ==
                // 1 is tested first and && short-circuits, so index 0 is never read from an empty
                // list.
                var isTransition = false;

                // 接続方法が一つの場合、一覧は表示せず次画面に移動する様に制御する
                if(this.MsConnectionUsecase.TargetPrinter.SupportIFPriorityList.Count == 1
                    && this.MsConnectionUsecase.TargetPrinter.SupportIFPriorityList[0] == SupportIF.Usb
                    && this.MsConnectionUsecase.TargetPrinter.IsUsbConnected)
                {
                    isTransition = true;
                }

                return isTransition;
            };
        }
        #endregion

        #region ILifeCycle

        /// <inheritdoc/>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            // With a successful download and two or more supported interfaces, the choice depends
            // on which single interface is connected. WifiInfra alone, with USB and wired off and
            // IsDirectAvailable false, shows the wireless popup; USB alone shows the USB popup;
            // wired alone shows the wired popup. Two connections at once, no connection, or
            // IsDirectAvailable true fall through to automatic navigation, and so does a list with
            // fewer than two entries. A result other than Success shows the error popup before any
            // flag is read.
            this.OnNavigateShowPopupIfNeeded();
        }

        /// <summary>
        /// ポップアップを表示する
        /// </summary>
        public void OnNavigateShowPopupIfNeeded()
        {
            // [A]プリンター情報DL失敗トラップ
            if(!ActivityHistory.LastProcessAsClone.ProcessResult.Equals(ViewProcessResult.Success))
            {
                // プリンター情報DL失敗→エラーポップアップを表示し、Home画面に遷移させる
                this.ShowErrorPopupCommand.Execute();
            }
            else
            {
                // プリンター情報DL成功
                if (this.MsConnectionUsecase.TargetPrinter.SupportIFPriorityList.Count >= 2)
                {
                    // [B]複数のインターフェースをサポートしている場合

                    if (this.MsConnectionUsecase.TargetPrinter.IsWifiInfraConnected
                    && !this.MsConnectionUsecase.TargetPrinter.IsUsbConnected
                    && !this.MsConnectionUsecase.TargetPrinter.IsWiredLanConnected
                    && !this.MsConnectionUsecase.TargetPrinter.IsDirectAvailable)
                    {
                        // 複数サポート IF(wifi,usb) IF Wifiのみ接続
                        this.ShowConfirmWirelessConnectPopupCommand.Execute();
                    }
                    else if (!this.MsConnectionUsecase.TargetPrinter.IsWifiInfraConnected
                    && this.MsConnectionUsecase.TargetPrinter.IsUsbConnected
                    && !this.MsConnectionUsecase.TargetPrinter.IsWiredLanConnected
                    && !this.MsConnectionUsecase.TargetPrinter.IsDirectAvailable)
                    {
                        // 複数サポート IF(wifi,usb) IF Usbのみ接続
                        this.ShowConfirmUSBConnectPopupCommand.Execute();
                    }
                    else if (!this.MsConnectionUsecase.TargetPrinter.IsWifiInfraConnected
                    && !this.MsConnectionUsecase.TargetPrinter.IsUsbConnected
                    && this.MsConnectionUsecase.TargetPrinter.IsWiredLanConnected
                    && !this.MsConnectionUsecase.TargetPrinter.IsDirectAvailable)
                    {
                        // 複数サポート IF(Wired,Wireless) IF Wiredのみ接続
                        this.ShowConfirmWiredConnectPopupCommand.Execute();
                    }
                    else
                    {
                        // [A]プリンター情報DL成功
                        this.AutoNavigateCommand.Execute();
                    }
                }
                else
                {
                    // [A]プリンター情報DL成功
                    this.AutoNavigateCommand.Execute();
                }
            }
        }

        #endregion

        #region View表示用プロパティ/引数

        /// <summary>機種名を取得</summary>
        public string TargetPrinterName => this.MsConnectionUsecase.TargetPrinter.DeviceID;

        /// <summary>プリンターのシリアル番号</summary>
        public string TargetSerialNum => this.MsConnectionUsecase.TargetPrinter.SerialNumberForView;

        #endregion
        #region Viewから実行するコマンド

        /// <summary>wirelessで「接続」のコマンド</summary>
        public CommandExecutor ConnectByWirelessCommand { get; set; }

        /// <summary>USBで「接続」のコマンド</summary>
        public CommandExecutor ConnectByUSBCommand { get; set; }

        /// <summary>Wired LANで「接続」のコマンド</summary>
        public CommandExecutor ConnectByWiredCommand { get; set; }

        /// <summary>上記以外で「接続」のコマンド</summary>
        public CommandExecutor OtherConnectIFCommand { get; set; }

        /// <summary>「wirelessでの接続方法が分からない場合」の「接続情報確認」ボタンのコマンド</summary>
        public CommandExecutor OpenWebManualWirelessInPopupCommand { get; set; }

        /// <summary>「Wired LANでの接続方法が分からない場合」の「接続情報確認」ボタンのコマンド</summary>
        public CommandExecutor OpenWebManualWiredInPopupCommand { get; set; }

        /// <summary>「USBでの接続方法が分からない場合」の「接続情報確認」ボタンのコマンド</summary>
        public CommandExecutor OpenWebManualUsbInPopupCommand { get; set; }
        #endregion
        #region ダイアログ表示コマンド
        /// <summary>「wirelessで接続」ポップアップ表示コマンド</summary>
        internal CommandExecutor ShowConfirmWirelessConnectPopupCommand { get; set; }

        /// <summary>「USBで接続」ポップアップ表示コマンド</summary>
        internal CommandExecutor ShowConfirmUSBConnectPopupCommand { get; set; }

        /// <summary>「Wired LANで接続」ポップアップ表示コマンド</summary>
        internal CommandExecutor ShowConfirmWiredConnectPopupCommand { get; set; }
        #endregion
    }
}
