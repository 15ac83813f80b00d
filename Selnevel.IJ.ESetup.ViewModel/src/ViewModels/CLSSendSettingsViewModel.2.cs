namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

    /// <summary>
    /// Step2 - CLSと通信話中：
    ///     CLSに対してSSIDとパスワードを送信、再起動を実施
    /// </summary>
    public class CLSSendSettingsViewModel : ESetupViewModelBase
    {
        /// <summary>
        /// 初期化済みUSEカースの参照
        /// </summary>
        private readonly IESetupConnectionUseCase esUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLSSendSettingsViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">引数</param>
        public CLSSendSettingsViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            // The use case holds the access point and password chosen on the connection page.
            esUseCase = base.ExtractAppUseCase<IESetupConnectionUseCase>();

            StartupProcess = () =>
                                 {
                                     // The SSID and password are sent to the printer, and the
                                     // printer is restarted. That outcome becomes the startup
                                     // result used before auto-navigation.
                                     return esUseCase.SendApInfoToPrinter();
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

            // The page always moves on after the send, so the next page must handle a failed
            // result.
            AutoNavigateCommand.Execute();
        }
    }
}
