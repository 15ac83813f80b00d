/*
 * Success page for the CLS connection step. On startup it reports success to the connection use
 * case and finishes at once, and the rest of the page behavior comes from
 * ConnectionSuccessViewModelBase.
 */
namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

    /// <summary>
    /// Step2 - CLSとの接続成功画面
    /// </summary>
    public class CLSConnectionSuccessViewModel : ConnectionSuccessViewModelBase
    {
        /// <summary>
        /// 初期化済みUSEカースの参照
        /// </summary>
        private readonly IESetupConnectionUseCase esUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLSConnectionSuccessViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">引数</param>
        public CLSConnectionSuccessViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            esUseCase = base.ExtractAppUseCase<IESetupConnectionUseCase>();
            StartupProcess = () =>
                                 {
                                     // Passing true records a successful CLS outcome on the
                                     // target, while CLSFailViewModel makes the same call with
                                     // false. The startup returns Completed whatever this call
                                     // does.
                                     esUseCase.SetClsSuccessOrFailureToTarget(true);
                                     return ViewProcessResult.Completed;
                                 };
        }
    }
}
