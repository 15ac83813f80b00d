/*
 * Step 2 screen for the path where location service is on and printer information has not been
 * checked before. It adds only a navigation handler to PrinterInfoDLViewModelBase. The handler
 * reads the last recorded process result from ActivityHistory, shows the error popup on anything
 * but Success, and otherwise navigates automatically.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using CommonViewModel = Selnevel.IJ.Common.ViewModel.Base.CommonViewModel;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>接続ガイドStep2「プリンター情報を確認した事がない場合（位置情報サービスONでプリンター情報DLに遷移した場合）」を管理するクラス</summary>
    public class PrinterInfoDLAfterCLSInductionNoContinueViewModel : PrinterInfoDLViewModelBase
    {
        #region コンストラクタ・初期化処理

        public PrinterInfoDLAfterCLSInductionNoContinueViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
        #endregion

        #region ILifeCycle

        /// <inheritdoc/>
        public override async Task OnNavigatedAsync()
        {
            // LastProcessAsClone is read only after the base handler finishes. Only
            // ViewProcessResult.Success counts as success, so Fail or any other value takes the
            // error branch.
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // Step2「位置情報サービスの確認.3)位置情報サービスがON」では、ネットワークエラー以外でプリンター情報ダウンロード失敗時に継続できないようにする
            // ↓If条件「go to C」
            // [A]プリンター情報DL画面に遷移する
            if(!ActivityHistory.LastProcessAsClone.ProcessResult.Equals(ViewProcessResult.Success))
            {
                // プリンター情報DL失敗→エラーポップアップを表示し、Home画面に遷移させる
                this.ShowErrorPopupCommand.Execute();
            }
            else
            {
                // ページ遷移後に自動で遷移
                this.AutoNavigateCommand.Execute();
            }
        }
        #endregion
    }
}
