using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// ESetup    WelcomeViewModel
    /// </summary>
    public sealed class WelcomeViewModel
                : ESetupViewModelBase
    {
        #region variables
        /// <summary>
        /// the instance of use case
        /// </summary>
        private readonly IESetupMyPreparationUseCase esUseCase;
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="WelcomeViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">The argument.</param>
        public WelcomeViewModel(object[] objectArgs)
            : base(objectArgs, ExitButtonState.WebManual)
        {
            this.esUseCase = this.ExtractAppUseCase<IESetupMyPreparationUseCase>();
            // These run only when leaving the welcome screen toward the next one, so firewall
            // registration and the device list are ready before any search; the step always
            // reports success.
            this.PreNextProcess = () =>
                     {
                        this.esUseCase.RegisterFirewallUnblock();
                        this.esUseCase.LoadSupportedDeviceList();
                         return true;
                     };
        }
        #endregion
    }
}
