/*
 * Lets the user pick a connection method for one specific target printer, seeding the choice from
 * the first entry of that printer's supported interface list. The Next command handles USB
 * directly. For network choices it checks that a network adapter is connected. On the Wi-Fi path,
 * a CLS printer whose CLS is not known to have failed is sent to a confirmation popup filled with
 * its name, serial number and SSID. The Connect command moves on, the back command closes the
 * popup, and PreNextProcessForSelectNWIF builds the data for the next screen.
 */
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// IF選択画面(特定)
    /// </summary>
    /// <remarks>
    /// 検出ﾌﾟﾘﾝﾀのﾃﾞﾊﾞｲｽIDによって特定のﾌﾟﾘﾝﾀのみをやりくりするので、一般名詞を使っていない
    /// </remarks>
    public class SelectIFForUniqueProductsViewModel : SelectIFViewModelBase
    {
        //
        // 機能概説： ViewModelクラスの初期化を行います。
        // 補足： -
        // 
        // 機能ID : -
        // 
        // 
        // </summary>
        // <param name="objectArgs">遷移元から渡されるパラメータ</param>
        public SelectIFForUniqueProductsViewModel(object[] objectArgs) : base(objectArgs)
        {
            // With no target printer, the null-conditional access yields null; the Count > 0 test
            // below is then false, so no default interface is chosen.
            this.SupportIFList = this.MsUseCase.TargetPrinter?.SupportIFPriorityList;
            
            // 既に設定済み(再生)の場合は上書きしない
            if (this.SelectedIF == ConnectIF.Empty)
            {
                // The first list entry is treated as the preferred interface; for example, a list
                // of Wired then Usb selects WiredLan.
                if (this.SupportIFList?.Count > 0)
                {
                    // ここにNotSetが来ることはない(検出したﾌﾟﾘﾝﾀがない場合にここには来ないので)
                    switch (this.SupportIFList.First())
                    {
                        case SupportIF.Wireless:
                            this.SelectedIF = ConnectIF.Wifi;
                            break;

                        case SupportIF.Wired:
                            this.SelectedIF = ConnectIF.WiredLan;
                            break;

                        case SupportIF.Usb:
                            this.SelectedIF = ConnectIF.Usb;
                            break;

                        // Any other value leaves SelectedIF as Empty.
                        default:
                            break;
                    }
                }
            }

            // 無線へ進む場合はここへ来る
            this.NextButtonCommand = this.RegisterCommand(
            () =>
            {
                // USB goes straight on without checking network adapters.
                if (this.SelectedIF == ConnectIF.Usb)
                {
                    this.MsUseCase.SelectedIF = ConnectAllIF.Usb;
                    this.InnerGotoNextCommand.Execute();
                }
                else // 無線か有線
                {
                    this.PrepareForNavigate();

                    this.MsUseCase.CheckNicState();
                    // At least one of the two adapters must be connected for either network choice
                    // to continue.
                    if (this.MsUseCase.LatestWifiNicState == WifiNicState.Connected ||
                        this.MsUseCase.LatestWiredNicState == WiredNicState.Connected)
                    {
                        if (this.SelectedIF == ConnectIF.Wifi)
                        {
                            // The CLS check that follows needs all three conditions. IsClsSuccess
                            // passes when it is true or null, so only a recorded failure avoids
                            // the popup. The second clause reads TargetPrinter without ?. because
                            // && reaches it only after the first clause confirmed the printer is
                            // non-null.
                            this.MsUseCase.SelectedIF = ConnectAllIF.WifiInfra;

                            // ここで対象となるﾌﾟﾘﾝﾀ(再生対象になるﾌﾟﾘﾝﾀのみ)がCLSﾌﾟﾘﾝﾀであって、CLSの失敗が確定していないかどうか
                            if ((this.MsUseCase.TargetPrinter?.IsDetectedAsClsPrinter == true) &&
                                this.MsUseCase.TargetPrinter.IsClsSuccess != false &&
                                this.MsUseCase.IsInductionToCLSAfterSelectIF() == AppCLSInductionResult.Executable)
                            {
                                // 特定はﾌﾟﾘﾝﾀ名があるので、ﾌﾟﾘﾝﾀ設定のための関数を誘導に使ったものを呼び出すのが良い
                                // CLSも再生も一緒のﾃﾞﾊﾞｲｽIDで呼出してOK

                                this.StopPreparingNavigate();
                                // Preparation is stopped first, and on this path the confirmation
                                // popup is shown instead of running SelectWifiIfInnerCommand.
                                this.ShowCofirmPopupCommand.Execute();
                            }
                            else 
                            {
                                this.SelectWifiIfInnerCommand.Execute();
                            }

                        }
                        else if (this.SelectedIF == ConnectIF.WiredLan)
                        {
                            this.MsUseCase.SelectedIF = ConnectAllIF.Wired;

                            this.SelectWiredIfInnerCommand.Execute();
                        }
                    }
                    else
                    {
                        // Neither adapter is connected, so preparation is ended and the adapter
                        // popup is shown instead of navigating.
                        this.StopPreparingNavigate();
                        this.ShowPopupCommand.Execute();
                    }
                }
            },
            nameof(this.NextButtonCommand));

            // 画面に出てくる「次へ」ボタン
            // この画面ではCommonと違って普通にボタンに分ける
            this.ConnectCommand = this.RegisterCommand(() =>
            {
                // Calls GoToNext directly, unlike the Next command, which goes through the inner
                // navigation commands.
                this.GoToNext();
            }, nameof(this.ConnectCommand));

            // 別接続ﾎﾞﾀﾝ(戻るボタン): ﾎﾟｯﾌﾟを閉じる
            this.OtherConnectIFCommand = this.RegisterCommand(() =>
            {
                // Registered with the Back command type but only hides the popup, leaving this
                // selection screen in place.
                this.HidePopupDialog();
            }, nameof(this.OtherConnectIFCommand), ViewCommandType.Back);
            
            // m23-31099-A-0100: CLS台数管理可能機種が、CLSがまだ行われずに、あらわれた場合、使われている無線IFを確認するｽﾃｯﾌﾟ

            // ここで対象となるﾌﾟﾘﾝﾀ(再生対象になるﾌﾟﾘﾝﾀのみ)がCLSﾌﾟﾘﾝﾀであって、CLSが失敗しているかどうか
            // (上記のViewModelから関数が流れてくる前提)
            this.ShowCofirmPopupCommand = this.RegisterInnerCommand(() =>
            {
                //             ①ﾌﾟﾘﾝﾀ名
                //             ②シリアル番号
                //              ※機種名は取得不要とのことです(ﾌﾟﾘﾝﾀの機種名をそのまま使用します)
                var targetPrinter                      = this.MsUseCase.TargetPrinter;
                // The displayed printer name comes from DeviceID; both values are null when there
                // is no target printer.
                this.TargetClsPrinterName = targetPrinter?.DeviceID;
                this.TargetClsSerialNum   = targetPrinter?.SerialNumberForView;
                //             ④接続SSID名
                if (this.MsUseCase.CountConnectedWifiNic == 1)
                {
                    // The SSID is shown only when exactly one Wi-Fi adapter is connected, and
                    // falls back to NoItemString when no pre-CLS access point is recorded; with
                    // two connected adapters, for instance, NoItemString is shown.
                    this.TargetSsidName = this.MsUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString;
                }
                else
                {
                    // 同時接続されていたらSSIDは表示できない
                    this.TargetSsidName = ViewModelConstants.NoItemString;
                }

                // All three display values are assigned before the popup is shown.
                this.ShowPopupDialog(PopupType.ClSConfirmConnectContinueSetup);
            }, nameof(this.ShowCofirmPopupCommand));

            this.OpenWebManualInPopupCommand = this.RegisterCommand(() => // [SSC14] 相談窓口表示ﾎﾞﾀﾝ
            {
                this.MsUseCase.OpenWebViaBrowser("ClSConfirmConnectContinueSetup");
            }, nameof(this.OpenWebManualInPopupCommand), ViewCommandType.Web);
        }

        /// <summary>
        /// 無線LAN/有線LAN選択画面へ遷移する直前に行う処理
        /// </summary>
        /// <returns></returns>
        public override object PreNextProcessForSelectNWIF()
        {
            // TargetPrinter is dereferenced directly below, so this method requires a target
            // printer to be set.
            var targetPrinter = this.MsUseCase.TargetPrinter;

            // Six positional values: the printer's Wi-Fi infrastructure, Wi-Fi Direct and wired
            // flags, then the CLS induction result, the location service denial and the admin
            // account check.
            return new object[]
            {
                targetPrinter.IsWifiInfraConnected,
                targetPrinter.IsDirectAvailable,
                targetPrinter.IsWiredLanConnected,

                // ここで対象となるﾌﾟﾘﾝﾀ(再生対象になるﾌﾟﾘﾝﾀのみ)がCLSﾌﾟﾘﾝﾀであって、CLSが失敗しているかどうか
                this.MsUseCase.IsInductionToCLSAfterSelectIF(),
                this.MsUseCase.IsDeniedLocationService(),
                this.MsUseCase.IsAdminAccount()
            };
        }

        /// <summary>
        /// このﾌﾟﾘﾝﾀがサポートするIF
        /// </summary>
        /// <remarks>
        /// (特定専用)
        /// 有効なIFが一つもない場合は、そもそもこの画面に遷移しないため、
        /// このプロパティには空データ・NULLは格納されない。
        /// </remarks>
        public List<SupportIF> SupportIFList
        {
            get => this.supportIFListProperty;

            set
            {
                // SetProperty stores the new list in the backing field; only replacing the whole
                // list goes through this setter, not editing the existing list in place.
                this.SetProperty(ref this.supportIFListProperty, value);
            }
        }
        private List<SupportIF> supportIFListProperty;

        /// <summary>
        /// CLS失敗時に表示する、今回対象となったCLS対象ﾌﾟﾘﾝﾀ名
        /// </summary>
        public string TargetClsPrinterName { get; private set; }

        /// <summary>
        /// CLS失敗時に表示する、今回対象となったCLS対象ﾌﾟﾘﾝﾀのｼﾘｱﾙ
        /// </summary>
        public string TargetClsSerialNum { get; private set; }

        /// <summary>
        /// CLS失敗時に表示する、ﾌﾟﾘﾝﾀがCLS時に接続していたAPに対して使用した接続情報としてﾛｸﾞ格納していたSSID名
        /// </summary>
        public string TargetSsidName { get; private set; }

        public CommandExecutor OpenWebManualInPopupCommand
        {
            get;
            set;
        }

        /// <summary>
        /// 次へﾎﾞﾀﾝ
        /// </summary>
        /// <remarks>
        /// この画面では「次へ」は「無線接続を開始する」の意味になる
        /// </remarks>
        public CommandExecutor ConnectCommand // [SU101]
        {
            get;
            set;
        }

        /// <summary>
        /// ﾎﾟｯﾌﾟ非表示・他接続で戻るﾎﾞﾀﾝ
        /// </summary>
        public CommandExecutor OtherConnectIFCommand // [SU102]
        {
            get;
            set;
        }

        internal CommandExecutor ShowCofirmPopupCommand
        {
            get;
            set;
        }
    }
}
