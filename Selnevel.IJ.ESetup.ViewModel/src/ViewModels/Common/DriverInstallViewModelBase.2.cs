/*
 * Runs a time-based progress bar for driver installation. CountupProgress raises Progress by one
 * point per interval until IsFinishedInstall is set from elsewhere, then steps to 100 and pauses
 * for WaitTimeForEndProgress. The Progress setter clamps every write to the 0..100 range. Both
 * exit commands terminate the installer before leaving the screen.
 */
using System;
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using SE = Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common
{
    /// <summary>
    /// ドライバインストール画面のViewModelのベースです。
    /// </summary>
    public abstract class DriverInstallViewModelBase : ESetupViewModelBase
    {
        private int progress;

        /// <summary>
        /// インストール終了を取得または設定するフラグです。
        /// </summary>
        internal bool IsFinishedInstall
        {
            // CountupProgress polls this flag, so it must be set by other code for the count-up
            // loop to end.
            set; get;
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="objectArgs">パラメータ</param>
        /// <param name="caller">呼び出し元（不要）</param>
        public DriverInstallViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null)
            : base(objectArgs, SkipBackState.SkipOnce, caller)
        {
            // 処理実行の取得
            MsUseCase = ExtractAppUseCase<IESetupDriverSetupUseCase>();

            // 確認ポップアップの起動。
            ShowCofirmPopupCommand = RegisterCommand(() =>
            {
                this.ShowPopupDialog(SE.PopupType.InstallError);
            }, nameof(ShowCofirmPopupCommand), ViewCommandType.AsSubModal);

            // TOPへ戻るの起動。
            BackToTopCommand = RegisterCommand(() =>
            {
                // The installer is stopped first, so it does not keep running after the user
                // leaves for the top screen.
                this.MsUseCase.TerminateInstaller();
                this.BackToTop();
            }, nameof(BackToTopCommand), ViewCommandType.AsClickable);

            // 終了の起動。
            CloseWindowCommand = RegisterCommand(() =>
            {
                // The same order as back-to-top: the installer is terminated before the window
                // closes.
                this.MsUseCase.TerminateInstaller();
                this.CloseWindow();
            }, nameof(CloseWindowCommand), ViewCommandType.AsQuickest);
        }

        /// <summary>
        /// 進捗率を取得または設定するプロパティです。
        /// </summary>
        public int Progress
        {
            get
            {
                return GetViewStateProperty(ref this.progress, 0);
            }
            set
            {
                int newValue;

                // Clamps to 0..100. For example, -5 becomes 0, 42 stays 42 and 130 becomes 100;
                // this is what lets the final loop in CountupProgress overshoot safely.
                if (value < 0)
                {
                    newValue = 0;
                }
                else if (value < 100)
                {
                    newValue = value;
                }
                else
                {
                    newValue = 100;
                }

                this.SetViewStateProperty(ref this.progress, newValue);
            }
        }

        /// <summary>
        /// TOPに戻るボタンのコマンドです。
        /// </summary>
        public CommandExecutor BackToTopCommand { get; set; }

        /// <summary>
        /// 終了ボタンのコマンドです。
        /// </summary>
        public CommandExecutor CloseWindowCommand { get; set; }

        /// <summary>
        /// 情報取得のポップアップ表示処理のコマンドです。
        /// </summary>
        internal CommandExecutor ShowCofirmPopupCommand { get; set; }

        /// <summary>
        /// ドライバ関連の処理を取得します。
        /// </summary>
        protected IESetupDriverSetupUseCase MsUseCase { get; }

        /// <summary>
        /// UIスレッドの処理を呼び出します。
        /// </summary>
        /// <param name="maxMillisec">最大処理時間（ミリ秒）</param>
        internal void CountupProgress(int maxMillisec)
        {
            // Zero or a negative duration returns without touching Progress, even when an install
            // is running.
            if (maxMillisec <= 0)
            {
                return;
            }

            var currentTime = 0;
            // Integer step time spreads the count-up over 95 points; 180000 ms gives 1894 ms per
            // step. Values below 95 give 0, and the loop then polls with Sleep(0).
            var waitTime = maxMillisec / 95;

            // Each call restarts the bar from zero.
            this.Progress = 0;

            while (!IsFinishedInstall)
            {
                // Progress can go from 95 to 96 but no higher, so a slow install leaves the bar at
                // 96 until IsFinishedInstall is set.
                if (this.Progress <= 95)
                {
                    this.Progress += 1;
                }
                currentTime += waitTime;
                System.Threading.Thread.Sleep(waitTime);
            }

            // 進捗率を95%→100%に直線的に戻します。
            while (this.Progress < 100)
            {
                // Finishes in steps of 10, with the clamp cutting the last step. From 96 it takes
                // a single step to 100; from 40 it takes six steps of 50 ms.
                this.Progress += 10;
                System.Threading.Thread.Sleep(50);
            }

            // インストール・設定終了の状態を表示
            System.Threading.Thread.Sleep(SE.ViewModelSettings.WaitTimeForEndProgress);
        }
    }
}
