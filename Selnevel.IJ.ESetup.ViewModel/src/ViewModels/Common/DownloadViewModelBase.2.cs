/*
 * Shared base for download screens. It takes the online process use case from the app and
 * registers three commands: back-to-top, exit, and an error popup. The popup type shown by the
 * error command is chosen by the subclass through the constructor argument; subclasses trigger
 * that command on their own failure paths.
 */
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using SE = Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common
{
    /// <summary>
    /// ダウンロード画面のViewModelの基底クラスです。
    /// </summary>
    public class DownloadViewModelBase : ESetupViewModelBase
    {
        /// <summary>
        /// popupType is captured by the error command's closure. For example,
        /// UniqueProductsDLViewModel passes UniqueDownloadError and PrinterInfoDLViewModelBase
        /// passes PrinterInfoDownloadError.
        /// </summary>
        public DownloadViewModelBase(object[] objectArgs, SE.PopupType popupType, [CallerFilePath] string caller = null)
            : base(objectArgs, SkipBackState.SkipOnce, caller)
        {
            // Subclasses use this use case to start the download and to read its progress and
            // results.
            MsOnlineProcessUseCase = ExtractAppUseCase<IESetupOnlineProcessUseCase>();

            BackToTopCommand = this.RegisterCommand(() =>
            {
                this.BackToTop();
            }, nameof(BackToTopCommand), ViewCommandType.AsClickable);

            ExitSetupCommand = this.RegisterCommand(() =>
            {
                this.CloseWindow();
            }, nameof(ExitSetupCommand), ViewCommandType.AsQuickest);

            // Registered as a sub-modal command, so the popup opens over the current screen
            // instead of navigating away.
            ShowErrorPopupCommand = RegisterCommand(() =>
            {
                this.ShowPopupDialog(popupType);
            }, nameof(ShowErrorPopupCommand), ViewCommandType.AsSubModal);
        }

        /// <summary>
        /// TOPに戻るボタンのコマンドです。
        /// </summary>
        public CommandExecutor BackToTopCommand { get; set; }


        /// <summary>
        /// 設定終了するボタンのコマンドです。
        /// </summary>
        public CommandExecutor ExitSetupCommand { get; set; }

        /// <summary>
        /// エラーポップアップ表示処理です。
        /// </summary>
        internal CommandExecutor ShowErrorPopupCommand { get; set; }

        /// <summary>
        /// モデルのオンライン処理を取得します。
        /// </summary>
        protected IESetupOnlineProcessUseCase MsOnlineProcessUseCase { get; }
    }
}
