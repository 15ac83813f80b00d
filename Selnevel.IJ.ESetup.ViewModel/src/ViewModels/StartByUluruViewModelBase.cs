/*
 * Base for screens used in ULURU launch mode. Only when IsUluruLaunch is true does the constructor
 * run the startup check, which shows a failing result and closes the window. Only when the check
 * passes does it then register the firewall unblock and load the supported device list. It passes
 * SkipBackState.PreviousSkip to the base.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// ULURU起動用ViewModelの基底クラス
    /// </summary>
    public abstract class StartByUluruViewModelBase : ESetupViewModelBase
    {
        /// <summary>
        /// This is assigned only in ULURU launch mode and stays null otherwise.
        /// </summary>
        private IESetupMyPreparationUseCase myPreparationUseCase;

        public StartByUluruViewModelBase(object[] objectArgs)
            : base(
                  objectArgs,
                  skipOnBack: SkipBackState.PreviousSkip
            )
        {
            if (ViewModelSettings.IsUluruLaunch == true)
            {
                // 準備
                this.myPreparationUseCase = this.ExtractAppUseCase<IESetupMyPreparationUseCase>();

                var errorType = this.myPreparationUseCase.StartupCheck_Uluru();
                // None means the check passed; any other value is the message box to show.
                if (errorType != MessageBoxType.Empty)
                {
                    this.ShowMessageBox(errorType);
                    this.CloseWindow();
                    return;
                }

                this.myPreparationUseCase.RegisterFirewallUnblock();

                this.myPreparationUseCase.LoadSupportedDeviceList();
            }
        }
    }
}
