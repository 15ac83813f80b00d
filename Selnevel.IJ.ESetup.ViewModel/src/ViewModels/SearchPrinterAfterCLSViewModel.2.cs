/*
 * Keeps searching for the target Wi-Fi or LAN printer after CLS until a search succeeds, the
 * startup token is cancelled by the configured timeout, or the page is disposed. On navigation it
 * then advances automatically.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.ModelMappers;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System.Threading.Tasks;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// This class is the SearchPrinterAfterCLSViewModel.
    /// </summary>
    public class SearchPrinterAfterCLSViewModel : ESetupViewModelBase
    {
        #region private variables
        private readonly IESetupConnectionUseCase esUseCase;
        #endregion

        #region ctor
        /// <summary>
        /// Initialize new instance of SearchPrinterAfterCLSViewModel
        /// </summary>
        /// <param name="objectArgs">array of objects</param>
        public SearchPrinterAfterCLSViewModel(object[] objectArgs) : base(objectArgs, skipBackState: SkipBackState.Skipped)
        {
            // The startup loop calls this use case without a null check.
            esUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();

            this.StartupProcess = () =>
            {
                // The timeout counts from when the startup delegate begins, not from page
                // creation.
                OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForPrinterSearchAfterCLS);

                // This initial value is always overwritten by the first search, which the do-while
                // loop runs at least once, even when the page is already cancelled.
                var process = ViewProcessResult.NoPrinterDetected;

                do
                {
                    // Step.1
                    process = esUseCase.SearchTargetWifiLanPrinterAfterCLS();

                    // Step.2
                    if (process == ViewProcessResult.Succeed)
                    {
                        // Only Succeed stops the loop early; any other result starts another
                        // search.
                        return process;
                    }
                }
                while (!this.IsStartupCancelledOrDisposed());

                // Returns NoPrinterDetected whatever the last search returned, for example when it
                // failed for another reason.
                return ViewProcessResult.NoPrinterDetected;
            };
        }
        #endregion

        #region overrides
        /// <summary>
        /// OnNavigatedAsync
        /// </summary>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            // Advances automatically once the base navigation completes, whatever the search
            // returned.
            this.AutoNavigateCommand.Execute();
        }
        #endregion
    }
}
