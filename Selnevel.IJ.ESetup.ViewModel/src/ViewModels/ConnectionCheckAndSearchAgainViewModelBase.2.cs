/*
 * Shared base for pages that check the printer connection on startup and, on failure, offer a
 * search-again popup. The startup process runs the subclass's CheckPrinterConnectionProcess and
 * sets IsPopupNeeded when the result is not Completed. OnNavigatedAsync then either shows the
 * popup or auto-navigates. The popup's search-again command hides the popup, reruns the check
 * through CheckPrinterConnectionAgainProcess, pads the elapsed time up to a minimum wait, and then
 * either moves to the next page or shows the popup again.
 */
namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    using System.Diagnostics;
    using System.Threading;

    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.ESetup.ViewModel.Properties;

    /// <summary>
    /// 共通 - 接続確認と再検索のViewModel
    /// </summary>
    public abstract class ConnectionCheckAndSearchAgainViewModelBase : ESetupViewModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">引数</param>
        /// <param name="popupType">ポップアップの種類</param>
        /// <param name="caller">パスのルートを含め、ソース ファイルのパスを表す文字列</param>
        public ConnectionCheckAndSearchAgainViewModelBase(
            object[] objectArgs,
            PopupType popupType,
            [System.Runtime.CompilerServices.CallerFilePath] string caller = null)
            : base(objectArgs, SkipBackState.Cancel, caller)
        {
            // This class sets IsPopupNeeded only to true, and only here. Any result other than
            // Completed, such as Wait or Error, counts as a failure.
            StartupProcess = () =>
                                 {
                                     var result = this.CheckPrinterConnectionProcess();
                                     if (result != ViewProcessResult.Completed)
                                     {
                                         IsPopupNeeded = true;
                                     }

                                     return result;
                                 };

            BackToTopCommand = RegisterCommand(
                                () =>
                                    {
                                        BackToTop();
                                    },
                                nameof(BackToTopCommand),
                                ViewCommandType.BackToTop);

            SearchAgainCommand = RegisterCommand(
                                () =>
                                    {
                                        this.SearchAgainProcess();
                                    },
                                nameof(SearchAgainCommand));

            // Both popup commands show the same popupType captured from the constructor.
            // OnNavigatedAsync runs ShowSearchAgainPopupCommand, and SearchAgainProcess runs the
            // inner variant after a retry fails.
            ShowSearchAgainPopupCommand = RegisterCommand(
                                        () =>
                                            {
                                                ShowPopupDialog(popupType);
                                            },
                                        nameof(ShowSearchAgainPopupCommand),
                                        ViewCommandType.SkipBackToCashedPage);

            InnerShowSearchAgainPopupCommand = this.RegisterInnerCommand(
                                            () =>
                                            {
                                                ShowPopupDialog(popupType);
                                            },
                                            nameof(ShowSearchAgainPopupCommand),
                                            ViewCommandType.SkipBackToCashedPage);
        }

        /// <summary>
        /// トップ画面へ戻るコマンド
        /// </summary>
        public CommandExecutor BackToTopCommand { get; set; }

        /// <summary>
        /// 再検索コマンド
        /// </summary>
        public CommandExecutor SearchAgainCommand { get; set; }

        /// <summary>
        /// 再検索ポップアップを表示するコマンド
        /// </summary>
        internal CommandExecutor ShowSearchAgainPopupCommand { get; set; }

        /// <summary>
        /// 内部ポップアップ表示コマンド
        /// </summary>
        internal CommandExecutor InnerShowSearchAgainPopupCommand { get; set; }

        /// <summary>
        /// ポップアップが必要かどうか
        /// </summary>
        protected bool IsPopupNeeded { get; set; }

        /// <summary>
        /// 画面遷移後の処理
        /// </summary>
        /// <returns>
        /// プロセス実行結果
        /// </returns>
        public override async System.Threading.Tasks.Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // IsPopupNeeded reflects the startup check, so if the check never set it, the page
            // auto-navigates.
            if (IsPopupNeeded)
            {
                ShowSearchAgainPopupCommand.Execute();
            }
            else
            {
                AutoNavigateCommand.Execute();
            }
        }

        /// <summary>
        /// プリンター接続状態確認
        /// </summary>
        /// <returns>結果</returns>
        protected abstract ViewProcessResult CheckPrinterConnectionProcess();

        /// <summary>
        /// 再度プリンター接続状態確認する
        /// </summary>
        /// <returns>結果</returns>
        protected virtual ViewProcessResult CheckPrinterConnectionAgainProcess()
        {
            // The default retry reruns the same check, and subclasses can override this to use a
            // different check on retry.
            return this.CheckPrinterConnectionProcess();
        }

        /// <summary>
        /// 再検索処理
        /// </summary>
        private void SearchAgainProcess()
        {
            // Hides the popup first so it is not left open while the retry runs.
            base.HidePopupDialog();
            var spw = new Stopwatch();
            spw.Start();

            var result = this.CheckPrinterConnectionAgainProcess();

            spw.Stop();
            // Pads the retry so it takes at least WaitTimeForAutoNavigated milliseconds. For
            // example, if that setting were 2000 and the check took 500 ms, the thread sleeps 1500
            // ms, while a check that already took 2000 ms or more adds no wait. The sleep blocks
            // the calling thread.
            if (spw.ElapsedMilliseconds < CommonViewModelSettings.WaitTimeForAutoNavigated)
            {
                Thread.Sleep((int)(CommonViewModelSettings.WaitTimeForAutoNavigated - spw.ElapsedMilliseconds));
            }

            // Success moves on through the inner next command. Any other result brings the same
            // popup back, so the user can keep retrying.
            if (result == ViewProcessResult.Completed)
            {
                this.InnerGotoNextCommand.Execute();
            }
            else
            {
                this.InnerShowSearchAgainPopupCommand.Execute();
            }
        }
    }
}
