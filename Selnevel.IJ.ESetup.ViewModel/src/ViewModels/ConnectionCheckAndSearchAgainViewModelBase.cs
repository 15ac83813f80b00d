/*
 * Runs an abstract printer connection check at startup. When it fails, the user is kept on a popup
 * that offers searching again, going back to the top, or exiting setup. StartupProcess sets
 * IsPopupNeeded on any non-Success result, and OnNavigatedAsync reads it to either show the popup
 * or auto-navigate. A search again hides the popup and repeats the check through the overridable
 * CheckPrinterConnectionAgainProcess. It then pads the wait to a minimum and goes to the next
 * screen on success, or shows the popup again.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// CLS接続失敗結果画面
    /// </summary>
    public abstract class ConnectionCheckAndSearchAgainViewModelBase : ESetupViewModelBase
    {
        /// <summary>
        /// 接続チェックの方法 (派生クラスで実装.)
        /// </summary>
        /// <returns>ViewProcessResult.Cancel / ViewProcessResult.Success / ViewProcessResult.Failure</returns>
        protected abstract ViewProcessResult CheckPrinterConnectionProcess();

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="ConnectionCheckAndSearchAgainViewModelBase"/> class of ESetup.
        /// </summary>
        /// <param name="objectArgs">ObjectArg</param>
        /// <param name="popupType">ポップアップタイプ</param>
        /// <param name="caller">出力元の領域特定するためのファイルパス。<see cref="CallerFilePathAttribute"/>で補足される。</param>
        public ConnectionCheckAndSearchAgainViewModelBase(object[] objectArgs, PopupType popupType, [CallerFilePath] string caller = null)
                : base(objectArgs, SkipBackState.Enabled, caller)
        {
            this.MsConnectionUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            this.StartupProcess = new Func<object>(() =>
            {
                // Cancel and Failure both set IsPopupNeeded. Only Success leaves it false, so the
                // screen moves on by itself.
                var result = CheckPrinterConnectionProcess();

                // 接続できなかった場合はポップアップを表示する
                if (result != ViewProcessResult.Success)
                {
                    IsPopupNeeded = true;
                }

                // プリンターチェック結果を返す
                return result;
            });

            // The substitution also reaches both popup commands below, since their lambdas capture
            // this same popupType variable. Any other popup type passed in is used unchanged.
            if (ViewModelSettings.IsUluruLaunch
                && popupType == PopupType.ConnectionFail)
            {
                popupType = PopupType.UluruConnectionFail;
            }

            this.BackToTopCommand = this.RegisterCommand(
                () => this.BackToTop(),
                nameof(BackToTopCommand),
                ViewCommandType.BackToTop);
            this.SearchAgainCommand = this.RegisterCommand(
                () => SearchAgainProcess(),
                nameof(SearchAgainCommand),
                ViewCommandType.Normal);
            this.ShowSearchAgainPopupCommand = this.RegisterCommand(
                () => this.ShowPopupDialog(popupType),
                nameof(ShowSearchAgainPopupCommand),
                ViewCommandType.ShowPopup);

            // #103056ポップアップ再表示用の内部コマンド
            this.InnerShowSearchAgainPopupCommand = this.RegisterInnerCommand(
                () => this.ShowPopupDialog(popupType),
                nameof(ShowSearchAgainPopupCommand),
                ViewCommandType.ShowPopup);

            this.ExitSetupCommand = this.RegisterCommand(
                () =>
                {
                    // Exiting from this screen always goes through the use case's ErrorExitAction
                    // before the window is closed.
                    this.MsConnectionUseCase.ErrorExitAction();
                    this.CloseWindow();
                },
                nameof(ExitSetupCommand),
                ViewCommandType.Validate);
        }

        /// <summary>
        /// Gets or sets a value indicating whether=ポップアップを表示するかどうか
        /// </summary>
        protected bool IsPopupNeeded { get; set; }

        /// <summary>
        /// Gets ユースケース
        /// </summary>
        protected IESetupConnectionUseCase MsConnectionUseCase { get; }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor BackToTopCommand { get; set; }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor SearchAgainCommand { get; set; }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor ExitSetupCommand { get; set; }

        /// <summary>
        /// Gets or sets 再検索ポップアップ表示コマンド<see cref="CommandExecutor"/>
        /// </summary>
        internal CommandExecutor ShowSearchAgainPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets 画面に内で使用するポップアップコマンド （ポップアップを再表示用）
        /// </summary>
        internal CommandExecutor InnerShowSearchAgainPopupCommand { get; set; }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // IsPopupNeeded is set only by StartupProcess, so it reflects the first check. Later
            // search-again results drive the popup directly and do not change it.
            if (IsPopupNeeded)
            {
                this.ShowSearchAgainPopupCommand.Execute();
            }
            else
            {
                this.AutoNavigateCommand.Execute();
            }
        }

        /// <summary>
        /// プリンター検索処理（検索継続にも使用される）
        /// </summary>
        /// <returns>ViewProcessResult.Cancel / ViewProcessResult.Success / ViewProcessResult.Failure</returns>
        protected virtual ViewProcessResult CheckPrinterConnectionAgainProcess()
        {
            // By default a search again runs the same check as startup. Derived screens can
            // override this to search differently on retries.
            return CheckPrinterConnectionProcess();
        }

        private void SearchAgainProcess()
        {
            // The popup is hidden first, so the check runs with no popup open. It comes back only
            // through InnerShowSearchAgainPopupCommand on failure.
            this.HidePopupDialog();

            // #113614
            var watch = new Stopwatch();
            watch.Start();

            // 検索
            var result = CheckPrinterConnectionAgainProcess();

            watch.Stop();
            // Pads the search to at least WaitTimeForAutoNavigated milliseconds. If that setting
            // were 2000 and the check took 600 ms, the thread sleeps another 1400 ms. A check
            // slower than the setting adds no sleep.
            if (watch.ElapsedMilliseconds < CommonViewModelSettings.WaitTimeForAutoNavigated)
            {
                Thread.Sleep((int)(CommonViewModelSettings.WaitTimeForAutoNavigated - watch.ElapsedMilliseconds));
            }

            // Any result other than Success, Cancel included, shows the search-again popup again
            // through the inner command.
            if (result == ViewProcessResult.Success)
            {
                // 対象プリンター検出の遷移先
                this.InnerGotoNextCommand.Execute();
            }
            else
            {
                // #103056対象プリンターが見つからない場合は、ポップアップを再表示
                this.InnerShowSearchAgainPopupCommand.Execute();
            }
        }
    }
}
