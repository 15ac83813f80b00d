/*
 * Common base for the download waiting screens. It takes the online process use case from the base
 * class and registers the Back, Exit and error-popup commands. It always passes
 * SkipBackState.AlwaysSkip, together with the caller's file path, to ESetupViewModelBase. The
 * popup shown on error is fixed at construction: it is the type the subclass passes in, adjusted
 * for ViewModelSettings.IsUluruLaunch.
 */
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common {
    /// <summary>
    ///　ドライバDL時の前準備画面ViewModelクラスです
    /// </summary>
    public class DownloadViewModelBase : ESetupViewModelBase {

        #region public property

        /// <summary>
        /// 前に画面に戻るボタンをクリックした際に呼ばれる処理
        /// </summary>
        public CommandExecutor BackToTopCommand { get; set; }

        public CommandExecutor ExitSetupCommand { get; set; }

        internal CommandExecutor ShowErrorPopupCommand { get; set; }

        #endregion public property

        #region protected property

        protected IESetupOnlineProcessUseCase MsOnlineProcessUseCase { get; }

        #endregion protected property

        /// <summary>
        /// クラス　初期化
        /// </summary>
        /// <param name="objectArgs">ゼロ配列</param>
        public DownloadViewModelBase(object[] objectArgs, PopupType popupType, [CallerFilePath] string caller = null) : base(objectArgs, SkipBackState.AlwaysSkip, caller) {
            this.MsOnlineProcessUseCase = base.ExtractAppUseCase<IESetupOnlineProcessUseCase>();

            this.BackToTopCommand = this.RegisterCommand(() => { base.BackToTop(); },
                                                         "BackToTopCommand",
                                                         ViewCommandType.BackToTop);

            // ErrorExitAction runs on the use case before the window is closed.
            this.ExitSetupCommand = this.RegisterCommand(() => {
                                     this.MsOnlineProcessUseCase.ErrorExitAction();
                                     base.CloseWindow();
                                     },
                                     "ExitSetupCommand",
                                     ViewCommandType.ExternalService);

            // Only these two error types have alternates. Under IsUluruLaunch,
            // PrinterInfoDownloadError becomes UluruPrinterInfoDownloadError and
            // UniqueDownloadError becomes UluruDownloadError; any other type is used unchanged.
            if (ViewModelSettings.IsUluruLaunch && popupType == PopupType.PrinterInfoDownloadError) {
                popupType = PopupType.UluruPrinterInfoDownloadError;
            } else if (ViewModelSettings.IsUluruLaunch && popupType == PopupType.UniqueDownloadError) {
                popupType = PopupType.UluruDownloadError;
            }
            // The lambda captures the popupType parameter, so it shows the remapped value.
            this.ShowErrorPopupCommand = this.RegisterCommand(() => {
                                                                  this.ShowPopupDialog(popupType);
                                                              },
                                                              "ShowErrorPopupCommand",
                                                              ViewCommandType.PopupOk);
        }
    }
}
