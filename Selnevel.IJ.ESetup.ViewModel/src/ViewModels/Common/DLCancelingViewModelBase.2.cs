/*
 * Base for the screen shown while a download is being cancelled. It waits for the online process
 * use case to report that cancelling has ended, then runs ShowCanceledPopupCommand, and offers
 * back-to-top and exit commands. StartupProcess subscribes to PropertyChanged before reading
 * IsCanceling. As a result, the popup is shown either immediately, when cancelling has already
 * finished, or from a later change notification.
 */
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using SE = Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common
{
    public abstract class DLCancelingViewModelBase : ESetupViewModelBase
    {
        public DLCancelingViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null)
            : base(objectArgs, SkipBackState.SkipOnce, caller)
        {
            // 開始の場合、キャンセルされたポップアップを表示する
            this.OnlineProcessUseCase = ExtractAppUseCase<IESetupOnlineProcessUseCase>();

            BackToTopCommand = this.RegisterCommand(() =>
            {
                this.BackToTop();
            }, nameof(BackToTopCommand), ViewCommandType.AsClickable);

            ExitSetupCommand = this.RegisterCommand(() =>
            {
                this.CloseWindow();
            }, nameof(ExitSetupCommand), ViewCommandType.AsQuickest);

            StartupProcess = (() =>
            {
                // Subscribing before the check means an end of cancelling that happens right after
                // the check still reaches the handler.
                this.OnlineProcessUseCase.PropertyChanged += OnCancelingPropertyChanged;

                // The use case has already finished cancelling, so the popup is shown without
                // waiting for a notification.
                if (!this.OnlineProcessUseCase.IsCanceling)
                {
                    ShowCanceledPopupCommand.Execute();
                }

                return true;
            });
        }

        /// <summary>
        /// TOPに戻るボタンのコマンドです。
        /// </summary>
        public CommandExecutor BackToTopCommand { get; set; }

        /// <summary>
        /// 設定終了ボタンのコマンドです。
        /// </summary>
        public CommandExecutor ExitSetupCommand { get; set; }

        /// <summary>
        /// ダウンロードキャンセルされたポップアップ表示処理のコマンドです。
        /// </summary>
        internal CommandExecutor ShowCanceledPopupCommand { get; set; }

        /// <summary>
        /// モデルのオンライン処理を取得します。
        /// </summary>
        protected IESetupOnlineProcessUseCase OnlineProcessUseCase { get; }

        /// <summary>
        /// Runs on every property change of the use case, not only IsCanceling. It executes the
        /// popup command each time IsCanceling reads false.
        /// </summary>
        internal void OnCancelingPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // 処理が完了した場合、キャンセルされたポップアップを表示する
            if (!(sender as IESetupOnlineProcessUseCase).IsCanceling)
            {
                ShowCanceledPopupCommand.Execute();
            }
        }
    }
}
