using System.Diagnostics.CodeAnalysis;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// CN向け 利用情報送信設定画面ViewModel
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "analysis disable once InvalidXmlDocComment")]
    public sealed class SendingInfoDetailsForCNViewModel : SendingInfoDetailsViewModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">画面引数</param>
        public SendingInfoDetailsForCNViewModel(object[] objectArgs) : base(objectArgs)
        {
            // 【プライバシーポリシーのリンク選択時】
            OpenPrivacyPolicyCommand = RegisterCommand(
                () => EsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_PrivacyPolicyCN),
                nameof(OpenPrivacyPolicyCommand), ViewCommandType.Click);
            // 【「利用情報利用サービス」ダイアログの「詳細はこちら」のリンク選択時】
            OpenDetailServiceCommand = RegisterCommand(
                () => EsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_ServiceDetailCN),
                nameof(OpenDetailServiceCommand), ViewCommandType.Click);
            // 【「解析サービス」ダイアログの「詳細はこちら」のリンク選択時】
            OpenDetailAnalysisCommand = RegisterCommand(
                () => EsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_AnalysisDetailCN),
                nameof(OpenDetailAnalysisCommand), ViewCommandType.Click);
        }
    }
}
