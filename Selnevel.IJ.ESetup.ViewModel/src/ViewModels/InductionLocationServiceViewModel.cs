/*
 * Step 2 screen for a user who reaches the guide through the location service check. One button
 * opens the location settings and enables Next. Next asks the connection use case whether location
 * service is denied, and that answer picks one of two inner commands. Both inner commands end in
 * GoToNext, so the outcome can be told only by which command ran.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>接続ガイドStep2「確認画面から「２位置情報サービスの確認」を経由して初めて接続ガイドに来た場合に利用する」を管理するクラス</summary>
    public class InductionLocationServiceViewModel : ESetupViewModelBase
    {
        private readonly IESetupConnectionUseCase msUseCase;
        /// <summary>
        /// This starts false and is set to true only by the settings button; nothing here sets it
        /// back to false.
        /// </summary>
        private bool isNextButtonEnable;

        #region コンストラクタ・初期化処理

        /// <summary>
        /// The exit button state is PreviousDisable, and back gets PreviousEnable from the
        /// ESetupViewModelBase overload.
        /// </summary>
        public InductionLocationServiceViewModel(object[] objectArgs)
            : base(objectArgs, exitButtonState: ExitButtonState.PreviousDisable)
        {
            // UI操作
            this.msUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            // 「位置情報サービスを設定する」ボタン
            // ・ON⇔OFFに関わらず押下可能
            this.LocationServiceSettingCommand = this.RegisterCommand(() =>
            {
                // The flag is set before the settings screen opens, so Next becomes enabled even
                // if the user leaves the setting unchanged.
                this.IsNextButtonEnable = true;                     // Nextボタンを使用可とする
                this.msUseCase.OpenLocationService();               // 位置情報サービス設定用の画面を表示
            }, ViewCommandType.HomeDisable);

            // Nextボタン
            // ・ON⇔ON⇔OFF：ON→画面遷移
            this.NextButtonCommand = this.RegisterCommand(() =>
            {
                // The state is queried on each press, not cached, so the latest setting decides
                // the branch.
                if (this.msUseCase.IsDeniedLocationService())       // 位置情報サービスがOFFの場合
                {
                    // The inner commands are assigned later in this constructor. This lambda reads
                    // the properties only when it runs, after construction, so it sees the
                    // registered commands.
                    this.InnerNextLocationServiceOffCommand.Execute();
                }
                else                                                // ON又は初期状態不明の場合
                {
                    this.InnerNextLocationServiceOnCommand.Execute();
                }
            });

            // 画面遷移結果OFF処理
            this.InnerNextLocationServiceOffCommand = this.RegisterInnerCommand(() =>
            {
                // 遷移結果保持機能
                // ・画面遷移結果が終端なのでなにもしない
                
                this.GoToNext();
            });

            // 画面遷移結果ON処理
            this.InnerNextLocationServiceOnCommand = this.RegisterInnerCommand(() =>
            {
                // 遷移結果保持機能
                // ・画面遷移結果が終端なのでなにもしない
                
                this.GoToNext();
            });
        }
        #endregion

        #region View表示用プロパティ
        /// <summary>Nextボタン使用可能状態</summary>
        /// <remarks>（内容）Nextボタンと戻るボタンを使用するかどうかを設定するプロパティ</remarks>
        public bool IsNextButtonEnable
        {
            // The getter returns the field directly, unlike the other view state properties here,
            // which go through GetViewStateProperty.
            get
            {
                return this.isNextButtonEnable;
            }
            set
            {
                this.SetViewStateProperty(ref this.isNextButtonEnable, value);
            }
        }
        #endregion

        #region Viewから実行するコマンド

        /// <summary>接続ガイドStep2の「位置情報サービスを設定する」のコマンド</summary>
        /// <remarks>位置情報サービスのON⇔OFFに関わらず該当アプリの位置情報サービス設定画面を開く</remarks>
        public CommandExecutor LocationServiceSettingCommand { get; set; }

        /// <summary>接続ガイドStep2の「Nextボタン」のコマンド</summary>
        /// <remarks>位置情報サービスのON⇔OFF状況を確認して遷移を決定する</remarks>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary>位置情報サービスのON⇔OFF状況を確認して決定した僅の遷移（位置情報サービスOFF）コマンド</summary>
        /// <remarks>機能仕様としては型だけ定義する</remarks>
        public CommandExecutor InnerNextLocationServiceOffCommand { get; set; }

        /// <summary>位置情報サービスのON⇔OFF状況を確認して決定した僅の遷移（位置情報サービスON）コマンド</summary>
        /// <remarks>機能仕様としては型だけ定義する</remarks>
        public CommandExecutor InnerNextLocationServiceOnCommand { get; set; }

        #endregion
    }
}
