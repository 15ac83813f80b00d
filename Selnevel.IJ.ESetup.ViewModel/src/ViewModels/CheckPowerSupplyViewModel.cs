/*
 * Backs the check-the-printer-power screen. Its only action opens the web manual, and its next
 * step is chosen from the Wi-Fi adapter state.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System.Runtime.CompilerServices;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// プリンターの電源確認
    /// </summary>
    public class CheckPowerSupplyViewModel : ESetupViewModelBase
    {
        private readonly IESetupConnectionUseCase esUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckPowerSupplyViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">ObjectArg</param>
        public CheckPowerSupplyViewModel(object[] objectArgs)
                : base(objectArgs, ExitButtonState.Enabled)
        {
            this.esUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            // The class name is the string passed to choose which manual page opens.
            this.OpenWebManualCommand = this.RegisterCommand(
                () => this.esUseCase.OpenWebViaBrowser(nameof(CheckPowerSupplyViewModel)),
                nameof(OpenWebManualCommand),
                ViewCommandType.OpenWebBrowser);

            // 遷移処理 （Wi-Fi NICの状態を確認し、その結果で遷移先を決める）
            this.PreNextProcess = () =>
            {
                // CheckNicState refreshes the adapter state first, so the LatestWifiNicState
                // returned below is current and not left over from an earlier check. The returned
                // value becomes this step's result.
                this.esUseCase.CheckNicState();
                return this.esUseCase.LatestWifiNicState;
            };
        }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }
    }
}
