/*
 * Searches for the target USB printer on startup and checks whether at least one detected printer
 * is supported. It returns both results as the startup result, and on navigation it advances at
 * once without user input.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.ModelMappers;
using System.Linq;
using System.Threading.Tasks;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// This class is the ConnectionCheckForUSBPrinterViewModel.
    /// </summary>
    public class ConnectionCheckForUSBPrinterViewModel : ESetupViewModelBase
    {
        #region private variables
        private readonly IESetupConnectionUseCase esUseCase;
        #endregion

        #region ctor
        /// <summary>
        /// Initialize new instance of ConnectionCheckForUSBPrinterViewModel
        /// </summary>
        /// <param name="objectArgs">array of objects</param>
        public ConnectionCheckForUSBPrinterViewModel(object[] objectArgs) : base(objectArgs, backButtonState: SkipBackState.Skipped)
        {
            // The startup delegate uses this use case without a null check.
            esUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();

             this.StartupProcess = () =>
             {
                 // The search runs first, so DetectedAllPrinters is read after it returns.
                 var usbProcessResult = esUseCase.SearchTargetUsbPrinter();

                 // find enabled printer
                 var canBeSelectPrinter = esUseCase.DetectedAllPrinters.ToList().Exists(mp => !mp.IsUnsupported);

                 // The result is a two-element array: the USB search result at index 0 and the
                 // boolean at index 1.
                 return new object[]
                 {
                    usbProcessResult,
                    canBeSelectPrinter
                 };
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
            // Runs after the base navigation completes, so the page moves on without waiting for
            // the user.
            this.AutoNavigateCommand.Execute();
        }
        #endregion
    }
}
