/*
 * CN variant of the privacy screen. It binds the three link commands declared by
 * SendingInfoDetailsViewModelBase to the CN privacy policy, service detail and analysis detail
 * pages, each opened in the browser through the base's EsUseCase.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>「プライバシーポリシー」(CN機種用)をブラウザで開くためのクラス</summary>
    public sealed class SendingInfoDetailsForCNViewModel : SendingInfoDetailsViewModelBase
    {
        #region コンストラクタ・初期化処理

        /// <summary>コンストラクタ</summary>
        /// <param name="objectArgs">引数</param>
        public SendingInfoDetailsForCNViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            // Each command differs from the non-CN screen only in the WebManualPrivacyPolicyType
            // member it passes to OpenWebViaBrowser.
            this.OpenPrivacyPolicyCommand = this.RegisterCommand(
                () => this.EsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_PrivacyPolicyCN), ViewCommandType.HomeMainDisable);

            this.OpenDetailServiceCommand = this.RegisterCommand(
                () => this.EsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_ServiceDetailCN), ViewCommandType.HomeMainDisable);

            this.OpenDetailAnalysisCommand = this.RegisterCommand(
                () => this.EsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_AnalysisDetailCN), ViewCommandType.HomeMainDisable);
        }
        #endregion
    }
}
