/*
 * Waiting step that asks for the wireless-setup key to be prepared. Its startup work, handed to
 * the base class, is a search for a specific printer, and the result of that search is returned as
 * the step's result.
 */
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels {
    /// <summary>
    /// WCキーの用意依頼画面ViewModelクラスです。
    /// </summary>
    public class WCKeyPushInstructionViewModel : SearchCLSBackgroundViewModelBase {

        /// <summary>
        /// クラス　初期化
        /// </summary>
        /// <param name="objectArgs">ゼロ配列</param>
        public WCKeyPushInstructionViewModel(object[] objectArgs) : base(objectArgs) {
            this.StartupProcess = () => {
                                      return base.DetectSpecificClsPrinter();
                                  };
        }
    }
}
