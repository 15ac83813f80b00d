/*
 * Runs the common latest-products download through the online-process use case, copies its
 * progress counts onto the bindable progress properties, and then, on navigation, picks what
 * follows. StartupProcess writes downloadResult and showSendingInfoDetailsType, and
 * OnNavigatedAsync reads them, so it relies on the startup delegate having run first. On a fatal
 * result it shows the error popup. After a success it runs one of the sending-information
 * commands, and in every other case it auto-navigates. While the download runs, the
 * PropertyChanged handler and WaitProgressBarUIChange share changeUITime to keep progress-bar
 * changes at least one second apart.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// The CommonProductsDLViewModel 
    /// </summary>
    public sealed class CommonProductsDLViewModel : DownloadViewModelBase
    {
        /// <summary>
        /// Can be null when the use case is not supplied, so the constructor checks it and the age
        /// dialog calls it with null-conditional access.
        /// </summary>
        private readonly IESetupMyPreparationUseCase esMyPreparationUseCase;
        /// <summary>
        /// Starts true, so the bar is indeterminate until a nonzero total arrives; while it is
        /// true, current-count updates are dropped.
        /// </summary>
        private bool isMarquee = true;
        /// <summary>
        /// Time of the last progress-bar change, which WaitProgressBarUIChange measures against.
        /// </summary>
        private DateTime changeUITime;
        private int totalProcessCount;
        private int currentProcessCount;
        /// <summary>
        /// Holds the enum's default value if StartupProcess never ran, and OnNavigatedAsync
        /// compares against that value as is.
        /// </summary>
        private ViewProcessResult downloadResult;
        private SendingInfoDetailsType showSendingInfoDetailsType;

        #region ctor
        /// <summary>
        /// Creates new instance of the CommonProductsDLViewModel class.
        /// </summary>
        /// <param name="objectArgs">will be set by arguments section of frame tag in xaml</param>
        public CommonProductsDLViewModel(object[] objectArgs) : base(objectArgs, PopupType.CommonDownloadError)
        {
            esMyPreparationUseCase = ExtractAppUseCase<IESetupMyPreparationUseCase>();

            // Both delegates are assigned only when both use cases exist; otherwise StartupProcess
            // and CancelStartupProcess keep whatever the base class set.
            if (MsOnlineProcessUseCase != null && esMyPreparationUseCase != null)
            {
                StartupProcess = () =>
                {
                    // Seeds the timestamp so the first progress change also waits until one second
                    // after the download started.
                    changeUITime = DateTime.Now;

                    // Initialize the current proccess.
                    MsOnlineProcessUseCase.PropertyChanged += ESetupOnlineProcessUseCase_PropertyChanged;

                    // Do Downloade
                    downloadResult = MsOnlineProcessUseCase.ExecuteCommonLatestDLProcess();

                    // Unsubscribes once the download call returns, so later PropertyChanged events
                    // from the shared use case no longer reach this page.
                    MsOnlineProcessUseCase.PropertyChanged -= ESetupOnlineProcessUseCase_PropertyChanged;

                    // Get the type for showing send information details.
                    showSendingInfoDetailsType = esMyPreparationUseCase.GetShowSendingInformationDetailsType();

                    // This is the value OnNavigatedAsync branches on.
                    return downloadResult;
                };

                CancelStartupProcess = () =>
                {
                    // Delegates cancellation of the running download to the use case.
                    MsOnlineProcessUseCase.CancelProcess();
                };
            }

            // Only signals the startup cancellation token; it does not call the use case directly.
            CancelCommand = RegisterCommand(() =>
            {
                // The null-conditional call makes this a no-op when no startup token exists.
                OnStartupCancelToken?.Cancel();
            }, nameof(CancelCommand), ViewCommandType.Ui);

            ShowAskAgeDialogCommand = RegisterCommand(() =>
            {
                // Only a Yes answer saves true and runs the Yes inner command; every other return
                // value saves false and runs the No command.
                if ((MessageBoxReturnType)ShowMessageBox(MessageBoxType.AskAgeForSendingInformation) ==
                    MessageBoxReturnType.Yes)
                {
                    esMyPreparationUseCase?.SaveAskAgeResultForSendingInformation(true);

                    InnerCommandForSelectYes.Execute();
                }
                else
                {
                    esMyPreparationUseCase?.SaveAskAgeResultForSendingInformation(false);

                    InnerCommandForSelectNo.Execute();
                }

            }, nameof(ShowAskAgeDialogCommand), ViewCommandType.InnerPopup);

            // The Yes and No inner commands are executed only from inside the age-dialog lambda at
            // run time, so registering them after it is fine. Both currently just call GoToNext.
            InnerCommandForSelectYes = RegisterInnerCommand(() =>
            {
                GoToNext();  // AutoNavigate
            }, nameof(InnerCommandForSelectYes), ViewCommandType.Ui);

            InnerCommandForSelectNo = RegisterInnerCommand(() =>
            {
                GoToNext();  // AutoNavigate
            }, nameof(InnerCommandForSelectNo), ViewCommandType.Ui);

            // These two commands and the age dialog are triggered from
            // HasExecutedCommandForSendingInfoDetailsType, each according to the type read after
            // the download.
            ShowSendingInfoDetailsCommand = RegisterCommand(() =>
            {
                GoToNext();
            }, nameof(ShowSendingInfoDetailsCommand), ViewCommandType.Ui);

            ShowSendingInfoDetailsForChinaCommand = RegisterCommand(() =>
            {
                GoToNext();
            }, nameof(ShowSendingInfoDetailsForChinaCommand), ViewCommandType.Ui);
        }
        #endregion

        #region custom api
        /// <summary>
        /// ProgressIndicator IsMarquee
        /// </summary>
        public bool IsMarquee
        {
            get { return isMarquee; }
            set
            {
                SetProperty(ref isMarquee, value);
            }
        }

        /// <summary>
        /// CurrentProcessCount of ProgressBar. 
        /// </summary>
        public int CurrentProcessCount
        {
            get
            {
                return currentProcessCount;
            }
            set
            {
                SetProperty(ref currentProcessCount, value);
            }
        }

        /// <summary>
        /// TotalProcessCount of ProgressBar. 
        /// </summary>
        public int TotalProcessCount
        {
            get
            {
                return totalProcessCount;
            }
            set
            {
                SetProperty(ref totalProcessCount, value);
            }
        }

        /// <summary>
        ///  CommandExecutor for close button
        /// </summary>
        public CommandExecutor CancelCommand { get; set; }

        /// <summary>
        ///  CommandExecutor for showing "Ask age for sending information" popup.
        /// </summary>
        public CommandExecutor ShowAskAgeDialogCommand { get; set; }

        /// <summary>
        ///  InnerCommandExecutor for select "Yes" button
        /// </summary>
        public CommandExecutor InnerCommandForSelectYes { get; set; }

        /// <summary>
        ///  InnerCommandExecutor for select "No" button
        /// </summary>
        public CommandExecutor InnerCommandForSelectNo { get; set; }

        /// <summary>
        ///  CommandExecutor for showing "Sending information details" page.
        /// </summary>
        public CommandExecutor ShowSendingInfoDetailsCommand { get; set; }

        /// <summary>
        ///  CommandExecutor for showing "Sending information details" page for China.
        /// </summary>
        public CommandExecutor ShowSendingInfoDetailsForChinaCommand { get; set; }

        /// <summary>
        /// OnNavigatedAsync
        /// </summary>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // A fatal download ends here with the error popup and no auto-navigation.
            if (this.downloadResult.Equals(ViewProcessResult.Fatal))
            {
                ShowErrorPopupCommand.Execute();
                return ;
            }

            // After a success, a follow-up command that ran has already navigated, so returning
            // avoids a second navigation. A success with NoNeed, and any result other than Fatal
            // or Succeed, falls through to auto-navigation.
            if (this.downloadResult.Equals(ViewProcessResult.Succeed) && this.HasExecutedCommandForSendingInfoDetailsType(this.showSendingInfoDetailsType)) 
            {
                return ;
            }

            this.AutoNavigateCommand.Execute();
        }
        #endregion

        #region private api
        /// <summary>
        /// Has executed command for sending info details type.
        /// </summary>
        /// <param name="showSendingInfoDetailsType">Sending info details type.</param>
        /// <returns>Has executed command or not.</returns>
        private bool HasExecutedCommandForSendingInfoDetailsType(SendingInfoDetailsType showSendingInfoDetailsType)
        {
            // Starts true; only NoNeed or a value with no case sets it to false.
            bool hasExecutedCommand = true;

            switch (showSendingInfoDetailsType)
            {
                case SendingInfoDetailsType.NeedAskAgeBeforeShowDetails:
                    this.ShowAskAgeDialogCommand.Execute();
                    break;
                case SendingInfoDetailsType.ShowSendingInfoDetails:
                    this.ShowSendingInfoDetailsCommand.Execute();
                    break;
                case SendingInfoDetailsType.ShowSendingInfoDetailsForChina:
                    this.ShowSendingInfoDetailsForChinaCommand.Execute();
                    break;
                case SendingInfoDetailsType.NoNeed:
                default:
                    hasExecutedCommand = false;
                    break;
            }

            return hasExecutedCommand;
        }

        /// <summary>
        /// OnPropertyChanged
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">PropertyChangedEventArgs.</param>
        private void ESetupOnlineProcessUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events from a sender that is not the online-process use case are ignored.
            var temp = sender as IESetupOnlineProcessUseCase;

            if (temp != null)
            {
                if (e.PropertyName == "TotalProcessCount")
                {
                    // A zero total is ignored and the bar stays indeterminate.
                    if (temp.TotalProcessCount != 0)
                    {
                        this.WaitProgressBarUIChange();

                        this.TotalProcessCount = temp.TotalProcessCount;
                        // Switching the marquee off is what lets later current-count events
                        // through.
                        this.IsMarquee = false;

                        this.changeUITime = DateTime.Now;
                    }
                }
                else if (e.PropertyName == "CurrentProcessCount")
                {
                    if (this.IsMarquee)
                    {
                        // Counts that arrive before a nonzero total are discarded.
                        return;
                    }

                    // The wait runs before the property changes, so the previous bar value stays
                    // visible for at least one second.
                    this.WaitProgressBarUIChange();

                    this.CurrentProcessCount = temp.CurrentProcessCount;
                    this.changeUITime = DateTime.Now;

                    // When the count reaches the total, this sleeps two more seconds on the thread
                    // that raised the event, so the full bar stays on screen before the event
                    // returns.
                    if (this.CurrentProcessCount == this.TotalProcessCount)
                    {
                        // Wait for UI
                        Thread.Sleep(2000);
                    }
                }
            }
        }

        /// <summary>
        /// Wait Progress bar UI change
        /// </summary>
        private void WaitProgressBarUIChange()
        {
            // Example: if the last change was 300 ms ago, it sleeps 700 ms. At 1500 ms it does not
            // wait. A negative span, which happens when the clock moves backwards, also skips the
            // wait.
            double spendTime = (DateTime.Now - this.changeUITime).TotalMilliseconds;
            if (spendTime >= 0 && spendTime < 1000)
            {
                Thread.Sleep(1000 - Convert.ToInt32(spendTime));
            }
        }

        #endregion
    }
}
