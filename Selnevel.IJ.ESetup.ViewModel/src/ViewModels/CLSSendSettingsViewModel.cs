/*
 * Backs a pass-through screen that sends the access point information to the CLS printer during
 * startup, then moves on without user input.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// CLS情報送信
    /// </summary>
    public class CLSSendSettingsViewModel : ESetupViewModelBase
    {
        private readonly IESetupConnectionUseCase esUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLSSendSettingsViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">ObjectArg</param>
        public CLSSendSettingsViewModel(object[] objectArgs)
                : base(objectArgs, SkipBackState.Enabled)
        {
            this.esUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            // The value from SendApInfoToPrinter is returned unchanged as the startup result.
            this.StartupProcess = new Func<object>(() =>
            {
                // AP情報をCLSに送信
                return this.esUseCase.SendApInfoToPrinter();
            });
        }

        /// <inheritdoc />
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            // Auto-navigation runs after every visit, whatever the send result.
            this.AutoNavigateCommand.Execute();
        }
    }
}
