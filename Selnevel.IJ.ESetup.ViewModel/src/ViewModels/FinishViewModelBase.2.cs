/*
 * Shared logic for the final setup screen. Two use cases are fetched in the constructor,
 * view-state flags back the shortcut checkboxes, and protected helpers let derived screens act on
 * those flags. CreateDesktopShortcut and CreateRUIShortcut act only when their checkbox flag is
 * true. OpenRemoteUI depends on whether the remote UI checkbox is shown, not on whether it is
 * checked.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System.Runtime.CompilerServices;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// MS/ESP Step6 Finish画面ViewModel基底
    /// </summary>
    public abstract class FinishViewModelBase : ESetupViewModelBase
    {
        /// <summary> デスクトップショートカット</summary>
        private bool isCreateDesktopShortcut;

        /// <summary> 追加インストール準備UseCase </summary>
        private IESetupAddonPreparationUseCase esUseCase;

        /// <summary> 接続処理UseCase </summary>
        private IESetupConnectionUseCase esUseCaseConnection;

        /// <summary> リモートUI URLショートカット作成チェックボックスのチェック状態 </summary>
        private bool isCreateRUIShortcut;

        /// <summary> リモートUI URLショートカット作成チェックボックスが表示されるかどうか </summary>
        private bool isShowCreateRUIShortcut;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">引数</param>
        /// <param name="caller">呼び出し元のパス</param>
        public FinishViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null) : base(objectArgs, caller)
        {
            // UseCase取得
            esUseCase = ExtractAppUseCase<IESetupAddonPreparationUseCase>();
            esUseCaseConnection = ExtractAppUseCase<IESetupConnectionUseCase>();
            // The lambda reads esUseCaseConnection when the command runs, and the key it passes is
            // the string "FinishViewModelBase".
            OpenWebManualCommand = RegisterCommand(() => this.esUseCaseConnection.OpenWebViaBrowser(nameof(FinishViewModelBase)), nameof(OpenWebManualCommand), ViewCommandType.Click);
        }

        /// <summary> デスクトップにショートカットを作る</summary>
        public bool IsCreateDesktopShortcut
        {
            // The desktop flag is given true as its second argument, unlike the remote UI flags,
            // which take the use case's availability answer.
            get => GetViewStateProperty(ref isCreateDesktopShortcut, true);
            set => SetViewStateProperty(ref isCreateDesktopShortcut, value);
        }

        /// <summary>
        /// オンラインマニュアルを見るの処理を呼び出すコマンド
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }

        /// <summary>
        /// デスクトップにショートカットを作るをチェックしたらショートカットを作成する.
        /// </summary>
        protected void CreateDesktopShortcut()
        {
            if (IsCreateDesktopShortcut)
            {
                this.esUseCase.CreateDesktopShortcut();
            }
        }

        /// <summary> リモートUI URLショートカット作成チェックボックスが表示されるかどうか </summary>
        public bool IsShowCreateRUIShortcut
        {
            // The availability query sits in the argument list, so it is evaluated on every read
            // of this property, not only the first.
            get => GetViewStateProperty(ref isShowCreateRUIShortcut, this.esUseCase.IsAvailableCreateRUIShortcutSetting());
            set => SetViewStateProperty(ref isShowCreateRUIShortcut, value);
        }

        /// <summary> RUIを起動を有効にするかどうか </summary>
        public bool IsCreateRUIShortcut
        {
            // Passes the same availability query as IsShowCreateRUIShortcut, which is likewise
            // evaluated again on each read.
            get => GetViewStateProperty(ref isCreateRUIShortcut, this.esUseCase.IsAvailableCreateRUIShortcutSetting());
            set => SetViewStateProperty(ref isCreateRUIShortcut, value);
        }

        /// <summary>
        /// RUIを起動を有効にするをチェックしたらショートカットを作成する
        /// </summary>
        protected void CreateRUIShortcut()
        {
            if (IsCreateRUIShortcut)
            {
                this.esUseCase.CreateRUIDesktopShortcut();
            }
        }

        /// <summary>
        ///  IOSaveButtonClick時に呼ぶメソッド
        /// </summary>
        protected void OpenRemoteUI()
        {
            // ショートカット作成するチェックボックスが表示されている場合のみ
            if (IsShowCreateRUIShortcut)
            {
                 // Guarded by the visibility flag, so the site opens whenever the checkbox is
                 // shown, whether or not it is checked.
                 this.esUseCase.OpenRUIWebsite();
            }
        }
    }
}
