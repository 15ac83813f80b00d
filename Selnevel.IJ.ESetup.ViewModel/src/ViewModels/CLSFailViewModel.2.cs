/*
 * Failure page for the CLS connection. It offers only a close button, and its startup records a
 * failed CLS outcome on the use case before completing.
 */
namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

    /// <summary>
    /// CLS接続失敗ページ
    /// </summary>
    public class CLSFailViewModel : ESetupViewModelBase
    {
        /// <summary>
        /// 初期化済みUSEカースの参照
        /// </summary>
        private readonly IESetupConnectionUseCase esUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLSFailViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">引数</param>
        public CLSFailViewModel(object[] objectArgs)
            : base(objectArgs, exitState: ExitButtonState.CloseOnly)
        {
            esUseCase = base.ExtractAppUseCase<IESetupConnectionUseCase>();

            StartupProcess = () =>
                                 {
                                     // The false argument marks failure, while the success page
                                     // passes true. Completed is returned unconditionally, so this
                                     // page never reports a startup error.
                                     esUseCase.SetClsSuccessOrFailureToTarget(false);
                                     return ViewProcessResult.Completed;
                                 };
        }
    }
}
