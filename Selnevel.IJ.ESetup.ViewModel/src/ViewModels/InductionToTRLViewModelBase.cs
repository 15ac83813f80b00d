/*
 * Base class for screens shown when a printer search has failed. From here the user can go back to
 * the start, exit setup, or open the network troubleshooting guide. The pre-next check reports
 * whether the use case holds a target printer. The guide is opened only after the user confirms a
 * message box, and then setup ends and the window closes.
 */
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public abstract class InductionToTRLViewModelBase : ESetupViewModelBase
    {
        /// <summary>ユースケース</summary>
        protected IESetupConnectionUseCase MsUseCase { get; }

        /// <summary>
        /// The derived classes call base(objectArgs) without a caller, so CallerFilePath passes
        /// their own source path on to the common base.
        /// </summary>
        public InductionToTRLViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null)
            : base(objectArgs, ExitButtonState.Show, caller)
        {
            this.MsUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            this.PreNextProcess = () =>
            {
                // This is false whenever no target printer has been set.
                return this.MsUseCase.TargetPrinter != null;
            };

            this.BackToTopCommand = this.RegisterCommand(
                () =>
                {
                    this.BackToTop();
                },
                nameof(this.BackToTopCommand),
                ViewCommandType.Back);

            this.ExitSetupCommand = this.RegisterCommand(
                () =>
                {
                    this.MsUseCase.ErrorExitAction();
                    this.CloseWindow();
                },
                nameof(this.ExitSetupCommand),
                ViewCommandType.Exit);

            this.ShowMessageBoxCommand = this.RegisterCommand(
                () =>
                {
                    // The message box type depends on IsUluruLaunch. Only Ok runs the exit action,
                    // opens the guide and closes the window; any other answer leaves the screen as
                    // it is.
                    if (this.ShowMessageBox(ViewModelSettings.IsUluruLaunch ? MessageBoxType.NetworkTroubleShootGuide_Uluru : MessageBoxType.NetworkTroubleShootGuide)
                        == MessageBoxReturnType.Ok)
                    {
                        this.MsUseCase.ErrorExitAction();
                        this.MsUseCase.OpenWebViaBrowser(WebManualType.NetworkTroubleShootGuide.ToString());
                        this.CloseWindow();
                    }
                },
                nameof(this.ShowMessageBoxCommand),
                ViewCommandType.ShowDialog);
        }

        #region プロパティ
        /// <summary>前へ戻るコマンド（接続状態設定に戻る）</summary> 
        public CommandExecutor BackToTopCommand { get; set; }

        /// <summary>接続状態確認ガイドの設定メッセージ出力のコマンド</summary>
        public CommandExecutor ShowMessageBoxCommand { get; set; }
        /// <summary>
        /// Runs the use case's exit action before closing the window, as registered above.
        /// </summary>
        public CommandExecutor ExitSetupCommand { get; set; }


        #endregion プロパティ

    }
}
