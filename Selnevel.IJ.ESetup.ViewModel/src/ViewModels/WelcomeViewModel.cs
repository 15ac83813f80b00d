/*
 * Runs the first step of the wizard: when the user moves past it, the firewall notification
 * unblock is registered and then the supported device list is loaded.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels {
    /// <summary>
    /// 前提知識確認画面ViewModelクラスです
    /// </summary>
    public sealed class WelcomeViewModel : ESetupViewModelBase {

        private readonly IESetupMyPreparationUseCase esUseCase;

        /// <summary>
        /// 前提知識確認画面の初期化
        /// </summary>
        /// <param name="objectArgs">ゼロ配列</param>
        public WelcomeViewModel(object[] objectArgs) : base(objectArgs, ExitButtonState.SetupCancel) {
            this.esUseCase = base.ExtractAppUseCase<IESetupMyPreparationUseCase>();
            // Runs when the user moves past this step. It always returns true, since the outcome
            // of neither call is checked; the firewall registration is done before the device list
            // is loaded.
            this.PreNextProcess = () => {
                                      // FW通知のブロック解除登録
                                      this.esUseCase.RegisterFirewallUnblock();

                                      // 機種一覧読み込み
                                      this.esUseCase.LoadSupportedDeviceList();

                                      return true;
                                  };
        }

    }
}
