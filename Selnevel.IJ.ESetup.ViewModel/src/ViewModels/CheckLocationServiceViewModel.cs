/*
 * Step 1 screen with no user input. Its startup process asks whether location service is denied
 * and always reports Success. Once navigation completes, it fires the automatic move to the next
 * screen.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>接続ガイドStep 1「位置情報サービスが設定されているかチェックする」を管理するクラス</summary>
    public class CheckLocationServiceViewModel : ESetupViewModelBase
    {
        private readonly IESetupConnectionUseCase msUseCase;

        #region コンストラクタ・初期化処理

        public CheckLocationServiceViewModel(object[] objectArgs)
            : base(objectArgs, skipOnBack: SkipBackState.PreviousSkip)
        {
            this.msUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            this.StartupProcess = () =>
            {
                // The answer is not used here, so a denied state does not hold the wizard on this
                // screen.
                this.msUseCase.IsDeniedLocationService();
                return ViewProcessResult.Success;
            };
        }

        #endregion

        #region ILifeCycle

        /// <inheritdoc/>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // ページ遷移後に自動で遷移
            this.AutoNavigateCommand.Execute();
        }

        #endregion        
    }
}
