/// <summary>
/// Step 1のサブページ制御namespace
/// </summary>
namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.ESetup.ViewModel.Properties;
    using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

    /// <summary>
    /// 共通製品のダウンロード中止中のViewModel
    /// </summary>
    public class CommonProductsDLCancelingViewModel : DLCancelingViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommonProductsDLCancelingViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">引数</param>
        public CommonProductsDLCancelingViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            // The command shows the download-cancelled popup. It is registered as
            // SkipBackToCashedPage, so this canceling page is skipped when going back.
            ShowCanceledPopupCommand = RegisterCommand(
                () =>
                    {
                        ShowPopupDialog(PopupType.CommonDownloadCancel);
                    },
                nameof(ShowCanceledPopupCommand),
                ViewCommandType.SkipBackToCashedPage);
        }
    }
}
