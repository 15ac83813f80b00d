using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// The WebTRLCLSViewModel for WT-02_1.
    /// </summary>
    public class WebTRLCLSViewModel : SearchCLSBackgroundViewModelBase
    {
        /// <summary>
        /// Creates new instance of the WebTRLCLSViewModel class.
        /// </summary>
        /// <param name="objectArgs">will be set by arguments section of frame tag in xaml</param>
        public WebTRLCLSViewModel(object[] objectArgs) : base(objectArgs)
        {
            StartupProcess = () =>
            {
                // Open WebTRL via Browser when navigate this page
                MsUseCase.OpenWebViaBrowser(nameof(WebTRLCLSViewModel));

                // Call StartPrinterDetection
                return DetectSpecificClsPrinter();
            };

            OpenWebManualCommand = RegisterCommand(() =>
            {
                // This reopens the same page from startup, in case the user closed the browser
                // window.
                MsUseCase.OpenWebViaBrowser(nameof(WebTRLCLSViewModel));
            }, nameof(OpenWebManualCommand), ViewCommandType.OpenLinkUrl);
        }

        /// <summary>
        /// Gets or sets CommandExecutor for OpenWebManual
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }
    }
}
