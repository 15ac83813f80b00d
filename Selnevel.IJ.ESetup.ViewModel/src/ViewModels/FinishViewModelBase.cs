/*
 * Base for the finish screens. It holds the checkbox states for a desktop shortcut and a Remote UI
 * shortcut, and calls the preparation use case only when those states allow it. The constructor
 * takes two use cases from the app model. The preparation use case creates the shortcuts and opens
 * the Remote UI site, and the connection use case only serves the web manual command. Derived
 * screens call the protected methods, and each one reads the current property value before it
 * calls the use case.
 */
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// 完了画面用ViewModelの基底クラス <br />
    /// MC2機種として完了画面のショートカット設定をする
    /// </summary>
    public abstract class FinishViewModelBase : ESetupViewModelBase
    {
        private bool isCreateDesktopShortcut;

        private IESetupAddonPreparationUseCase esUseCase;
        private IESetupConnectionUseCase esUseCaseConnection;

        private bool isCreateRUIShortcut;
        private bool isShowCreateRUIShortcut;

        public FinishViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null) : base(objectArgs, caller)
        {
            this.esUseCase = this.ExtractAppUseCase<IESetupAddonPreparationUseCase>();
            this.esUseCaseConnection = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            // nameof(FinishViewModelBase) is the fixed string "FinishViewModelBase". Every derived
            // finish screen therefore opens the web manual with this same identifier.
            this.OpenWebManualCommand = this.RegisterCommand(() => this.esUseCaseConnection.OpenWebViaBrowser(nameof(FinishViewModelBase)), ViewCommandType.HomeMainDisable);
        }

        #region 表示項目

        /// <summary>
        /// チェックボックス「ESPをデスクトップに作成しますか？」
        /// </summary>
        public bool IsCreateDesktopShortcut
        {
            get => this.GetViewStateProperty(ref this.isCreateDesktopShortcut);
            set => this.SetViewStateProperty(ref this.isCreateDesktopShortcut, value);
        }
        #endregion

        public CommandExecutor OpenWebManualCommand { get; set; }

        /// <summary>
        /// デスクトップにショートカットを作成します
        /// </summary>
        protected void CreateDesktopShortcut()
        {
            // When the box is unchecked nothing is created, and the field starts false.
            if(this.IsCreateDesktopShortcut)
            {
                this.esUseCase.CreateDesktopShortcut();
            }
        }

        #region 表示項目
        /// <summary>
        /// Remote UI作成の可否
        /// </summary>
        public bool IsShowCreateRUIShortcut
        {
            // This property and IsCreateRUIShortcut both pass IsAvailableCreateRUIShortcutSetting
            // as the getter's second argument, so one availability answer feeds both.
            get => this.GetViewStateProperty(ref this.isShowCreateRUIShortcut, this.esUseCase.IsAvailableCreateRUIShortcutSetting());
            set => this.SetViewStateProperty(ref this.isShowCreateRUIShortcut, value);
        }

        /// <summary>
        /// チェックボックス「ESPをデスクトップにRemote UI作成しますか？」
        /// </summary>
        public bool IsCreateRUIShortcut
        {
            get => this.GetViewStateProperty(ref this.isCreateRUIShortcut, this.esUseCase.IsAvailableCreateRUIShortcutSetting());
            set => this.SetViewStateProperty(ref this.isCreateRUIShortcut, value);
        }
        #endregion

        /// <summary>
        /// デスクトップにRUIショートカットを作成します
        /// </summary>
        protected void CreateRUIShortcut()
        {
            if (this.IsCreateRUIShortcut)
            {
                this.esUseCase.CreateRUIDesktopShortcut();
            }
        }

        /// <summary>
        /// Remote UIサイトを開く
        /// </summary>
        protected void OpenRemoteUI()
        {
            // This is gated by the visibility property, not the checkbox, so the site opens
            // whenever Remote UI is offered, even if its shortcut box is unchecked.
            if (this.IsShowCreateRUIShortcut)
            {
                this.esUseCase.OpenRUIWebsite();
            }
        }
    }
}
