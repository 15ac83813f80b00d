/*
 * Shared base for pages that search in the background for a CLS printer and then ask the user to
 * confirm it. The protected DetectSpecificClsPrinter polls the use case once a second until a
 * printer is found and CLS induction is executable, or until startup is cancelled.
 * OnNavigatedAsync then shows a confirmation popup when a printer was found, or auto-navigates if
 * the alternative-method command cancelled the search. The popup's commands either adopt the found
 * printer as the target, add it to the ignore list, or move on unchanged, and each then goes to
 * the next page.
 */
namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.ESetup.ViewModel.Properties;

    /// <summary>
    /// 共通 - CLS検索中のViewModel
    /// </summary>
    public abstract class SearchCLSBackgroundViewModelBase : ESetupViewModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">引数</param>
        /// <param name="caller">パスのルートを含め、ソース ファイルのパスを表す文字列</param>
        public SearchCLSBackgroundViewModelBase(
            object[] objectArgs,
            [System.Runtime.CompilerServices.CallerFilePath] string caller = null)
            : base(objectArgs, SkipBackState.Cancel, caller)
        {
            MsUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();

            // The popup type is chosen once, at construction. With no target printer yet the none
            // variant is used, and otherwise the already-set variant; a target assigned later does
            // not change this choice.
            PopupType popupType = MsUseCase.TargetPrinter == null ? PopupType.SearchCLSPopupSettedNone
                                                                  : PopupType.SearchCLSPopupSettedAlready;
            ShowCofirmPopupCommand = RegisterCommand(
                                    () =>
                                        {
                                            // Before the popup, an existing target is updated from
                                            // the detected printer's ClsPrinter. With no target
                                            // this does nothing, and with no detected printer
                                            // Update receives null.
                                            MsUseCase.TargetPrinter?.Update(this.DetectedClsPrinter?.ClsPrinter);
                                            ShowPopupDialog(popupType);
                                        },
                                    nameof(ShowCofirmPopupCommand),
                                    ViewCommandType.SkipBackToCashedPage);

            OpenWebManualInPopupCommand = RegisterCommand(
                                        () =>
                                            {
                                                MsUseCase.OpenWebViaBrowser("ClSConfirmConnectContinueSetup");
                                            },
                                        nameof(OpenWebManualInPopupCommand),
                                        ViewCommandType.OpenWebManual);

            // Adopts the detected printer as the target before moving on, so later pages see it
            // through the use case.
            SetTargetAndConnectCommand = RegisterCommand(
                                        () =>
                                            {
                                                MsUseCase.TargetPrinter = this.DetectedClsPrinter;
                                                GoToNext();
                                            },
                                        nameof(SetTargetAndConnectCommand));

            ConnectCommand = RegisterCommand(
                                        () =>
                                            {
                                                GoToNext();
                                            },
                                        nameof(ConnectCommand));

            // Adds the detected printer to the use case's ignore list before going to the next
            // page.
            ConnectOtherPrinterCommand = RegisterCommand(
                                        () =>
                                            {
                                                MsUseCase.SetIgnorePrinters(this.DetectedClsPrinter);
                                                GoToNext();
                                            },
                                        nameof(ConnectOtherPrinterCommand));

            OtherConnectIFCommand = RegisterCommand(
                                        () =>
                                            {
                                                GoToNext();
                                            },
                                        nameof(OtherConnectIFCommand));

            // Cancels the running startup search and sets the flag that OnNavigatedAsync checks so
            // it can auto-navigate once startup ends as cancelled.
            AlternativeMethodCommand = RegisterCommand(
                () =>
                    {
                        this.OnStartupCancelToken?.Cancel();
                        IsExecuteAlternativeMethodCommand = true;
                    },
                nameof(AlternativeMethodCommand));

            // On back, the startup search is cancelled and Wait is returned.
            PreBackProcess = () =>
                             {
                                 this.OnStartupCancelToken?.Cancel();
                                 return ViewProcessResult.Wait;
                             };
        }

        /// <summary>
        /// 代替方法実行フラグ
        /// </summary>
        public bool IsExecuteAlternativeMethodCommand { get; set; }

        /// <summary>
        /// メッセージボックス表示
        /// </summary>
        public bool IsMessageboxShow { get; set; }

        /// <summary>
        /// 「他の方法で進む」コマンド
        /// </summary>
        public CommandExecutor AlternativeMethodCommand { get; set; }

        /// <summary>
        /// CLSプリンター名
        /// </summary>
        public string TargetClsPrinterName => this.DetectedClsPrinter.DeviceID;

        /// <summary>
        /// CLSのシリアルナンバー
        /// </summary>
        public string TargetClsSerialNum => this.DetectedClsPrinter.SerialNumberForView;

        /// <summary>
        /// IFに接続されたSSIDの名称
        /// </summary>
        public string TargetSsidName
        {
            get
                {
                // The SSID recorded in ApConnectedBeforeCls is shown only when exactly one Wi-Fi
                // NIC is connected. With zero or several NICs, or when no SSID is known, the
                // placeholder string is returned.
                if (MsUseCase.CountConnectedWifiNic == 1)
                {
                    return MsUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString;
                }

                return ViewModelConstants.NoItemString;
                }
        }

        /// <summary>
        /// 検索されたCLS
        /// </summary>
        public IESetupPrinter DetectedClsPrinter { get; protected set; }

        /// <summary>
        /// このプリンターで進むコマンド
        /// </summary>
        public CommandExecutor SetTargetAndConnectCommand { get; set; }

        /// <summary>
        /// IFには接続しているコマンド
        /// </summary>
        public CommandExecutor ConnectCommand { get; set; }

        /// <summary>
        /// 対象のプリンターではないコマンド
        /// </summary>
        public CommandExecutor ConnectOtherPrinterCommand { get; set; }

        /// <summary>
        /// 別のIFを使いたいコマンド
        /// </summary>
        public CommandExecutor OtherConnectIFCommand { get; set; }

        /// <summary>
        /// ポップアップ内でWebマニュアルを開くコマンド
        /// </summary>
        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        /// <summary>
        /// 確認ポップアップ表示コマンド
        /// </summary>
        internal CommandExecutor ShowCofirmPopupCommand { get; set; }

        /// <summary>
        /// ユースケースビューモデル
        /// </summary>
        protected IESetupConnectionUseCase MsUseCase { get; }

        /// <summary>
        /// CLSの検出状態を取得
        /// </summary>
        private bool IsDetectedSupportClsPrinter => this.DetectedClsPrinter != null;

        /// <summary>
        /// 画面遷移後の処理
        /// </summary>
        /// <returns>
        /// プロセス実行結果
        /// </returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // When startup ran without cancellation, the popup appears only if a printer was
            // detected, and otherwise nothing happens. When startup was cancelled or disposed,
            // auto-navigation happens only if the alternative-method command caused the
            // cancellation.
            if (!base.IsStartupCancelledOrDisposed())
            {
                if (this.IsDetectedSupportClsPrinter)
                {
                    // 確認ポップアップを表示
                    ShowCofirmPopupCommand.Execute();
                }
            }
            else if (this.IsExecuteAlternativeMethodCommand)
            {
                AutoNavigateCommand.Execute();
            }
        }

        /// <summary>
        /// 特定のCLS検出処理
        /// </summary>
        /// <returns>プロセス実行結果</returns>
        protected ViewProcessResult DetectSpecificClsPrinter()
        {
            while (true)
            {
                // Each pass replaces DetectedClsPrinter, so a printer found on an earlier pass is
                // dropped if a later call returns null.
                this.DetectedClsPrinter = MsUseCase.DetectSpecificClsPrinter(this.OnStartupCancelToken);

                // 検出成功かつCLSへの誘導が実行可能
                if (IsDetectedSupportClsPrinter
                    && MsUseCase.IsInductionToCLSAfterSelectIF() == AppCLSInductionResult.Executable)
                {
                    break;
                }

                // Cancellation is checked only after a detection call returns. A cancel during the
                // one-second sleep therefore takes effect on the next pass, after one more
                // detection call.
                if (IsStartupCancelledOrDisposed())
                {
                    return ViewProcessResult.Wait;
                }

                // Blocks for one second between attempts. A printer found while induction is not
                // executable is searched for again rather than accepted.
                Thread.Sleep(1000);
            }

            return this.DetectedClsPrinter != null ? ViewProcessResult.Completed : ViewProcessResult.Error;
        }
    }
}
