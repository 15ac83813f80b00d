/*
 * Guides the user to the location-service settings. Pressing the setting command enables Next and
 * opens the settings; Next then branches on whether the service is still denied. Both branches
 * move forward through separately named inner commands. The ExitButtonState.Repetition constructor
 * overload pairs this screen with SkipBackState.CanRollback.
 */
using System.Diagnostics.CodeAnalysis;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// ロケーションサービス 誘導画面ViewModel
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "analysis disable once InvalidXmlDocComment")]
    public class InductionLocationServiceViewModel : ESetupViewModelBase
    {
        private readonly IESetupConnectionUseCase msUseCase;
        /// <summary>
        /// Starts false and is set true only by LocationServiceSettingCommand, so Next stays
        /// disabled until that command has run once.
        /// </summary>
        private bool isNextButtonEnable;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">引数</param>
        public InductionLocationServiceViewModel(object[] objectArgs) : base(objectArgs, ExitButtonState.Repetition)
        {
            msUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();

            LocationServiceSettingCommand = RegisterCommand(() =>
            {
                // Enabled before the settings are opened, so the flag is already true when
                // OpenLocationService is called.
                IsNextButtonEnable = true;
                msUseCase.OpenLocationService();
            }, nameof(LocationServiceSettingCommand), ViewCommandType.OpenLocationSetting);

            NextButtonCommand = RegisterCommand(() =>
            {
                // Denial is queried when Next is pressed, so the branch reflects the state at that
                // moment, not when the screen opened.
                if (msUseCase.IsDeniedLocationService())
                {
                    InnerNextLocationServiceOffCommand.Execute();
                }
                else
                {
                    InnerNextLocationServiceOnCommand.Execute();
                }
            }, nameof(NextButtonCommand), ViewCommandType.Navigate);

            // Both inner commands call GoToNext and differ only by registered name. They are
            // assigned after NextButtonCommand's lambda, which works because that lambda reads
            // them only when it runs.
            InnerNextLocationServiceOffCommand = RegisterInnerCommand(() => GoToNext(),
                nameof(InnerNextLocationServiceOffCommand), ViewCommandType.Navigate);
            InnerNextLocationServiceOnCommand = RegisterInnerCommand(() => GoToNext(),
                nameof(InnerNextLocationServiceOnCommand), ViewCommandType.Navigate);
        }

        /// <summary>
        /// Next ボタンの有効化状態
        /// </summary>
        public bool IsNextButtonEnable
        {
            get => this.isNextButtonEnable;
            set => SetViewStateProperty(ref this.isNextButtonEnable, value);
        }

        /// <summary> ロケーションサービス設定画面で設定する押下時の処理を呼び出すコマンド</summary>
        public CommandExecutor LocationServiceSettingCommand { get; set; }

        /// <summary> 次へ押下時の処理を呼び出すコマンド</summary>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary> 次へ押下時の処理をinnerで呼び出すコマンド</summary>
        public CommandExecutor InnerNextLocationServiceOffCommand { get; set; }

        /// <summary> 次へ押下時の処理をinnerで呼び出すコマンド</summary>
        public CommandExecutor InnerNextLocationServiceOnCommand { get; set; }
    }
}
