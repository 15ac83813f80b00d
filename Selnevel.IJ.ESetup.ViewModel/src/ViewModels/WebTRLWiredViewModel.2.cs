using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// This class is the WebTRLWiredViewModel.
    /// </summary>
    public class WebTRLWiredViewModel : ESetupViewModelBase
    {
        #region private variables
        private readonly IESetupConnectionUseCase esUseCase;
        #endregion

        #region ctor
        /// <summary>
        /// Initialize new instance of WebTRLWiredViewModel
        /// </summary>
        /// <param name="objectArgs">array of objects</param>
        public WebTRLWiredViewModel(object[] objectArgs) : base(objectArgs, ExitButtonState.CommonExit)
        {
            esUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();
            this.StartupProcess = () =>
            {
                // Open WebTRL via Browser when navigate this page
                esUseCase.OpenWebViaBrowser(nameof(WebTRLWiredViewModel));
                return true;
            };

            OpenWebManualCommand = RegisterCommand(() =>
            {
                // This uses the same key as startup, so the same page reopens if the user closed
                // the browser.
                esUseCase.OpenWebViaBrowser(nameof(WebTRLWiredViewModel));
            }, nameof(OpenWebManualCommand), ViewCommandType.OpenLinkUrl);

            this.PreNextProcess = () =>
            {
                // Moving forward is allowed only once a target printer has been set.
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
