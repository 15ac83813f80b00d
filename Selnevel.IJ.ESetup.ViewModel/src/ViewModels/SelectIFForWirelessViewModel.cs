/*
 * Chooses between Wi-Fi Direct and Wi-Fi infrastructure before any printer is selected. Direct is
 * recorded in the use case and navigates on at once. Infrastructure first checks the network
 * adapters; it then either goes to the next screen with data from PreNextProcessForSelectInfra or
 * shows an adapter popup, which the Back-type close command hides. The selection is kept as view
 * state, with Infra as its default.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// 無線LAN設定方法ﾀﾌﾞ(F6x00)
    /// </summary>
    /// <remarks>
    /// ﾌﾟﾘﾝﾀを選択していない状態の無線IF選択を行う(Direct or Infra)。
    /// </remarks>
    public class SelectIFForWirelessViewModel : ESetupViewModelBase
    {
        //
        // 機能概説： ViewModelクラスの初期化を行います。
        // 補足： -
        // 
        // 機能ID : -
        // 
        // 
        // </summary>
        // <param name="objectArgs">遷移元から渡されるパラメータ</param>
        public SelectIFForWirelessViewModel(object[] objectArgs) : base(objectArgs, ExitButtonState.CloseStep)
        {
            // The use case is looked up once here and then used by every command and by
            // PreNextProcessForSelectInfra.
            this.esUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            this.NextButtonCommand = this.RegisterCommand(()=> 
            {
                // Only Direct is handled specially; every other value of SelectedWifiIF takes the
                // infrastructure path.
                if(this.SelectedWifiIF == ConnectWifiIF.Direct)
                {
                    // WiFi-Direct
                    this.esUseCase.SelectedIF = ConnectAllIF.WifiDirect;
                    this.InnerGotoNextCommand.Execute();
                }
                else
                {
                    // WiFi-Infra
                    this.PrepareForNavigate();
                    this.esUseCase.CheckNicState();

                    // Either a connected Wi-Fi adapter or a connected wired adapter lets
                    // infrastructure setup continue; the use case's SelectedIF is not changed on
                    // this path.
                    if (this.esUseCase.LatestWifiNicState == WifiNicState.Connected ||
                        this.esUseCase.LatestWiredNicState == WiredNicState.Connected)
                    {
                        // Navigation goes through SelectInfraInnerCommand, which passes
                        // PreNextProcessForSelectInfra and the pre-next cancel token to GoToNext.
                        this.SelectInfraInnerCommand.Execute();
                    }
                    else
                    {
                        // The preparation begun above is ended before the adapter popup opens.
                        this.StopPreparingNavigate();
                        this.ShowPopupCommand.Execute();
                    }
                }
            },
            nameof(this.NextButtonCommand));

            // ﾎﾟｯﾌﾟを表示するｺﾏﾝﾄﾞ
            this.ShowPopupCommand = this.RegisterInnerCommand(() =>
            {
                this.ShowPopupDialog(PopupType.NicDiable);
            }, nameof(this.ShowPopupCommand));

            // ﾎﾟｯﾌﾟを閉じるﾎﾞﾀﾝ
            this.ClosePopupCommand = this.RegisterCommand(() =>
            {
                this.HidePopupDialog();
            }, nameof(this.ClosePopupCommand), ViewCommandType.Back);

            // 無線LANｲﾝﾌﾗ遷移ﾎﾞﾀﾝ
            this.SelectInfraInnerCommand = this.RegisterInnerCommand(() =>
            {
                // 無線LANｲﾝﾌﾗ選択時の情報を作成し、次画面に飛ばす
                this.GoToNext(this.PreNextProcessForSelectInfra, null, this.OnPreNextCancelToken);
            }, nameof(this.SelectInfraInnerCommand));

            this.OpenWebManualCommand = this.RegisterCommand(() => // [SBFR20] 相談窓口表示ﾎﾞﾀﾝ
            {
                this.esUseCase.OpenWebViaBrowser("SelectIFForWirelessViewModel");

            }, nameof(this.OpenWebManualCommand), ViewCommandType.Web);
        }

        public ConnectWifiIF SelectedWifiIF
        {
            // Infra is passed as the default value, so a fresh screen starts on infrastructure;
            // the setter stores changes through the view state as well.
            get => this.GetViewStateProperty(ref this.selectedWifiIF, ConnectWifiIF.Infra, nameof(this.SelectedWifiIF));

            set => this.SetViewStateProperty(ref this.selectedWifiIF, value);
        }
        private ConnectWifiIF selectedWifiIF;

        /// <summary>
        /// 次へﾎﾞﾀﾝ
        /// </summary>
        /// <returns></returns>
        public CommandExecutor NextButtonCommand
        {
            get;
            set;
        }

        /// <summary>
        /// ﾎﾟｯﾌﾟ表示ﾎﾞﾀﾝ
        /// </summary>
        public CommandExecutor ShowPopupCommand
        {
            get;
            set;
        }

        // 相談窓口ﾎﾞﾀﾝ
        public CommandExecutor OpenWebManualCommand
        {
            get;
            set;
        }

        /// <summary>
        /// ﾎﾟｯﾌﾟ非表示ﾎﾞﾀﾝ
        /// </summary>
        public CommandExecutor ClosePopupCommand
        {
            get;
            set;
        }

        /// <summary>
        /// ﾌﾟﾘﾝﾀを選択していない状態で無線Infraを選んだ際の処理
        /// </summary>
        public CommandExecutor SelectInfraInnerCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// 無線LANｲﾝﾌﾗ遷移ﾎﾞﾀﾝ押下後の遷移先画面へ渡すﾃﾞｰﾀを作成する
        /// </summary>
        /// <returns>遷移先画面へ渡すﾃﾞｰﾀ</returns>
        public object PreNextProcessForSelectInfra()
        {
            // TargetPrinter may be null here, in which case the first element is null rather than
            // false.
            var targetPrinter = this.esUseCase.TargetPrinter;

            // Four positional values: the infrastructure connection flag, the CLS induction
            // result, the location service denial and the admin account check.
            return new object[]
            {
                // 対象ﾌﾟﾘﾝﾀが無線ｲﾝﾌﾗで繋がっているかどうか
                targetPrinter?.IsWifiInfraConnected,

                // ここで対象となるﾌﾟﾘﾝﾀ(再生対象になるﾌﾟﾘﾝﾀのみ)がCLSﾌﾟﾘﾝﾀであって、CLSが失敗しているかどうか
                this.esUseCase.IsInductionToCLSAfterSelectIF(),
                this.esUseCase.IsDeniedLocationService(),
                this.esUseCase.IsAdminAccount()

            };
        }

        private readonly IESetupConnectionUseCase esUseCase;
    }
}
