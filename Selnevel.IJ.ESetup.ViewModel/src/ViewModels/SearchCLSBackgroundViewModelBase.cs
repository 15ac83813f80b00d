/*
 * Drives the screen that looks for a directly linked CLS printer and lets the user take it as the
 * setup target, skip it for another printer, or switch to another method. Derived screens call
 * DetectSpecificClsPrinter, which polls the connection use case until a usable printer appears or
 * startup is cancelled, and stores the hit in DetectedClsPrinter. After navigation,
 * OnNavigatedAsync does one of two things. It shows the confirmation popup for that printer, or,
 * when startup was cancelled through AlternativeMethodCommand, it moves on automatically. The back
 * action and AlternativeMethodCommand both cancel OnStartupCancelToken, which is what ends the
 * polling loop.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// CLS検索結果画面ViewModelの基底クラス。
    /// </summary>
    public abstract class SearchCLSBackgroundViewModelBase : ESetupViewModelBase
    {
        /// <summary>
        /// ConstructorSearchCLSBackgroundViewModelBase
        /// </summary>
        /// <param name="objectArgs">ObjectArg</param>
        /// <param name="caller">出力元の領域特定するためのファイルパス。<see cref="CallerFilePathAttribute"/>で補足される。</param>
        public SearchCLSBackgroundViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null)
            : base(objectArgs, SkipBackState.Enabled, caller)
        {
            this.MsUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();
            // The popup type is fixed once, here. With no target printer yet the plain power-off
            // popup is used, otherwise the variant with scanning. Assigning TargetPrinter later
            // does not change it.
            var popupType = (this.MsUseCase.TargetPrinter is null)
                ? PopupType.ClSConfirmPrinterNameSetup : PopupType.ClSConfirmConnectContinueSetup;

            this.ShowCofirmPopupCommand = this.RegisterCommand(
                () =>
                {
                    // When a target printer already exists, it is refreshed from the detected
                    // printer's ClsPrinter before the popup opens. With no target this step is
                    // skipped.
                    MsUseCase.TargetPrinter?.Update(this.DetectedClsPrinter?.ClsPrinter);
                    this.ShowPopupDialog(popupType);
                },
                nameof(ShowCofirmPopupCommand),
                ViewCommandType.ShowPopup);
            this.OpenWebManualInPopupCommand = this.RegisterCommand(
                () =>
                {
                    this.MsUseCase.OpenWebViaBrowser("ClSConfirmConnectContinueSetup");
                },
                nameof(OpenWebManualInPopupCommand),
                ViewCommandType.OpenWebBrowser);
            this.SetTargetAndConnectCommand = this.RegisterCommand(
                () =>
                {
                    // Makes the detected printer the setup target, so TargetClsPrinterName and
                    // TargetClsSerialNum read it from here on.
                    this.MsUseCase.TargetPrinter = this.DetectedClsPrinter;
                    this.GoToNext();
                },
                nameof(SetTargetAndConnectCommand),
                ViewCommandType.Normal);
            this.ConnectCommand = this.RegisterCommand(
                () => this.GoToNext(),
                nameof(ConnectCommand),
                ViewCommandType.Normal);
            this.ConnectOtherPrinterCommand = this.RegisterCommand(
                () =>
                {
                    // Passes the detected printer to SetIgnorePrinters before moving on, unlike
                    // SetTargetAndConnectCommand, which adopts it.
                    this.MsUseCase.SetIgnorePrinters(this.DetectedClsPrinter);
                    this.GoToNext();
                },
                nameof(ConnectOtherPrinterCommand),
                ViewCommandType.Normal);
            this.OtherConnectIFInPopupCommand = this.RegisterCommand(
                () => this.GoToNext(),
                nameof(OtherConnectIFInPopupCommand),
                ViewCommandType.Normal);
            this.AlternativeMethodCommand = this.RegisterCommand(
                () =>
                {
                    // Cancels the running startup, which ends the DetectSpecificClsPrinter loop at
                    // its next check. It also raises the flag that makes OnNavigatedAsync
                    // auto-navigate instead of doing nothing.
                    OnStartupCancelToken?.Cancel();
                    this.IsExecuteAlternativeMethodCommand = true;
                },
                nameof(AlternativeMethodCommand),
                ViewCommandType.Normal);

            // Going back cancels any detection still in progress and reports Cancel as this step's
            // result.
            this.PreBackProcess = () =>
            {
                this.OnStartupCancelToken?.Cancel();
                return ViewProcessResult.Cancel;
            };
        }

        /// <summary>
        /// Gets or sets a value indicating whether=共通ボタンコマンドを実行するかどうか
        /// </summary>
        public bool IsExecuteAlternativeMethodCommand { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether=IsMessageboxShow
        /// </summary>
        public bool IsMessageboxShow { get; set; }

        /// <summary>
        /// Gets or sets 共通ボタンコマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor AlternativeMethodCommand { get; set; }

        /// <summary>
        /// Gets CLSプリンターの機器名
        /// </summary>
        public string TargetClsPrinterName =>
            MsUseCase.TargetPrinter != null
            ? MsUseCase.TargetPrinter?.DeviceID
            : this.DetectedClsPrinter?.DeviceID;

        /// <summary>
        /// Gets 対象CLSプリンターのシリアルナンバー
        /// </summary>
        public string TargetClsSerialNum =>
            MsUseCase.TargetPrinter != null
            ? MsUseCase.TargetPrinter?.SerialNumberForView
            : this.DetectedClsPrinter?.SerialNumberForView;

        /// <summary>
        /// Gets ネットワーク名 (SSID)
        /// </summary>
        public string TargetSsidName => MsUseCase.CountConnectedWifiNic == 1
            ? MsUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString : ViewModelConstants.NoItemString;

        /// <summary>
        /// Gets 見つかったCLSプリンター
        /// </summary>
        public IESetupPrinter DetectedClsPrinter { get; protected set; }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor SetTargetAndConnectCommand { get; set; }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor ConnectCommand { get; set; }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor ConnectOtherPrinterCommand { get; set; }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor OtherConnectIFInPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets 確認ポップアップ表示コマンド<see cref="CommandExecutor"/>
        /// </summary>
        internal CommandExecutor ShowCofirmPopupCommand { get; set; }

        protected IESetupConnectionUseCase MsUseCase { get; }
        /// <summary>
        /// A printer counts as detected whenever DetectedClsPrinter is set, even if the induction
        /// check in DetectSpecificClsPrinter rejected it.
        /// </summary>
        private bool IsDetectedSupportClsPrinter => DetectedClsPrinter != null;

        /// <summary>
        /// Runs after the base navigation work. If startup was cancelled or the view disposed, it
        /// auto-navigates only when AlternativeMethodCommand caused the cancel; a cancel from the
        /// back action does nothing here. If startup ran to the end and a printer is held, the
        /// confirmation popup opens. With no printer, nothing is shown.
        /// </summary>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            if (this.IsStartupCancelledOrDisposed())
            {
                if (this.IsExecuteAlternativeMethodCommand)
                {
                    this.AutoNavigateCommand.Execute();
                }
            }
            else
            {
                if (this.IsDetectedSupportClsPrinter)
                {
                    this.ShowCofirmPopupCommand.Execute();
                }
            }
        }

        /// <summary>
        /// CLSプリンター検索<see cref="IESetupConnectionUseCase.DetectSpecificClsPrinter"/>
        /// </summary>
        /// <returns>ViewProcessResult.Cancel / ViewProcessResult.Success / ViewProcessResult.Failure</returns>
        protected ViewProcessResult DetectSpecificClsPrinter()
        {
            // Polls once per second. A round ends the loop only when a printer is detected and
            // IsInductionToCLSAfterSelectIF reports Executable. Otherwise the cancel check runs,
            // then a one-second sleep, so a cancel is noticed within about a second plus one
            // detection call.
            while (true)
            {
                // Each round overwrites DetectedClsPrinter, so a printer seen in one round is
                // dropped if the next round finds none.
                this.DetectedClsPrinter = MsUseCase.DetectSpecificClsPrinter(OnStartupCancelToken);

                if (this.IsDetectedSupportClsPrinter)
                {
                    // #107847のクロスチェック
                    if (this.MsUseCase.IsInductionToCLSAfterSelectIF() == AppCLSInductionResult.Executable)
                    {
                        break;
                    }
                }

                // Cancellation is checked after each round that did not break out. A cancel
                // therefore returns Cancel while DetectedClsPrinter may still hold a printer that
                // failed the induction check.
                if (this.IsStartupCancelledOrDisposed())
                {
                    return ViewProcessResult.Cancel;
                }

                Thread.Sleep(1000);
            }

            return this.DetectedClsPrinter == null ? ViewProcessResult.Failure : ViewProcessResult.Success;
        }
    }
}
