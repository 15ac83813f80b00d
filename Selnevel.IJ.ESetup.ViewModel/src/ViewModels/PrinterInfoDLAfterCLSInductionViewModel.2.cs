/*
 * Gates automatic advancement on the last recorded process result. After base navigation handling,
 * a non-Success result raises the error popup instead of moving on.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// プリンタ情報のダウンロード画面ViewModel（Settings）
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "analysis disable once InvalidXmlDocComment")]
    public class PrinterInfoDLAfterCLSInductionViewModel : PrinterInfoDLViewModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">Navigate引数</param>
        public PrinterInfoDLAfterCLSInductionViewModel(object[] objectArgs) : base(objectArgs)
        {
        }

        /// <summary>
        /// OnNavigated
        /// </summary>
        /// <returns>遷移完了通知</returns>
        public override async Task OnNavigatedAsync()
        {
            // The result check runs only after the base handling completes, possibly off the
            // captured context because of ConfigureAwait(false).
            await base.OnNavigatedAsync().ConfigureAwait(false);
            // ここでポップアップ云々の判定は不要。この画面の前のPrinterInfoDLで判定済み。
            if (!(ActivityHistory.LastProcessAsClone.ProcessResult.Equals(ViewProcessResult.Success)))
            {
                ShowErrorPopupCommand.Execute();
                // The early return keeps AutoNavigateCommand from firing once the error popup is
                // requested.
                return;
            }

            AutoNavigateCommand.Execute();
        }
    }
}
