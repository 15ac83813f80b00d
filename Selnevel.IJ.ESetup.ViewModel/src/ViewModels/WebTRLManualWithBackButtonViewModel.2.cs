using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// This class is the WebTRLManualWithBackButtonViewModel.
    /// </summary>
    public class WebTRLManualWithBackButtonViewModel : ESetupViewModelBase
    {
        #region private variables
        private readonly IESetupConnectionUseCase esUseCase;
        #endregion

        #region ctor
        /// <summary>
        /// Initialize new instance of WebTRLManualWithBackButtonViewModel
        /// </summary>
        /// <param name="objectArgs">array of objects</param>
        public WebTRLManualWithBackButtonViewModel(object[] objectArgs) : base(objectArgs, ExitButtonState.CommonExit)
        {
            esUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();
            this.StartupProcess = () =>
            {
                // Open WebTRL via Browser when navigate this page
                esUseCase.OpenWebViaBrowser(nameof(WebTRLManualWithBackButtonViewModel));
                return true;
            };

            OpenWebManualCommand = RegisterCommand(() =>
            {
                // The key passed here is the class name, so it must match the key used at startup
                // to reopen the same page.
                esUseCase.OpenWebViaBrowser(nameof(WebTRLManualWithBackButtonViewModel));
            }, nameof(OpenWebManualCommand), ViewCommandType.OpenLinkUrl);

            this.PreNextProcess = () =>
            {
                // Next is blocked until a target printer exists; it may have been set while the
                // user followed the web guide.
                return esUseCase.TargetPrinter != null ? true : false;
            };
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets CommandExecutor for OpenWebManual
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }
        #endregion
    }
}
