/*
 * Searches over the wired LAN until a supported, wired-connected printer turns up, or until the
 * view model is disposed or the startup token is cancelled by the network timeout. Before
 * automatic navigation it checks that same condition again.
 */
using System.Linq;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public class SearchWiredPrinterViewModel : SearchNetworkPrinterViewModelBase
    {
        public SearchWiredPrinterViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            this.StartupProcess = () =>
            {
                this.OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForNetworkPrinter);

                // Each pass repeats the full search. An Aborted pass never counts as success, even
                // if the detected list already holds a matching printer, and the loop ends with
                // Cancel once the token fires.
                do
                {
                    var result = this.MsConnectionUseCase.SearchWiredLanPrinters(this.OnStartupCancelToken);
                    if (result != ViewProcessResult.Aborted &&
                        this.MsConnectionUseCase.DetectedAllPrinters.ToList().Exists(mp => !mp.IsUnsupported && mp.IsWiredLanConnected))
                    {
                        return ViewProcessResult.Success;
                    }
                }
                while (!this.IsStartupCancelledOrDisposed());

                return ViewProcessResult.Cancel;
            };

            this.PreAutoNavigateProcess = () =>
            {
                return
                    this.MsConnectionUseCase.DetectedAllPrinters.ToList().Exists(mp => !mp.IsUnsupported && mp.IsWiredLanConnected);
            };
        }
    }
}
