/*
 * Step 2 wired LAN screen. Its startup process repeats the use case's wired printer search until
 * an attempt succeeds, returning Success. It returns Fail once the startup is cancelled or
 * disposed.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>Step2「Wired LANで接続」で、この画面を起動する時点で使えるモデル候補を検索し、</summary>
    /// <remarks>対象機種を検索する画面</remarks>
    public class SearchTargetWiredPrinterViewModel : SearchNetworkPrinterViewModelBase
    {
        #region コンストラクタ・初期化処理

        /// <summary>コンストラクタ</summary>
        /// <param name="objectArgs">引数</param>
        public SearchTargetWiredPrinterViewModel(object[] objectArgs)
            :base(objectArgs)
        {
            this.StartupProcess = () =>
            {
                // This arms the startup token to cancel after the configured network printer
                // timeout, which bounds the retry loop below.
                this.OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForNetworkPrinter);

                // The do-while makes at least one search attempt even if the token is already
                // cancelled.
                do
                {
                    if (this.MsConnectionUseCase.SearchTargetWiredLanPrinter() == ViewProcessResult.Success)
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
