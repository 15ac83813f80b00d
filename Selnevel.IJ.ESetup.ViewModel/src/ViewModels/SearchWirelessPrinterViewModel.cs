/*
 * Repeatedly searches over Wi-Fi until a supported printer connected in infrastructure mode is
 * detected. It gives up with Cancel once the startup token passes the network timeout or the view
 * model is disposed.
 */
using System.Linq;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// B001 無線LAN探索中
    /// </summary>
    public class SearchWirelessPrinterViewModel : SearchNetworkPrinterViewModelBase
    {
        public SearchWirelessPrinterViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            this.StartupProcess = () =>
            {
                this.OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForNetworkPrinter);

                // An Aborted pass is never treated as success, even if a matching printer is
                // already in the detected list; PreAutoNavigateProcess checks the same match again
                // before automatic navigation.
                do
                {
                    var result = this.MsConnectionUseCase.SearchWifiLanPrinters(this.OnStartupCancelToken);
                    if (result != ViewProcessResult.Aborted &&
                        this.MsConnectionUseCase.DetectedAllPrinters.ToList().Exists(mp => !mp.IsUnsupported && mp.IsWifiInfraConnected))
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
                    this.MsConnectionUseCase.DetectedAllPrinters.ToList().Exists(mp => !mp.IsUnsupported && mp.IsWifiInfraConnected);
            };
        }
    }
}
