using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// This class is the WebTRLManualViewModel.
    /// </summary>
    public class WebTRLManualViewModel : ESetupViewModelBase
    {
        #region private variables
        private readonly IESetupConnectionUseCase esUseCase;
        #endregion

        #region ctor
        /// <summary>
        /// Initialize new instance of WebTRLManualViewModel
        /// </summary>
        /// <param name="objectArgs">array of objects</param>
        public WebTRLManualViewModel(object[] objectArgs) : base(objectArgs, ExitButtonState.CommonExit)
        {
            esUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();
            this.StartupProcess = () =>
            {
                // Open WebTRL via Browser when navigate this page
                esUseCase.OpenWebViaBrowser(nameof(WebTRLManualViewModel));
                return true;
            };

            OpenWebManualCommand = RegisterCommand(() =>
            {
                // The button uses the same key as startup, so the same page opens again.
                esUseCase.OpenWebViaBrowser(nameof(WebTRLManualViewModel));
            }, nameof(OpenWebManualCommand), ViewCommandType.OpenLinkUrl);

            this.PreNextProcess = () =>
            {
                // Moving forward requires a target printer; when none exists, the user stays on
                // this page.
                return esUseCase.TargetPrinter != null ? true : false;
            };
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets CommandExecutor for OpenWebManual
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }

        /// <summary>
        /// Default BackButtonVisibility
        /// </summary>
        protected bool DefaulBackButtonVisibility { get; set; }
        #endregion
    }
}
