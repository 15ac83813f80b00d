/*
 * Handles the download-cancelling screen: once the cancellation in the online process use case
 * finishes, it shows the cancelled popup. StartupProcess subscribes to the use case's
 * PropertyChanged and shows the popup at once if IsCanceling is already false. The handler shows
 * it when the flag later turns false. The user can then go back to the top, or exit, which runs
 * ErrorExitAction before closing.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using System.ComponentModel;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common
{
    /// <summary>
    /// DL中止View ViewModelの基底クラス
    /// </summary>
    public abstract class DLCancelingViewModelBase : ESetupViewModelBase
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objectArgs">object arguments</param>
        /// <param name="caller">caller of this method</param>
        public DLCancelingViewModelBase(object[] objectArgs, [System.Runtime.CompilerServices.CallerFilePath] string caller = null)
            : base(objectArgs, SkipBackState.SameView, caller)
        {
            this.OnlineProcessUseCase = this.ExtractAppUseCase<IESetupOnlineProcessUseCase>();

            // initilize command
            this.BackToTopCommand = RegisterCommand(() =>
            {
                // バックトップ
                this.BackToTop();

            }, nameof(BackToTopCommand), ViewCommandType.Back);

            this.ExitSetupCommand = RegisterCommand(() =>
            {
                // エラー終了時の処理
                this.OnlineProcessUseCase.ErrorExitAction();

                // 終了
                this.CloseWindow();
            }, nameof(ExitSetupCommand), ViewCommandType.RestartWindow);

            // Subscribing before the check means a completion that happens after the check still
            // raises the popup through the handler.
            this.StartupProcess = () =>
            {
                // 終了中エラーメッセージ表示監視
                this.OnlineProcessUseCase.PropertyChanged += this.OnCancelingPropertyChanged;

                // 中断完了済みの場合はDL中止(完了)を表示
                if (!this.OnlineProcessUseCase.IsCanceling)
                {
                    this.ShowCanceledPopupCommand.Execute();
                }

                // Always reports success to the caller.
                return true;
            };
        }

        /// <summary>
        /// gets or sets BackToTopCommand
        /// </summary>
        public CommandExecutor BackToTopCommand { get; set; }

        /// <summary>
        /// gets or sets ExitSetupCommand
        /// </summary>
        public CommandExecutor ExitSetupCommand { get; set; }

        /// <summary>
        /// DL中止(完了)ダイアログを開くコマンド
        /// </summary>
        internal CommandExecutor ShowCanceledPopupCommand { get; set; }

        /// <summary>
        /// オンライン処理UseCase
        /// </summary>
        protected IESetupOnlineProcessUseCase OnlineProcessUseCase { get; }

        /// <summary>
        /// This handler fires for every property change of the use case, so the popup shows on any
        /// change while IsCanceling is false, not only when the flag changes.
        /// </summary>
        internal void OnCancelingPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // フラグがOFFになったら、DL中止(完了)画面を表示
            if (!(sender as IESetupOnlineProcessUseCase).IsCanceling)
            {
                this.ShowCanceledPopupCommand.Execute();
            }
        }
    }
}
