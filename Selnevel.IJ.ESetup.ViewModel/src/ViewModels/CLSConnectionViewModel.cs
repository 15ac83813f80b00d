/*
 * Backs the screen where the user picks the wireless network the directly linked CLS printer
 * should join, and enters its password. StartupProcess connects to the printer and has it scan for
 * access points. OnNavigatedAsync skips the screen when startup failed or the target network was
 * already found; otherwise it lists the printer's networks by signal strength and opens one of
 * three popups. Choosing a network and typing a password toggle the password box and Next button.
 * Next runs PopupNextProcess, which validates the password, checks the connection, stores the
 * chosen network in the use case and navigates.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// SSIDの選択画面
    /// </summary>
    public class CLSConnectionViewModel : ESetupViewModelBase
    {
        private readonly IESetupConnectionUseCase esUseCase;
        /// <summary>
        /// True only after ConnectAndApSearchByPrinter succeeded. OnNavigatedAsync auto-navigates
        /// away while it is false.
        /// </summary>
        private bool isSuccessStartup;
        private SelectSsidErrorState errorState;
        private IESetupAccessPoint selectedAccessPoint;
        private string apPassword = string.Empty;
        private bool isCheckingPassword;
        private bool isNextButtonEnable;
        private bool isPasswordBoxEnable;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLSConnectionViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">ObjectArg</param>
        public CLSConnectionViewModel(object[] objectArgs)
                : base(objectArgs, SkipBackState.Enabled)
        {
            this.esUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            this.StartupProcess = new Func<object>(() =>
            {
                // CLSプリンタと繋がるはず (失敗時は戻す)
                var result = this.esUseCase.ConnectAndApSearchByPrinter();

                if (result == ViewProcessResult.Success)
                {
                    this.isSuccessStartup = true;
                }
                else
                {
                    // On failure the direct printer link is dropped and the earlier network
                    // restored before the result is returned.
                    this.esUseCase.DisconnectClsAndReconnectAp();
                }

                return result;
            });

            // #113515
            this.ShowApSearchFailePopupCommand = this.RegisterCommand(
                   () => this.ShowPopupDialog(PopupType.SelectSsidApSearch),
                   nameof(ShowApSearchFailePopupCommand),
                   ViewCommandType.ShowPopup);
            this.Show5GHzWarningPopupCommand = this.RegisterCommand(
                () => this.ShowPopupDialog(PopupType.SelectSsid5GHz),
                nameof(Show5GHzWarningPopupCommand),
                ViewCommandType.ShowPopup);
            this.ShowNotConnectedSsidPopupCommand = this.RegisterCommand(
                  () => this.ShowPopupDialog(PopupType.SelectSsidNotConnected),
                  nameof(ShowNotConnectedSsidPopupCommand),
                  ViewCommandType.ShowPopup);

            this.OtherSelectionButtonCommand = this.RegisterCommand(
                () => this.GoToNext(),
                nameof(OtherSelectionButtonCommand),
                ViewCommandType.Normal);

            this.NextButtonCommand = this.RegisterCommand(
                () => this.PopupNextProcess(),
                nameof(NextButtonCommand),
                ViewCommandType.Validate);

            this.InnerGotoClsFailCommand = this.RegisterInnerCommand(
                () => this.GoToNext(),
                nameof(InnerGotoClsFailCommand),
                ViewCommandType.Normal);
        }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor ShowApSearchFailePopupCommand { get; set; }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor Show5GHzWarningPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor ShowNotConnectedSsidPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor OtherSelectionButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor InnerGotoClsFailCommand { get; set; }

        /// <summary>
        /// Gets or sets SSID一覧
        /// </summary>
        public ObservableCollection<IESetupAccessPoint> DetectedAccessPoints { get; set; }

        /// <summary>
        /// Gets or sets 選択したSSID
        /// </summary>
        public IESetupAccessPoint SelectedAccessPoint
        {
            get
            {
                return this.selectedAccessPoint;
            }

            set
            {
                // A null selection disables both the password box and Next. An open network
                // disables the password box and enables Next at once. Any secured one enables the
                // box and disables Next until a password is typed.
                this.SetViewStateProperty(ref this.selectedAccessPoint, value);
                if (this.selectedAccessPoint == null)
                {
                    IsPasswordBoxEnable = false;
                    IsNextButtonEnable = false;
                    return;
                }

                // パスワード未入力
                IsPasswordBoxEnable = !(this.selectedAccessPoint.Authentication == ApPassAuth.None);
                // Next ボタン活性状態
                IsNextButtonEnable = this.selectedAccessPoint.Authentication == ApPassAuth.None;
            }
        }

        /// <summary>
        /// Gets or sets 表示用に分けた画面のエラーフラグ
        /// </summary>
        public SelectSsidErrorState ErrorState
        {
            get
            {
                return this.errorState;
            }

            set
            {
                this.SetViewStateProperty(ref this.errorState, value);
            }
        }

        /// <summary>
        /// Gets or sets EnterPassword
        /// </summary>
        public string ApPassword
        {
            get
            {
                return this.apPassword;
            }

            set
            {
                // Next follows the password alone: typing one character enables it, and clearing
                // the box disables it again. Choosing another network afterwards resets Next from
                // that network's authentication.
                this.SetProperty(ref this.apPassword, value);

                // ===> パスワード入力時にNextボタンアクティブ状態変更 <===
                IsNextButtonEnable = !string.IsNullOrEmpty(this.apPassword);
            }
        }

        /// <summary>
        /// Gets or sets パスワード照会中かどうか
        /// </summary>
        public bool IsCheckingPassword
        {
            get
            {
                return this.isCheckingPassword;
            }

            set
            {
                this.SetViewStateProperty(ref this.isCheckingPassword, value);
            }
        }

        /// <summary>
        /// Gets or sets Nextボタンの状態
        /// </summary>
        public bool IsNextButtonEnable
        {
            get
            {
                return this.isNextButtonEnable;
            }

            set
            {
                this.SetViewStateProperty(ref this.isNextButtonEnable, value);
            }
        }

        /// <summary>
        /// Gets or sets パスワードの入力状態
        /// </summary>
        public bool IsPasswordBoxEnable
        {
            get
            {
                return this.isPasswordBoxEnable;
            }

            set
            {
                this.SetViewStateProperty(ref this.isPasswordBoxEnable, value);
            }
        }

        /// <inheritdoc />
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            // When startup failed, the screen is not kept; it auto-navigates at once.
            if (!this.isSuccessStartup)
            {
                this.AutoNavigateCommand.Execute();
                return;
            }

            // プリンターが対象APを検出済みならこのページは出さない
            if (this.esUseCase.HasDetectedTargetApByPrinter && this.esUseCase.CountConnectedWifiNic == 1)
            {
                // 見つかっているので次へ
                this.AutoNavigateCommand.Execute();
                return;
            }

            // #109421
            // プリンターが検出したAPを電波強度順に並べる
            var apsDetectedByPrinter
                = this.esUseCase.ApsDetectedByPrinter.OrderByDescending(ap => ap.SignalLevel);

            // Reached only when startup succeeded and either the printer has not found the target
            // network or the count of connected Wi-Fi adapters is not exactly one. The list is
            // rebuilt on each visit, strongest signal first. For example, levels 40, 75 and 60
            // show as 75, 60, 40.
            DetectedAccessPoints = new ObservableCollection<IESetupAccessPoint>(apsDetectedByPrinter);

            // #102555
            if (this.esUseCase.CountConnectedWifiNic == 0)
            {
                // Exactly one popup always opens on this path, in priority order: no connected
                // Wi-Fi adapter, then a frequency mismatch, then the general network-search popup.
                this.ShowNotConnectedSsidPopupCommand.Execute();
            }
            else if (this.esUseCase.IsMismatchFrequency)
            {
                this.Show5GHzWarningPopupCommand.Execute();
            }
            else
            {
                this.ShowApSearchFailePopupCommand.Execute();
            }
        }

        // #92055
        private void PopupNextProcess()
        {
            // Clears any previous error before each attempt, so an old message does not linger.
            // The method expects a network to be selected, as it reads SelectedAccessPoint's
            // Authentication directly.
            this.ErrorState = SelectSsidErrorState.Empty;
            // An open network skips the password checks and the minimum wait. It only runs
            // ClsConnectionCheck, then either stores the network and moves on or goes to the
            // failure screen.
            if (this.SelectedAccessPoint.Authentication == ApPassAuth.None)
            {
                if (this.esUseCase.ClsConnectionCheck())
                {
                    // 認証なしのAPを選択した場合
                    this.esUseCase.ApSelectedForCls = this.SelectedAccessPoint;
                    this.InnerGotoNextCommand.Execute();
                }
                else
                {
                    // CLSと接続できなかった場合エラー画面
                    this.InnerGotoClsFailCommand.Execute();
                }

                return;
            }

            // The start time feeds the minimum-duration padding in the finally block.
            var now = DateTime.Now;

            // パスワード照会中の表示
            this.IsCheckingPassword = true;

            try
            {
                // There are three gates in order: the password format, then
                // CheckSendSettingRequiredFormat, then ConnectApToCLSPrinter. The first two set an
                // error state and keep the user here. Only the third chooses between the next
                // screen and the failure screen.
                if (!this.esUseCase.CheckPasswordFormat(this.SelectedAccessPoint, this.ApPassword))
                {
                    this.ErrorState = SelectSsidErrorState.PasswordFormatError;
                }
                else
                {
                    // パスワードで接続できるか確認する
                    if (!this.CheckSendSettingRequiredFormat())
                    {
                        this.ErrorState = SelectSsidErrorState.PasswordError;
                    }
                    else
                    {
                        if (this.esUseCase.ConnectApToCLSPrinter())
                        {
                            this.esUseCase.ApSelectedForCls = this.SelectedAccessPoint;
                            // The entered password is stored on the access point held as
                            // ApSelectedForCls, after that property is assigned. Both the network
                            // and its password are then available to later steps.
                            this.esUseCase.ApSelectedForCls.EnteredPassword = this.ApPassword; // 上位アプリに渡す
                            this.InnerGotoNextCommand.Execute();
                        }
                        else
                        {
                            // CLSと接続できなかった場合 => エラー画面
                            this.InnerGotoClsFailCommand.Execute();
                        }
                    }
                }
            }
            finally
            {
                // Runs even when a check throws, so IsCheckingPassword is always cleared. The
                // checking display lasts at least WaitTimeForApPassCheck ms. With a setting of
                // 3000 and 1200.4 ms elapsed, Convert.ToInt32 rounds to 1200 and the thread sleeps
                // 1800 ms more.
                var diff = (DateTime.Now - now).TotalMilliseconds;
                if (diff < ViewModelSettings.WaitTimeForApPassCheck)
                {
                    Thread.Sleep(ViewModelSettings.WaitTimeForApPassCheck - Convert.ToInt32(diff));
                }

                this.IsCheckingPassword = false;
            }
        }

        // #68063
        private bool CheckSendSettingRequiredFormat()
        {
            // WPA3検知した場合。
            var valid = this.SelectedAccessPoint.Authentication
                        == ApPassAuth.Wpa2Wpa3 || this.SelectedAccessPoint.Authentication == ApPassAuth.Wpa3;

            // Returns true without any check when the chosen network uses WPA2/WPA3 or WPA3 and
            // the network used before the printer link was not WPA3, including when that earlier
            // network is unknown. For example, WPA3 chosen after a WPA2 network passes at once,
            // while WPA3 kept from a WPA3 network goes on to the search below.
            if (valid)
            {
                if (this.esUseCase.ApConnectedBeforeCls?.Authentication == ApPassAuth.Wpa3)
                {
                    // WPA3の維持パターンはチェック
                }
                else
                {
                    // WPA3に新しくつないだ場合チェックなし
                    return true;
                }
            }

            // If the search for the chosen network does not succeed, the password is not tried and
            // the check passes.
            var result = this.esUseCase.SearchSelectedSsid(this.SelectedAccessPoint);

            if (result != ViewProcessResult.Success)
            {
                return true;
            }

            // Only a network that was found and then refused the password makes this method return
            // false. PopupNextProcess shows that as PasswordError.
            result = this.esUseCase.ConnectApForPasswordCheck(
                this.SelectedAccessPoint, this.ApPassword);
            if (result == ViewProcessResult.Success)
            {
                return true;
            }

            return false;
        }
    }
}
