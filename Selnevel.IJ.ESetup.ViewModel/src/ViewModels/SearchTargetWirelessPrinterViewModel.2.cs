/*
 * Searches for the target printer over wireless LAN in a retry loop bounded by a startup token.
 * The token is cancelled after ViewModelSettings.TimeoutForNetworkPrinter, and the first success
 * ends the search.
 */
using System.Diagnostics.CodeAnalysis;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// 対象プリンター検索画面（ワイヤレス）ViewModel
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "analysis disable once InvalidXmlDocComment")]
    public class SearchTargetWirelessPrinterViewModel : SearchNetworkPrinterViewModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">引数</param>
        public SearchTargetWirelessPrinterViewModel(object[] objectArgs) : base(objectArgs)
        {
            this.StartupProcess = () =>
            {
                // 対象プリンター検索のキャンセル有無を確認し、次の処理に移行するか判定
                this.OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForNetworkPrinter);
                // The body runs before any cancellation check, so one search always happens. The
                // loop tests the token only after each attempt, so a long attempt may overrun the
                // timeout.
                do
                {
                    // ネットワークに接続されているプリンター（ワイヤレス）の検索を実施し、
                    // プリンターが見つかったら成功と判定しプリンター検索ルーティンを終える
                    if (MsConnectionUseCase.SearchTargetWifiLanPrinter() == ViewProcessResult.Success)
                    {
                        return ViewProcessResult.Success;
                    }
                } while (!this.IsStartupCancelledOrDisposed());

                // Returned once the token is cancelled or the view model is disposed without any
                // attempt succeeding.
                return ViewProcessResult.Failure;
            };
        }
    }
}
