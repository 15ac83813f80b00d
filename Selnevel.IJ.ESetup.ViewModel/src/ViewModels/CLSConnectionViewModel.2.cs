/*
 * SSID selection page for the CLS connection step. Startup asks the connection use case to connect
 * and have the printer search for access points, and on failure it disconnects the CLS and
 * reconnects the AP. OnNavigatedAsync then either auto-navigates or lists the printer's detected
 * APs and shows one of three popups. SelectedAccessPoint and ApPassword drive whether the password
 * box and Next are enabled. Next runs PopupNextProcess, which checks the choice and then stores it
 * as ApSelectedForCls and moves on, shows an error, or goes to the CLS failure page.
 */
namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;

    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.Common.ViewModel.ViewElements;
    using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.ESetup.ViewModel.Properties;

    /// <summary>
    /// Step2 - CLSとの接続
    /// </summary>
    public class CLSConnectionViewModel : ESetupViewModelBase
    {
        /// <summary>
        /// 初期化済みUSEカースの参照
        /// </summary>
        private readonly IESetupConnectionUseCase esUseCase;

        /// <summary>
        /// パスワード文字列
        /// </summary>
        private string apPassword = string.Empty;

        /// <summary>
        /// 初期起動成功したかどうか
        /// </summary>
        private bool isSuccessStartup;

        /// <summary>
        /// エラー状態
        /// </summary>
        private SelectSsidErrorState errorState;

        /// <summary>
        /// 選択中のSSIDステータス(UI制御専用)
        /// </summary>
        private IESetupAccessPoint selectedAccessPoint;

        /// <summary>
        /// SSIDパスワードチック中かどうか
        /// </summary>
        private bool isCheckingPassword;

        /// <summary>
        /// 次へボタンが押せるかどうか
        /// </summary>
        private bool isNextButtonEnable;

        /// <summary>
        /// パスワード入力欄が編集できるかどうか
        /// </summary>
        private bool isPasswordBoxEnable;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLSConnectionViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">引数</param>
        public CLSConnectionViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            this.esUseCase = base.ExtractAppUseCase<IESetupConnectionUseCase>();

            StartupProcess = () =>
                                 {
                                     var result = this.esUseCase.ConnectAndApSearchByPrinter();
                                     // Only a Completed result marks startup as successful. Any
                                     // other result triggers the disconnect and reconnect and is
                                     // returned unchanged, and because isSuccessStartup stays
                                     // false, OnNavigatedAsync then auto-navigates.
                                     if (result == ViewProcessResult.Completed)
                                     {
                                         this.isSuccessStartup = true;
                                     }
                                     else
                                     {
                                         this.esUseCase.DisconnectClsAndReconnectAp();
                                     }

                                     return result;
                                 };

            // The three popup commands differ only in popup type, and OnNavigatedAsync decides
            // which one runs.
            ShowApSearchFailePopupCommand = RegisterCommand(
                                () =>
                                    {
                                        ShowPopupDialog(PopupType.SelectSsidApSearch);
                                    },
                                nameof(ShowApSearchFailePopupCommand),
                                ViewCommandType.SkipBackToCashedPage);

            Show5GHzWarningPopupCommand = RegisterCommand(
                                () =>
                                    {
                                        ShowPopupDialog(PopupType.SelectSsid5GHz);
                                    },
                                nameof(Show5GHzWarningPopupCommand),
                                ViewCommandType.SkipBackToCashedPage);

            ShowNotConnectedSsidPopupCommand = RegisterCommand(
                                () =>
                                    {
                                        ShowPopupDialog(PopupType.SelectSsidNotConnected);
                                    },
                                nameof(ShowNotConnectedSsidPopupCommand),
                                ViewCommandType.SkipBackToCashedPage);

            // Choosing another SSID and the inner CLS-fail command both just call GoToNext, so
            // their destination is decided outside these lambdas.
            OtherSelectionButtonCommand = RegisterCommand(
                                    () =>
                                        {
                                            GoToNext();
                                        },
                                    nameof(OtherSelectionButtonCommand));

            // Next is registered as Custom1 and runs the whole validation in PopupNextProcess.
            NextButtonCommand = RegisterCommand(
                                    () =>
                                        {
                                            PopupNextProcess();
                                        },
                                    nameof(NextButtonCommand),
                                    ViewCommandType.Custom1);

            InnerGotoClsFailCommand = RegisterInnerCommand(
                                    () =>
                                        {
                                            GoToNext();
                                        },
                                    nameof(InnerGotoClsFailCommand));
        }

        /// <summary>
        /// 接続できるAP一覧取得不可ポップアップ表示コマンド
        /// </summary>
        public CommandExecutor ShowApSearchFailePopupCommand { get; set; }

        /// <summary>
        /// 5GHzを使用していないポップアップ表示コマンド
        /// </summary>
        public CommandExecutor Show5GHzWarningPopupCommand { get; set; }

        /// <summary>
        /// 接続しているSSIDがないポップアップ表示コマンド
        /// </summary>
        public CommandExecutor ShowNotConnectedSsidPopupCommand { get; set; }

        /// <summary>
        /// ほかのSSIDを選ぶコマンド
        /// </summary>
        public CommandExecutor OtherSelectionButtonCommand { get; set; }

        /// <summary>
        /// 次へコマンド
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary>
        /// CLS接続失敗ページへ遷移するコマンド
        /// </summary>
        public CommandExecutor InnerGotoClsFailCommand { get; set; }

        /// <summary>
        /// 接続可能なSSID一覧
        /// </summary>
        public ObservableCollection<IESetupAccessPoint> DetectedAccessPoints { get; set; }

        /// <summary>
        /// ユーザが選択したSSID
        /// </summary>
        public IESetupAccessPoint SelectedAccessPoint
        {
            get => this.selectedAccessPoint;

            set
            {
                // The new value is stored before it is read back. A null selection disables both
                // the password box and Next.
                base.SetViewStateProperty(ref this.selectedAccessPoint, value);
                if (this.selectedAccessPoint == null)
                {
                    this.IsPasswordBoxEnable = false;
                    this.IsNextButtonEnable = false;
                    return;
                }

                // Open networks need no password, so Next is enabled at once and the box is
                // disabled. Any other authentication enables the box and keeps Next off until a
                // password is typed. Example: Authentication None gives a disabled box and an
                // enabled Next.
                this.IsPasswordBoxEnable = this.selectedAccessPoint.Authentication != ApPassAuth.None;
                this.IsNextButtonEnable = this.selectedAccessPoint.Authentication == ApPassAuth.None;
            }
        }

        /// <summary>
        /// エラー状態
        /// </summary>
        public SelectSsidErrorState ErrorState
        {
            get => this.errorState;

            set => base.SetViewStateProperty(ref this.errorState, value);
        }

        /// <summary>
        /// ユーザにより入力されたパスワード
        /// </summary>
        public string ApPassword
        {
            get => this.apPassword;

            set
            {
                this.SetProperty(ref this.apPassword, value, nameof(this.ApPassword));
                // Any non-empty text enables Next, and clearing the text or setting it to null
                // disables Next.
                this.IsNextButtonEnable = !string.IsNullOrEmpty(this.apPassword);
            }
        }

        /// <summary>
        /// パスワードチェック中かどうか
        /// </summary>
        public bool IsCheckingPassword
        {
            get => this.isCheckingPassword;

            set => base.SetViewStateProperty(ref this.isCheckingPassword, value);
        }

        /// <summary>
        /// 次へボタンが押せるかどうか
        /// </summary>
        public bool IsNextButtonEnable
        {
            get => this.isNextButtonEnable;

            set => base.SetViewStateProperty(ref this.isNextButtonEnable, value);
        }

        /// <summary>
        /// パスワードが編集できるかどうか
        /// </summary>
        public bool IsPasswordBoxEnable
        {
            get => this.isPasswordBoxEnable;

            set => base.SetViewStateProperty(ref this.isPasswordBoxEnable, value);
        }

        /// <summary>
        /// 画面遷移後の処理
        /// </summary>
        /// <returns>
        /// プロセス実行結果
        /// </returns>
        public override async System.Threading.Tasks.Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // A failed startup skips the AP list entirely and auto-navigates.
            if (!this.isSuccessStartup)
            {
                AutoNavigateCommand.Execute();
                return;
            }

            // Auto-navigation needs both conditions: the printer has detected the target AP and
            // exactly one Wi-Fi NIC is connected. For example, two connected NICs force the list
            // and a popup even when the target AP was found.
            if (!esUseCase.HasDetectedTargetApByPrinter || esUseCase.CountConnectedWifiNic != 1)
            {
                // Strongest signal first, so the list starts with the highest SignalLevel.
                var aps = esUseCase.ApsDetectedByPrinter.OrderByDescending(ap => ap.SignalLevel);

                this.DetectedAccessPoints = new ObservableCollection<IESetupAccessPoint>(aps);

                // Popup priority is no connected NIC first, then a frequency mismatch, and
                // otherwise an AP search failure. With two NICs and no mismatch, the
                // search-failure popup is shown.
                if (esUseCase.CountConnectedWifiNic == 0)
                {
                    // SSIDに接続していない
                    this.ShowNotConnectedSsidPopupCommand.Execute();
                }
                else if (esUseCase.IsMismatchFrequency)
                {
                    // IFとCLSが接続できるSSIDが存在しない
                    this.Show5GHzWarningPopupCommand.Execute();
                }
                else
                {
                    // 通信エラーなどでAP検索で取得できなかった
                    this.ShowApSearchFailePopupCommand.Execute();
                }

                // Returns without auto-navigating, which leaves the user on the popup and the AP
                // list.
                return;
            }

            // 対象APが検出済みのため自動進行
            this.AutoNavigateCommand.Execute();
        }

        /// <summary>
        /// 次へボタンを押した時の処理
        /// </summary>
        private void PopupNextProcess()
        {
            // Clears any previous error before a new attempt, so an old message does not stay
            // visible after a later check passes.
            this.ErrorState = SelectSsidErrorState.Empty;

            // Precondition: an AP is selected, since the SelectedAccessPoint setter keeps Next
            // disabled while the selection is null.
            if (this.SelectedAccessPoint.Authentication == ApPassAuth.None)
            {
                // CLSに選択したAPをセットする
                if (esUseCase.ClsConnectionCheck())
                {
                    // For an open network the only check is that the CLS connection still holds,
                    // and the AP is stored without a password.
                    this.esUseCase.ApSelectedForCls = this.SelectedAccessPoint;
                    this.InnerGotoNextCommand.Execute();
                }
                else
                {
                    this.InnerGotoClsFailCommand.Execute();
                }
            }
            else
            {
                // IsCheckingPassword stays true for the whole password path, and the finally block
                // clears it on every return or exception.
                this.IsCheckingPassword = true;

                try
                {
                    // パスワードの書式チェック
                    if (!esUseCase.CheckPasswordFormat(this.SelectedAccessPoint, this.ApPassword))
                    {
                        // Adds WaitTimeForApPassCheck before the format error appears, the same
                        // wait the WPA3 path uses. It blocks the calling thread.
                        Thread.Sleep(ViewModelSettings.WaitTimeForApPassCheck);
                        this.ErrorState = SelectSsidErrorState.PasswordFormatError;
                        return;
                    }

                    // WPA3 and mixed WPA2/WPA3 networks skip the live password check: after the
                    // fixed wait, the AP and password are stored and the page moves on.
                    if (this.SelectedAccessPoint.Authentication == ApPassAuth.Wpa2Wpa3
                        || this.SelectedAccessPoint.Authentication == ApPassAuth.Wpa3)
                    {
                        Thread.Sleep(ViewModelSettings.WaitTimeForApPassCheck);

                        this.esUseCase.ApSelectedForCls = this.SelectedAccessPoint;
                        this.esUseCase.ApSelectedForCls.EnteredPassword = this.ApPassword;
                        this.InnerGotoNextCommand.Execute();

                        return;
                    }

                    // 再接続が必要ではない場合
                    if (esUseCase.SearchSelectedSsid(this.SelectedAccessPoint) != ViewProcessResult.Completed)
                    {
                        // When the selected SSID search does not return Completed, the password is
                        // accepted without a connection check and stored with the AP.
                        this.esUseCase.ApSelectedForCls = this.SelectedAccessPoint;
                        this.esUseCase.ApSelectedForCls.EnteredPassword = this.ApPassword;
                        this.InnerGotoNextCommand.Execute();

                        return;
                    }

                    // パスワードチェック
                    var pwdCheckResult = esUseCase.ConnectApForPasswordCheck(this.SelectedAccessPoint, this.ApPassword);
                    // Completed means the password check connection succeeded, so the AP and
                    // password are stored for the CLS.
                    if (pwdCheckResult == ViewProcessResult.Completed)
                    {
                        this.esUseCase.ApSelectedForCls = this.SelectedAccessPoint;
                        this.esUseCase.ApSelectedForCls.EnteredPassword = this.ApPassword;

                        this.InnerGotoNextCommand.Execute();
                        return;
                    }

                    // 再接続に成功した場合
                    if (esUseCase.ClsConnectionCheck())
                    {
                        // After a failed password check, a live CLS connection means the password
                        // was wrong, so the user stays on this page with PasswordError. A lost
                        // connection goes to the CLS failure page.
                        this.ErrorState = SelectSsidErrorState.PasswordError;
                    }
                    else
                    {
                        this.InnerGotoClsFailCommand.Execute();
                    }
                }
                finally
                {
                    this.IsCheckingPassword = false;
                }
            }
        }
    }
}
