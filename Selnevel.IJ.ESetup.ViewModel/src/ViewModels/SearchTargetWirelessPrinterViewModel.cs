/*
 * Step 2 wireless screen. Its startup process repeats the use case's wireless printer search until
 * an attempt succeeds, returning Success. It returns Fail once the startup is cancelled or
 * disposed.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>Step2「Wirelessで接続」で、この画面を起動する時点で使えるモデル候補を検索し、</summary>
    /// <remarks>対象機種を検索する画面</remarks>
    public class SearchTargetWirelessPrinterViewModel : SearchNetworkPrinterViewModelBase
    {
        #region コンストラクタ・初期化処理

        /// <summary>コンストラクタ</summary>
        /// <param name="objectArgs">引数</param>
        public SearchTargetWirelessPrinterViewModel(object[] objectArgs)
            :base(objectArgs)
        {
            this.StartupProcess = () =>
            {
                // This schedules cancellation after the network printer timeout, which is the only
                // bound on the retries below.
                this.OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForNetworkPrinter);

                // The do-while guarantees at least one wireless search even when the token is
                // already cancelled.
                do
                {
                    if (this.MsConnectionUseCase.SearchTargetWifiLanPrinter() == ViewProcessResult.Success)
                    {
                        return ViewProcessResult.Success;
                    }
                }
                while (this.IsStartupCancelledOrDisposed() == false);

                return ViewProcessResult.Fail;
            };
        }
        #endregion
    }
}
