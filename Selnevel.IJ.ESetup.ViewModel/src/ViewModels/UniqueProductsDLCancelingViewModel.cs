/*
 * Supplies the popup for the canceled model-specific download screen. It uses UluruUniqueManual
 * when ViewModelSettings.IsUluruLaunch is set and UniqueManual otherwise; the rest of the screen's
 * behaviour comes from DLCancelingViewModelBase.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels {
    public class UniqueProductsDLCancelingViewModel : DLCancelingViewModelBase {

        /// <summary>
        /// クラス　初期化
        /// </summary>
        /// <param name="objectArgs">ゼロ配列</param>
        public UniqueProductsDLCancelingViewModel(object[] objectArgs) : base(objectArgs) {
            // The popup type is chosen each time the command runs, not once at construction.
            this.ShowCanceledPopupCommand = this.RegisterCommand(() => {
                                                                     this.ShowPopupDialog(ViewModelSettings.IsUluruLaunch ? PopupType.UluruUniqueDownloadCancel : PopupType.UniqueDownloadCancel);
                                                                 },
                                                                 "ShowCanceledPopupCommand",
                                                                 ViewCommandType.PopupOk);
        }
    }
}
