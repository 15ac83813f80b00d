/*
 * Printer power check page that offers only a close button. It exposes one command, which asks the
 * connection use case to open a web manual in the browser.
 */
namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

    /// <summary>
    /// プリンター電源確認
    /// </summary>
    public class CheckPowerSupplyViewModel : ESetupViewModelBase
    {
        /// <summary>
        /// 初期化済みUSEカースの参照
        /// </summary>
        private readonly IESetupConnectionUseCase esUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckPowerSupplyViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">引数</param>
        public CheckPowerSupplyViewModel(object[] objectArgs)
            : base(objectArgs, exitState: ExitButtonState.CloseOnly)
        {
            esUseCase = base.ExtractAppUseCase<IESetupConnectionUseCase>();
            // Registered with ViewCommandType.OpenWebManual. The action passes a fixed string
            // argument to OpenWebViaBrowser and does nothing else, so anything that happens after
            // the browser opens is left to the use case and the base class.
            OpenWebManualCommand = RegisterCommand(
                () =>
                    {
                        esUseCase.OpenWebViaBrowser("CheckPowerSupplyViewModel");
                    },
                nameof(OpenWebManualCommand),
                ViewCommandType.OpenWebManual);
        }

        /// <summary>
        /// Webマニュアルを開く
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }
    }
}
