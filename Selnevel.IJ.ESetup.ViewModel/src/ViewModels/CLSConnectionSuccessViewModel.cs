/*
 * Backs the success screen for the CLS connection. It reuses the shared success screen base and
 * only adds a startup step that marks the target printer as connected.
 */
using System;
using System.Runtime.CompilerServices;

using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// CLS接続成功画面
    /// </summary>
    public class CLSConnectionSuccessViewModel : ConnectionSuccessViewModelBase
    {
        private readonly IESetupConnectionUseCase esUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLSConnectionSuccessViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">ObjectArg</param>
        public CLSConnectionSuccessViewModel(object[] objectArgs)
                : base(objectArgs)
        {
            this.esUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();
            // Startup calls SetClsSuccessOrFailureToTarget(true), the counterpart of the failure
            // screen's false, and always reports Success.
            this.StartupProcess = new Func<object>(() =>
            {
                // CLSプリンターとの接続成功判定
                this.esUseCase.SetClsSuccessOrFailureToTarget(true);
                return ViewProcessResult.Success;
            });
        }
    }
}
