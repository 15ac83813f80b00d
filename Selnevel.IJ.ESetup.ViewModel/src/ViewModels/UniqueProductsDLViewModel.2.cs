/*
 * Download screen for the latest model data with a determinate progress bar. StartupProcess
 * subscribes to the online use case and runs the download synchronously. The change handler turns
 * TotalDownloadSize into a denominator and AlreadyDownloadedSize into a numerator; until a nonzero
 * total arrives, the bar stays in marquee mode. Bar updates are spaced at least one second apart
 * through the shared changeUITime. On success, the cancel command is removed, the bar is filled,
 * and the screen waits two seconds. On navigation, a failed last process shows the error popup;
 * otherwise auto-navigation starts.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using SE = Selnevel.IJ.ESetup.ViewModel.Properties;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using Selnevel.IJ.Common.ViewModel.Activity;
using System.Runtime.CompilerServices;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public sealed class UniqueProductsDLViewModel : DownloadViewModelBase
    {
        /// <summary>
        /// Time of the last bar change, shared by the change handler and WaitProgressBarUIChange.
        /// </summary>
        private DateTime changeUITime;
        /// <summary>
        /// Stays true until a nonzero total size arrives; while it is true, downloaded-size changes
        /// are ignored.
        /// </summary>
        private bool isMarquee = true;
        /// <summary>
        /// Scaled so that the full download fills only 95% of the bar. For example, a total of 950
        /// gives 1000, so 950 downloaded shows as 95%.
        /// </summary>
        private ulong progressBarDenominatorFor95Parcent;
        private ulong progressBarNumerator;
        private CommandExecutor cancelCommand;

        public UniqueProductsDLViewModel(object[] objectArgs) 
            : base(objectArgs, SE.PopupType.UniqueDownloadError)
        {
            // Without a use case, none of the startup, pre-auto-navigate or cancel steps are set;
            // only CancelCommand is registered.
            if (this.MsOnlineProcessUseCase
                != null)
            {
                this.StartupProcess = (() =>
                {
                    // Resetting here makes the first bar change wait a second after the download
                    // starts.
                    changeUITime = DateTime.Now;
                    MsOnlineProcessUseCase.PropertyChanged += MSetupOnlineProcessUseCase_PropertyChanged;
                    // Runs synchronously, and the handler fires during this call as the sizes
                    // change.
                    var ret = MsOnlineProcessUseCase.ExecuteModelLatestDLProcess();
                    if (ret.Equals(ViewProcessResult.Success))
                    {
                        // Clearing the command once the download has succeeded takes the cancel
                        // action away from the view.
                        this.CancelCommand = null;
                        // Keeps the one-second spacing before the final jump.
                        this.WaitProgressBarUIChange();
                        // Numerator equal to the denominator fills the bar to 100%, covering the
                        // 5% held back by the scaled denominator.
                        this.ProgressBarNumerator = this.ProgressBarDenominatorFor95Parcent;
                        Thread.Sleep(2000);
                    }

                    // Unsubscribed whatever the result, so later use-case changes do not reach
                    // this screen.
                    MsOnlineProcessUseCase.PropertyChanged -= MSetupOnlineProcessUseCase_PropertyChanged;
                    return ret;
                });

                this.PreAutoNavigateProcess = (() =>
                {
                    // Hands the use case's driver-dialog decision to the auto-navigation step.
                    return this.MsOnlineProcessUseCase.IsShowSelectDriverDialog();
                });

                this.CancelStartupProcess = (() =>
                {
                    MsOnlineProcessUseCase.CancelProcess();
                });
            }

            this.CancelCommand = base.RegisterCommand(() =>
            {
                // Cancels the base startup token, if one exists; with none, the click does
                // nothing.
                OnStartupCancelToken?.Cancel();
            }, nameof(CancelCommand), ViewCommandType.Nextable);
        }

        public bool IsMarquee
        {
            get
            {
                return isMarquee;
            }
            set
            {
                this.SetProperty(ref this.isMarquee, value);
            }
        }
        /// <summary>
        /// On the same scale as AlreadyDownloadedSize, so the bar ratio is the numerator divided by
        /// ProgressBarDenominatorFor95Parcent.
        /// </summary>
        public ulong ProgressBarNumerator
        {
            get
            {
                return progressBarNumerator;
            }
            set
            {
                this.SetProperty(ref this.progressBarNumerator, value);
            }
        }

        public ulong ProgressBarDenominatorFor95Parcent
        {
            get
            {
                return progressBarDenominatorFor95Parcent;
            }
            set
            {
                this.SetProperty(ref this.progressBarDenominatorFor95Parcent, value);
            }
        }

        /// <summary>
        /// キャンセルボタンです。
        /// </summary>
        public CommandExecutor CancelCommand
        {
            get
            {
                return cancelCommand;
            }
            set
            {
                this.SetProperty(ref this.cancelCommand, value);
            }
        }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // ダウンロード失敗の場合は遷移してすぐにメッセージダイアログを出す
            if (ActivityHistory.LastProcessAsClone.ProcessResult.Equals(ViewProcessResult.Failure))
            {
                // On a failed download, the error popup is shown and auto-navigation is skipped.
                this.ShowErrorPopupCommand.Execute();

                return;
            }

            this.AutoNavigateCommand.Execute();
        }

        #region PrivateMethod
        /// <summary>
        /// Converts use-case size changes into bar values, sleeping inside the handler to space
        /// updates one second apart.
        /// </summary>
        private void MSetupOnlineProcessUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is IESetupOnlineProcessUseCase useCase)
            {
                // トータルのダウンロードサイズが変更された場合はUIを最大値控えめで更新する。
                if (e.PropertyName == nameof(useCase.TotalDownloadSize))
                {
                    // A total of zero is ignored, which avoids a zero denominator and keeps the
                    // bar in marquee mode.
                    if (useCase.TotalDownloadSize == 0)
                    {
                        return;
                    }

                    this.WaitProgressBarUIChange();
                    // Total is multiplied by 100 before the integer division by 95. For example,
                    // 100 gives 10000 / 95 = 105, so a complete download reads about 95.2%.
                    this.ProgressBarDenominatorFor95Parcent = (useCase.TotalDownloadSize * 100) / 95;
                    // Leaving marquee mode is what lets later downloaded-size changes through.
                    IsMarquee = false;
                    changeUITime = DateTime.Now;

                    return;
                }
                // ダウンロード済みのサイズが変更された場合はUIを更新する。
                else if (e.PropertyName == nameof(useCase.AlreadyDownloadedSize))
                {
                    // TotalDownloadSizeが判明するのを待つ
                    if (IsMarquee)
                    {
                        // Sizes reported before a nonzero total are dropped; they are not kept or
                        // replayed.
                        return;
                    }
                    this.WaitProgressBarUIChange();
                    this.ProgressBarNumerator = useCase.AlreadyDownloadedSize;
                    changeUITime = DateTime.Now;
                }
            }

            return;
        }

        /// <summary>
        /// Sleeps until at least 1000 ms separate bar changes. For example, 300 ms since the last
        /// change gives a 700 ms sleep; 1000 ms or more, or a negative difference, gives no sleep.
        /// </summary>
        private void WaitProgressBarUIChange()
        {
            var timeDiff = (DateTime.Now - changeUITime).TotalMilliseconds;
            if (timeDiff >= 0 && timeDiff < 1000)
            {
                Thread.Sleep(1000 - Convert.ToInt32(timeDiff));
            }

            return;
        }
        #endregion
    }
}
