using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// ESetup    WaitConnectUSBViewModel
    /// </summary>
    public class WaitConnectUSBViewModel
        : ESetupViewModelBase
    {
        #region variales
        /// <summary>
        /// IESetupConnectionUseCase
        /// </summary>
        private readonly IESetupConnectionUseCase esUseCase;
        #endregion

        #region constructor
        /// <summary>
        /// WaitConnectUSBViewModel
        /// </summary>
        /// <param name="objectArgs">array of object information</param>
        public WaitConnectUSBViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skip)
        {
            // get IESetupConnectionUseCase object
            this.esUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            // The startup loop polls for a USB printer until one with a supported model is found
            // or startup is cancelled or disposed; the elapsed-time stopwatch drives the one-time
            // manual prompt.
            this.StartupProcess = () =>
            {
                // result data
                ViewProcessResult retVal = ViewProcessResult.Error;

                // start timer
                this.processingViewTimer.Start();

                // Each pass sleeps 100 ms, so one second of waiting is about ten calls to
                // SearchTargetUsbPrinter.
                while (true)
                {
                    // check timeout(Plugable USB Model)
                    // If a connection can be processed normally, it's normal plugable USB model
                    if (isNeedShowWebDlg && this.processingViewTimer.ElapsedMilliseconds >
                        Properties.ViewModelSettings.TimerForUSBConnectManualDlg)
                    {
                        // Show web manual message box
                        this.isNeedShowWebDlg = false;
                        // The flag is cleared before the prompt so the message box is offered at
                        // most once per screen, even though the loop keeps running while it is
                        // open.
                        this.ShowWebManualMessageBoxCommand.Execute();
                    }

                    // StatusDetection method,
                    // check USB detection status according to timer event
                    if (this.esUseCase.SearchTargetUsbPrinter() == ViewProcessResult.Next)
                    {
                        // USBCheckStatus.Detected
                        if (this.esUseCase?.DetectedAllPrinters.ToList()
                                .Exists(mp => mp.IsUnsupported == false) == true)
                        {
                            // Detection alone is not enough: at least one detected printer must
                            // have IsUnsupported false, otherwise polling continues.
                            retVal = ViewProcessResult.Next;
                            break;
                        }
                    }

                    // if Cancelled or Disposed, break loop
                    if (this.IsStartupCancelledOrDisposed())
                    {
                        // Cancellation is checked after the detection step, so a printer found in
                        // the same pass still ends the loop through the earlier break.
                        break;
                    }

                    // waite...
                    Thread.Sleep(100);
                }

                // retVal is Next when the loop ended on detection, and stays Error when it ended
                // on cancellation.
                return retVal;
            };
            
            #region CommandDefine
            // Check as follows
            // When registering a new processing, add CommandTypes according to the following rule.
            // ViewCommandType.General:e.g. Cancel, Help, Web manual, ConfirmError
            // ViewCommandType.Finish:The "Next" process of the last view and the process leading to the end
            // ViewCommandType.NotProcess:The processing that doesn't occur usually. (e.g. Authentication error eventual process)
            // ViewCommandType.Inner:The processing inside the processing path. (e.g. internal navigation)
            // ViewCommandType.NextStep:The "Next" process and the process to move to the next step.

            // ShowWebManualMessageBoxCommand
            this.ShowWebManualMessageBoxCommand = this.RegisterInnerCommand(
                () =>
                {
                    // Execute Show Dialog 
                    this.IsShowWebDlg = true;
                    // IsShowWebDlg stays true for as long as this modal box is open and is reset
                    // after the user answers.
                    MessageBoxReturnType result = ShowMessageBox(MessageBoxType.RecommendOpenUSBWebManual);

                    // open web manual
                    if (result == MessageBoxReturnType.Yes)
                    {
                        // Yes opens the manual in the browser; any answer other than Yes or No
                        // does nothing.
                        this.InnerCommandForSelectOpenWeb.Execute();
                    }

                    // not open web manual
                    else if (result == MessageBoxReturnType.No)
                    {
                        this.InnerCommandForSelectNotOpenWeb.Execute();
                    }

                    // Reset after the dialog returns, whichever button closed it.
                    this.IsShowWebDlg = false;
                },
                nameof(this.ShowWebManualMessageBoxCommand),
                ViewCommandType.Inner);

            // OtherConnectIFCommand
            this.OtherConnectIFCommand = this.RegisterCommand(
                () =>
                {
                // Cancel startup
                this.processingViewTimer.Stop();
                    // Stopping the stopwatch and cancelling startup end the polling loop before
                    // navigation, so the loop and this handler do not both move the wizard on.
                    this.OnStartupCancelToken?.Cancel();

                    // GoToNext runs PreNextProcess first, which only allows moving on once a
                    // target printer is set.
                    this.GoToNext(this.PreNextProcess, null, this.OnPreNextCancelToken);
                },
            "OtherConnectIFCommand",
                ViewCommandType.General);
            
            // OpenWebManualCommand
            this.OpenWebManualCommand = this.RegisterCommand(
                () =>
                {
                    // Opening the manual directly also clears the pending prompt, so the timed
                    // message box will not appear afterwards.
                    this.esUseCase.OpenWebViaBrowser(nameof(WaitConnectUSBViewModel));

                    // Execute timer recovers it
                    this.isNeedShowWebDlg = false;
                },
                nameof(this.OpenWebManualCommand),
                ViewCommandType.Help);

            // InnerCommandForSelectOpenWeb
            this.InnerCommandForSelectOpenWeb = this.RegisterInnerCommand(
                () =>
                {
                    // The key passed here differs from the one used by OpenWebManualCommand, so
                    // each path opens the page registered under its own name.
                    this.esUseCase.OpenWebViaBrowser("RecommendOpenUSBWebManual");
                },
                nameof(this.InnerCommandForSelectOpenWeb),
                ViewCommandType.Help);

            // InnerCommandForSelectNotOpenWeb
            this.InnerCommandForSelectNotOpenWeb = this.RegisterInnerCommand(
                () =>
                {
                // When select No, in the case of using plug and play model, do nothing
                // wait connection...
                },
                nameof(this.InnerCommandForSelectNotOpenWeb),
                ViewCommandType.NotProcess);
            #endregion

            #region PreProcess
            // PreNextProcess
            this.PreNextProcess = () =>
            {
                // Navigation is allowed only after the use case has chosen a target printer; null
                // blocks it.
                return this.esUseCase.TargetPrinter != null;
            };
            #endregion
        }
        #endregion

        #region properties
        /// <summary>
        /// other connection IF command 
        /// </summary>
        public CommandExecutor OtherConnectIFCommand
        {
            get; set;
        }

        public CommandExecutor OpenWebManualCommand
        {
            get; set;
        }

        /// <summary>
        /// active show web dlg
        /// </summary>
        internal bool IsShowWebDlg
        {
            get; set;
        }
        /// <summary>
        /// InnerCommandForSelectOpenWeb
        /// </summary>
        internal CommandExecutor InnerCommandForSelectOpenWeb
        {
            get; set;
        }
        /// <summary>
        /// InnerCommandForSelectNotOpenWeb
        /// </summary>
        internal CommandExecutor InnerCommandForSelectNotOpenWeb
        {
            get; set;
        }
        /// <summary>
        /// ShowWebManualMessageBoxCommand
        /// </summary>
        internal CommandExecutor ShowWebManualMessageBoxCommand
        {
            get; set;
        }
        /// <summary>
        /// isNeedShowWebDiag
        /// </summary>
        private bool isNeedShowWebDlg = true;

        /// <summary>
        /// elapse time for USB connect check
        /// </summary>
        private readonly System.Diagnostics.Stopwatch processingViewTimer = new System.Diagnostics.Stopwatch();
        #endregion

        #region public method
        /// <summary>
        /// OnNavigatedAsync
        /// </summary>
        /// <returns>Navigated Result</returns>
        public override async Task OnNavigatedAsync()
        {
            // The base navigation finishes first; the stopwatch is then stopped so elapsed time no
            // longer grows on this screen.
            await base.OnNavigatedAsync().ConfigureAwait(false);
            this.processingViewTimer.Stop();     

            // Move to next process when view OnNavigated
            // if Cancelled or Disposed, don't goto next
            if (!this.IsStartupCancelledOrDisposed())
            {
                // Auto-navigation is skipped when startup was cancelled or the view was disposed,
                // so a cancelled screen does not also advance on its own.
                this.AutoNavigateCommand.Execute();
            }
        }
        #endregion
    }
}
