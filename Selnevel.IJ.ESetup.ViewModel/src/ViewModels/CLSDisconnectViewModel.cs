/*
 * Backs a pass-through screen that drops the direct link to the CLS printer and restores the
 * earlier wireless network, then moves on by itself.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// CLS直接接続解除画面
    /// </summary>
    public class CLSDisconnectViewModel : ESetupViewModelBase
    {
        private readonly IESetupConnectionUseCase esUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLSDisconnectViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">ObjectArg</param>
        public CLSDisconnectViewModel(object[] objectArgs)
                : base(objectArgs, SkipBackState.Enabled)
        {
            this.esUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            // The result of DisconnectClsAndReconnectAp becomes this screen's startup result; no
            // other work is done here.
            this.StartupProcess = new Func<object>(() =>
            {
                // CLSプリンタと繋がったものを切って、APへ接続するSSIDを復帰する
                return this.esUseCase.DisconnectClsAndReconnectAp();
            });
        }

        /// <inheritdoc />
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            // Navigation is automatic whatever that result was. This screen has no commands for
            // the user.
            this.AutoNavigateCommand.Execute();
        }
    }
}
