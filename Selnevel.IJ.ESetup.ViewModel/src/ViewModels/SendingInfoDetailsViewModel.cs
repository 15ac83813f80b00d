/*
 * Standard privacy screen. It binds the three link commands from SendingInfoDetailsViewModelBase
 * to the privacy policy, service detail and analysis detail pages through the base's EsUseCase.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>「プライバシーポリシー」をブラウザで開くためのクラス</summary>
    public sealed class SendingInfoDetailsViewModel : SendingInfoDetailsViewModelBase
    {
        #region コンストラクタ・初期化処理

        /// <summary>コンストラクタ</summary>
        /// <param name="objectArgs">引数</param>
        public SendingInfoDetailsViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            // The CN screen uses the same commands with the CN members of
            // WebManualPrivacyPolicyType.
            this.OpenPrivacyPolicyCommand = this.RegisterCommand(
                () => this.EsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_PrivacyPolicy), ViewCommandType.HomeMainDisable);

            this.OpenDetailServiceCommand = this.RegisterCommand(
                () => this.EsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_ServiceDetail), ViewCommandType.HomeMainDisable);

            this.OpenDetailAnalysisCommand = this.RegisterCommand(
                () => this.EsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_AnalysisDetail), ViewCommandType.HomeMainDisable);
        }
        #endregion
    }
}
