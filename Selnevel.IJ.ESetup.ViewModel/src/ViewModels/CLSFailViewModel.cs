/*
 * Backs the screen shown when connecting through the CLS printer fails. Startup marks the target
 * printer as failed, and the user chooses between another connection method and Wi-Fi.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using System;
using System.Runtime.CompilerServices;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// CLS失敗結果画面
    /// </summary>
    public class CLSFailViewModel : ESetupViewModelBase
    {
        private readonly IESetupConnectionUseCase esUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLSFailViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">ObjectArg</param>
        public CLSFailViewModel(object[] objectArgs)
                : base(objectArgs, ExitButtonState.Enabled)
        {
            this.esUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            // Startup records the failure on the target printer through
            // SetClsSuccessOrFailureToTarget(false), and always reports Success.
            this.StartupProcess = new Func<object>(() =>
            {
                // CLS接続失敗を対象プリンターに設定
                this.esUseCase.SetClsSuccessOrFailureToTarget(false);

                return ViewProcessResult.Success;
            });

            // Both commands run the same GoToNext; they differ only in the name they are
            // registered under.
            this.OtherConnectIFCommand = this.RegisterCommand(
                () => this.GoToNext(),
                nameof(OtherConnectIFCommand),
                ViewCommandType.Normal);
            this.WifiConnectCommand = this.RegisterCommand(
                () => this.GoToNext(),
                nameof(WifiConnectCommand),
                ViewCommandType.Normal);
        }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor OtherConnectIFCommand { get; set; }

        /// <summary>
        /// Gets or sets コマンド<see cref="CommandExecutor"/>
        /// </summary>
        public CommandExecutor WifiConnectCommand { get; set; }
    }
}
