/*
 * Base for the ESP install screen. The constructor fetches the preparation use case into MsUseCase
 * and registers two commands: one shows the certificate error popup and one closes the window.
 * EspInstallViewModel runs the install through MsUseCase and executes the popup command on
 * ESPInstallResult.CertError.
 */
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// ESPインストール画面 ViewModel 基底クラス
    /// </summary>
    public abstract class EspInstallViewModelBase : ESetupViewModelBase
    {
        /// <summary>
        /// The caller is forwarded explicitly, so the derived screen's file path, captured by
        /// [CallerFilePath], reaches the base. Back uses PreviousSkip.
        /// </summary>
        public EspInstallViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null)
            : base
            (
                  objectArgs,
                  skipOnBack: SkipBackState.PreviousSkip,
                  caller: caller
            )
        {
             // UI操作
            this.MsUseCase = this.ExtractAppUseCase<IESetupMyPreparationUseCase>();

            // Popupの表示
            this.ShowCertErrorConfirmPopupCommand = this.RegisterCommand(
                () => this.ShowPopupDialog(PopupType.CertCheckError));

            // E-SetupのWindowを閉じる
            this.CloseWindowCommand = this.RegisterCommand(
                () => this.CloseWindow(), ViewCommandType.HomeDisable);
        }

        /// <summary>Windowを閉じるのコマンド</summary>
        public CommandExecutor CloseWindowCommand { get; set; }

        #region ダイアログ表示コマンド
        /// <summary>「証明書エラーメッセージが表示ポップアップ」表示コマンド</summary>
        internal CommandExecutor ShowCertErrorConfirmPopupCommand { get; set; }
        #endregion

        /// <summary>
        /// This is get-only, so it is assigned only in the constructor; derived classes can read it
        /// but cannot replace it.
        /// </summary>
        protected IESetupMyPreparationUseCase MsUseCase { get; }
    }
}
