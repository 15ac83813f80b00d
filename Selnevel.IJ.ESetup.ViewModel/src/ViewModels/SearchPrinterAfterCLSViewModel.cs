/*
 * Searches for the target Wi-Fi or LAN printer repeatedly until a search completes, the screen's
 * startup token is cancelled, or a configured timeout passes. After the base navigation, it always
 * navigates on automatically with the startup result.
 */
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// プリンタまで自動検出画面のViewModelクラス
    /// </summary>
    public class SearchPrinterAfterCLSViewModel : ESetupViewModelBase
    {
        #region アプリケーションUseCase

        /// <summary>
        /// プリンター検索のUseCase
        /// </summary>
        private readonly IESetupConnectionUseCase esUseCase;

        #endregion アプリケーションUseCase

        #region コンストラクタ

        /// <summary>引数の初期化処理をした 本クラスの新しいインスタンスを初期化</summary>
        /// <param name="objectArgs">UC間やWindowで渡す引数</param>
        public SearchPrinterAfterCLSViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Show)
        {
            this.StartupProcess = () =>
            {
                // The configured timeout cancels the startup token, which is what eventually ends
                // the loop below.
                this.OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForPrinterSearchAfterCLS);

                // As a do-while, at least one search always runs even when the token is already
                // cancelled.
                do
                {
                    ViewProcessResult processResult = this.esUseCase.SearchTargetWifiLanPrinterAfterCLS();

                    if (processResult == ViewProcessResult.COMPLETE)
                    {
                        return processResult;
                    }
                }
                while (!this.IsStartupCancelledOrDisposed());

                // Reached only when cancellation, timeout or disposal stopped the loop before any
                // search completed.
                return ViewProcessResult.CANCEL;
            };

            // Assigning after the lambda is fine, because the lambda reads the field only when the
            // startup process runs.
            this.esUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();
        }

        #endregion コンストラクタ

        #region メソッド

        /// <summary>
        /// 子のUCが読み込まれた時点のイベント
        /// </summary>
        /// <returns>java的なTask構造体</returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(continueOnCapturedContext: false);
            this.AutoNavigateCommand.Execute();
        }

        #endregion メソッド
    }
}
