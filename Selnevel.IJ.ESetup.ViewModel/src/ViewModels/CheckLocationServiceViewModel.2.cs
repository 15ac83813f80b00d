/*
 * Runs a location-service check step that takes no user input. Its startup delegate asks the
 * connection use case whether location service is denied, then reports Success. Once navigation
 * completes, the screen advances by itself. The two-argument base constructor pairs
 * SkipBackState.Skip with ExitButtonState.Invisible.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// ロケーションサービスチェック画面ViewModel
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "analysis disable once InvalidXmlDocComment")]
    public class CheckLocationServiceViewModel : ESetupViewModelBase
    {
        private readonly IESetupConnectionUseCase msUseCase;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">引数</param>
        public CheckLocationServiceViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Skip)
        {
            msUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();
            StartupProcess = () =>
            {
                // Success is returned whatever this query answers, so the startup outcome does not
                // vary with the location-service state.
                msUseCase.IsDeniedLocationService();
                return ViewProcessResult.Success;
            };
        }

        /// <summary>
        /// OnNavigated
        /// </summary>
        /// <returns>遷移完了通知</returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            AutoNavigateCommand.Execute();
        }
    }
}
