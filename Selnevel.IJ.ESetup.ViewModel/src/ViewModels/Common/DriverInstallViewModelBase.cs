/*
 * Base for the driver-install screens. It holds the driver-setup and preparation use cases,
 * registers the interrupt and certificate-error popups plus the back and close commands, and
 * animates a progress bar while installation runs. CountupProgress blocks its thread, stepping
 * Progress up to about 95 percent over a given time until IsFinishedInstall is set, then jumps to
 * 100 and pauses. Progress clamps every value to the range 0 to 100.
 */
using System.Threading;

using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common
{
    /// <summary>
    /// Do not create the instance of this class.
    /// Use derived classes (DriverInstalling, ... etc)
    /// </summary>
    public abstract class DriverInstallViewModelBase : ESetupViewModelBase
    {
        /// <summary>
        /// インストール完了フラグセットプロパティ
        /// </summary>
        internal bool IsFinishedInstall { get; set; }

        /// <summary>
        /// Progress
        /// </summary>
        private int progress;

        #region constructor

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objectArgs">object arguments</param>
        /// <param name="caller">caller of this method</param>
        public DriverInstallViewModelBase(object[] objectArgs, [System.Runtime.CompilerServices.CallerFilePath] string caller = null) : base(objectArgs, SkipBackState.SameView, caller)
        {
            this.MsUseCase = this.ExtractAppUseCase<IESetupDriverSetupUseCase>();
            this.MsUseCase_MyPreparation = this.ExtractAppUseCase<IESetupMyPreparationUseCase>();

            // IsUluruLaunch picks which popup variant is shown, and the certificate-error command
            // below makes the same choice.
            ShowConfirmPopupCommand = RegisterCommand(() =>
            {
                ShowPopupDialog(ViewModelSettings.IsUluruLaunch ? Properties.PopupType.UluruInstallError : Properties.PopupType.InstallError);
            }, nameof(ShowConfirmPopupCommand), ViewCommandType.Popup);

            ShowCertErrorConfirmPopupCommand = RegisterCommand(() =>
            {
                ShowPopupDialog(ViewModelSettings.IsUluruLaunch ? Properties.PopupType.UluruCertCheckError : Properties.PopupType.CertCheckError);
            }, nameof(ShowCertErrorConfirmPopupCommand), ViewCommandType.Popup);

            // Both exit commands call TerminateInstaller before leaving, and closing also runs
            // ErrorExitAction.
            BackToTopCommand = RegisterCommand(() =>
            {
                this.MsUseCase.TerminateInstaller();
                BackToTop();

            }, nameof(BackToTopCommand), ViewCommandType.Back);

            CloseWindowCommand = RegisterCommand(() =>
            {
                this.MsUseCase.TerminateInstaller();
                this.MsUseCase.ErrorExitAction();
                CloseWindow();
            }, nameof(CloseWindowCommand), ViewCommandType.RestartWindow);
        }
        #endregion

        /// <summary>
        /// gets or sets BackToTopCommand
        /// </summary>
        public CommandExecutor BackToTopCommand { get; set; }

        /// <summary>
        /// gets or sets CloseWindowCommand
        /// </summary>
        public CommandExecutor CloseWindowCommand { get; set; }
        
        /// <summary>
        /// 中止ポップアップ表示コマンドを取得配線します
        /// </summary>
        internal CommandExecutor ShowConfirmPopupCommand { get; set; }

        /// <summary>
        /// 証明書失敗ポップアップ表示コマンドを取得配線します
        /// </summary>
        internal CommandExecutor ShowCertErrorConfirmPopupCommand { get; set; }

        /// <summary>
        /// use case
        /// </summary>
        protected IESetupDriverSetupUseCase MsUseCase { get; }

        protected IESetupMyPreparationUseCase MsUseCase_MyPreparation { get; }

        /// <summary>
        /// ドライバインストール実行中にプログレスバーをカウントする
        /// </summary>
        public int Progress
        {
            get
            {
                return this.GetViewStateProperty(ref this.progress, 0);
            }
            set
            {
                // Progressの値を0～100に補正
                int setValue;
                // Examples: -5 becomes 0, 42 stays 42, and 100 and 150 both become 100.
                if (value < 0)
                {
                    setValue = 0;
                }
                else if (value < 100)
                {
                    setValue = value;
                }
                else
                {
                    setValue = 100;
                }

                this.SetViewStateProperty(ref this.progress, setValue);
            }
        }

        /// <summary>
        /// ドライバインストール実行中にプログレスバーをカウントする
        /// </summary>
        internal void CountupProgress(int maxMillisec)
        {
            // A duration of zero or less returns at once without touching Progress.
            if (maxMillisec <= 0)
            {
                return;
            }

            int progressPer1Sec = 0;

            // インストール完了の95%までを、常に時間がかかる想定内で徐々に時間を進めるカウント
            int countWait = maxMillisec / 95;
            // Example: 180000 ms, the fallback for Win8 and later, gives 180000 / 95 = 1894 ms per
            // step, so reaching 96 takes about three minutes if the install runs that long.
            this.Progress = 0;

            // This loop ends only when IsFinishedInstall turns true, so other code must set it
            // while this runs. If it is already true, the loop is skipped and the bar fills from
            // 0.
            while (!this.IsFinishedInstall)
            {
                // This check lets the value reach 96 and then holds it there until the install
                // finishes.
                if (this.Progress <= 95)
                {
                    this.Progress++;
                }
                progressPer1Sec = progressPer1Sec + countWait;
                Thread.Sleep(countWait);
            }
            // 残りの5%は一気に終わらせる
            while (this.Progress < 100)
            {
                // The bar rises in steps of 10 every 50 ms, and the setter clamps any overshoot,
                // so 96 goes straight to 100 and 40 needs six steps.
                this.Progress += 10;
                Thread.Sleep(50);
            }

            // Holds the full bar for WaitTimeForEndProgress, 1500 ms by fallback, before
            // returning.
            Thread.Sleep(ViewModelSettings.WaitTimeForEndProgress);
        }
    }
}
