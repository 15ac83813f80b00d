namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

    /// <summary>
    /// Step2 - CLSと切断処理中
    /// </summary>
    public class CLSDisconnectViewModel : ESetupViewModelBase
    {
        /// <summary>
        /// 初期化済みUSEカースの参照
        /// </summary>
        private readonly IESetupConnectionUseCase esUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLSDisconnectViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">引数</param>
        public CLSDisconnectViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            // The use case supplies the step that drops the printer link and reconnects the PC.
            esUseCase = base.ExtractAppUseCase<IESetupConnectionUseCase>();

            StartupProcess = () =>
                                 {
                                     // The disconnect result becomes the page's startup result.
                                     return esUseCase.DisconnectClsAndReconnectAp();
                                 };
        }

        /// <summary>
        /// 画面遷移後の処理
        /// </summary>
        /// <returns>
        /// プロセス実行結果
        /// </returns>
        public override async System.Threading.Tasks.Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // This page has no user input and always moves on after startup, whatever the result.
            AutoNavigateCommand.Execute();
        }
    }
}
