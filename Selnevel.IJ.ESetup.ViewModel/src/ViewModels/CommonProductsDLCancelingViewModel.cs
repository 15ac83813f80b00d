/*
 * Backs the download-canceling screen for product details. It reuses the shared canceling base and
 * only chooses which popup its cancel command shows.
 */
using System.Runtime.CompilerServices;

using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// ダウンロード実行中-ダウンロード操作中画面（製品詳細用）
    /// </summary>
    public class CommonProductsDLCancelingViewModel : DLCancelingViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommonProductsDLCancelingViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">ObjectArgs</param>
        public CommonProductsDLCancelingViewModel(object[] objectArgs)
                : base(objectArgs)
        {
            // ShowCanceledPopupCommand is inherited and is assigned here, after the base
            // constructor has run, so the CommonDownloadCancel popup is what this command shows.
            this.ShowCanceledPopupCommand = this.RegisterCommand(
                () => ShowPopupDialog(PopupType.CommonDownloadCancel),
                nameof(ShowCanceledPopupCommand),
                ViewCommandType.ShowPopup);
        }
    }
}
