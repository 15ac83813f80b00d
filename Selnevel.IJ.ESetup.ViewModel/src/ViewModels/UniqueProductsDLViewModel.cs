/*
 * Waits on the model-specific driver download and drives its progress bar. The startup process
 * subscribes to the online use case's property changes, runs the download synchronously, then
 * unsubscribes. While the download runs, size notifications first switch the bar from a marquee to
 * a determinate bar and then move it forward. Each visible change is held at least one second
 * after the previous one, and a finished download is shown full for two seconds. After navigation,
 * an Error result opens the error popup, and any other result triggers automatic navigation.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels {
    /// <summary>
    /// 機種専用DL待機画面ViewModelクラスです。
    /// Step3__Uwait_OnlineUniqueDL
    /// </summary>
    public sealed class UniqueProductsDLViewModel : DownloadViewModelBase {
        private bool isMarquee = true;
        private DateTime changeUITime;
        /// <summary>
        /// Scaled so that the full download size fills 95% of the bar.
        /// </summary>
        private ulong progressBarDenominatorFor95Parcent;
        private ulong progressBarNumerator;
        private CommandExecutor cancelCommand;

        #region プロパティ

        public bool IsMarquee {
            get => this.isMarquee;
            set => SetProperty(ref this.isMarquee, value);
        }

        public ulong ProgressBarNumerator {
            get => this.progressBarNumerator;
            set => SetProperty(ref this.progressBarNumerator, value);
        }

        public ulong ProgressBarDenominatorFor95Parcent {
            get => this.progressBarDenominatorFor95Parcent;
            set => SetProperty(ref this.progressBarDenominatorFor95Parcent, value);
        }

        public CommandExecutor CancelCommand {
            get => this.cancelCommand;
            set => SetProperty(ref this.cancelCommand, value);
        }

        #endregion

        /// <summary>
        /// クラス　初期化
        /// </summary>
        /// <param name="objectArgs">ゼロ配列</param>
        public UniqueProductsDLViewModel(object[] objectArgs) : base(objectArgs, PopupType.UniqueDownloadError) {
            // If the base class found no online process use case, no startup, auto-navigate or
            // cancel hooks are set.
            if (MsOnlineProcessUseCase != null) {
                this.StartupProcess = () => {
                                          // Starts the one-second pacing window at the start of
                                          // the download.
                                          this.changeUITime = DateTime.Now;

                                          this.MsOnlineProcessUseCase.PropertyChanged += this.MSetupOnlineProcessUseCase_PropertyChanged;

                                          var ret = this.MsOnlineProcessUseCase.ExecuteModelLatestDLProcess();

                                          // 正常終了時はプログレスバーを満了表示して待機
                                          if (ret.Equals(ViewProcessResult.Normal)) {
                                              // On success, CancelCommand is cleared and the
                                              // numerator is set equal to the denominator, which
                                              // shows the bar at 100%. The bar is then held for
                                              // two seconds before the step returns.
                                              this.CancelCommand = null;
                                              this.WaitProgressBarUIChange();
                                              this.ProgressBarNumerator = this.ProgressBarDenominatorFor95Parcent;
                                              System.Threading.Thread.Sleep(2000);
                                          }
                                          base.MsOnlineProcessUseCase.PropertyChanged -= this.MSetupOnlineProcessUseCase_PropertyChanged;

                                          return ret;
                                      };
                // The value returned by IsShowSelectDriverDialog is what this hook hands back to
                // the base class.
                this.PreAutoNavigateProcess = () => {
                                                  var result = this.MsOnlineProcessUseCase.IsShowSelectDriverDialog();
                                                  return result;
                                              };
                this.CancelStartupProcess = () => {
                                               this.MsOnlineProcessUseCase.CancelProcess();
                                           };
            }

            this.CancelCommand = this.RegisterCommand(() => {
                                                          // Cancels the startup token if one exists; when
                                                          // there is no token, the null-conditional makes this
                                                          // a no-op.
                                                          this.OnStartupCancelToken?.Cancel();
                                                      },
                                                      "CancelCommand",
                                                      ViewCommandType.UniqueDL_Cancel);
        }

        public override async Task OnNavigatedAsync() {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // Reads the result recorded for the last process. An Error result shows the popup
            // instead of navigating on.
            if (ActivityHistory.LastProcessAsClone.ProcessResult.Equals(ViewProcessResult.Error)) {
                this.ShowErrorPopupCommand.Execute();
                return;
            }
            this.AutoNavigateCommand.Execute();
        }

        // 機種専用ドライバDL状態通知
        private void MSetupOnlineProcessUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            var dlObj = sender as IESetupOnlineProcessUseCase;

            if (dlObj == null) return;

            if (e.PropertyName == nameof(dlObj.TotalDownloadSize)) {
                // ダウンロードサイズを取得した場合、表示更新
                if (dlObj.TotalDownloadSize == 0) {
                    return;
                }

                this.WaitProgressBarUIChange();
                // Example: a total of 950 bytes gives 950*100/95 = 1000, so the bar reads 95% once
                // all 950 bytes have arrived. Integer division rounds down: a total of 100 gives
                // 105, which is about 95.2%.
                this.ProgressBarDenominatorFor95Parcent = (dlObj.TotalDownloadSize * 100 / 95);
                this.IsMarquee = false;
                this.changeUITime = DateTime.Now;
            }
            else if (e.PropertyName == nameof(dlObj.AlreadyDownloadedSize)) {
                // Until a total size has turned the marquee off there is no denominator, so
                // progress counts are dropped.
                if (this.IsMarquee) {
                    return;
                }

                this.WaitProgressBarUIChange();
                this.ProgressBarNumerator = dlObj.AlreadyDownloadedSize;
                this.changeUITime = DateTime.Now;
            }
        }

        /// <summary>
        /// Sleeps the calling thread for whatever remains of one second since changeUITime; a
        /// change 300 ms ago means a 700 ms wait. A negative gap, as when the clock moves back, or
        /// a gap of a second or more returns at once.
        /// </summary>
        private void WaitProgressBarUIChange() {
            var t = (DateTime.Now - this.changeUITime).TotalMilliseconds;
            if (t < 0 || t >= 1000) {
                return;
            }

            System.Threading.Thread.Sleep(1000 - Convert.ToInt32(t));
        }
    }
}
