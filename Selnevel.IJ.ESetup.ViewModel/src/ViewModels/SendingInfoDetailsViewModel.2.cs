using System.Diagnostics.CodeAnalysis;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// 利用情報送信設定画面ViewModel
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "analysis disable once InvalidXmlDocComment")]
    public sealed class SendingInfoDetailsViewModel : SendingInfoDetailsViewModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">画面引数</param>
        public SendingInfoDetailsViewModel(object[] objectArgs) : base(objectArgs)
        {
            // 【プライバシーポリシーのリンク選択時】
            OpenPrivacyPolicyCommand = RegisterCommand(
                () => EsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_PrivacyPolicy),
                nameof(OpenPrivacyPolicyCommand), ViewCommandType.Click);
            // 【「利用情報利用サービス」ダイアログの「詳細はこちら」のリンク選択時】
            OpenDetailServiceCommand = RegisterCommand(
                () => EsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_ServiceDetail),
                nameof(OpenDetailServiceCommand), ViewCommandType.Click);
            // 【「解析サービス」ダイアログの「詳細はこちら」のリンク選択時】
            OpenDetailAnalysisCommand = RegisterCommand(
                () => EsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_AnalysisDetail),
                nameof(OpenDetailAnalysisCommand), ViewCommandType.Click);
        }
    }
}
