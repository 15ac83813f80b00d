/*
 * Searches for the target printer over USB and also reports whether any supported printer has been
 * detected. Both values are returned together as the startup result, and the screen then always
 * navigates on automatically.
 */
using System.Linq;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>接続状態確認中画面のViewModelクラス</summary>
    public class ConnectionCheckForUSBPrinterViewModel : ESetupViewModelBase
    {
        #region アプリケーションUseCase

        /// <summary>接続状態確認UseCase</summary>
        private readonly IESetupConnectionUseCase esUseCase;

        #endregion アプリケーションUseCase

        #region コンストラクタ

        /// <summary>引数の初期化処理をした<see cref="ConnectionCheckForUSBPrinterViewModel" />クラスの新しいインスタンスを初期化</summary>
        /// <param name="objectArgs">UC間やWindowで渡す引数</param>
        public ConnectionCheckForUSBPrinterViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Show, ExitButtonState.Hide)
        {
            this.esUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            this.StartupProcess = () =>
            {
                ViewProcessResult usbProcessResult = this.esUseCase.SearchTargetUsbPrinter();

                // This is true when at least one printer in the use case's detected list lacks the
                // IsUnsupported flag.
                bool isDetectedWifiLanPrinter = this.esUseCase.DetectedAllPrinters.ToList().Exists(mp => !mp.IsUnsupported);

                // The result is a two-element array in a fixed order: the USB search result first,
                // then the detected flag.
                return new object[] { usbProcessResult, isDetectedWifiLanPrinter };
            };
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
