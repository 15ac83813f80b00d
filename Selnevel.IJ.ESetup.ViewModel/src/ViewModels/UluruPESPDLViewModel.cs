/*
 * Runs the download screen that fetches the latest printer software through the shared
 * online-process use case and shows its progress. The startup process subscribes to the use case's
 * PropertyChanged, runs the download synchronously, then unsubscribes and keeps the result.
 * Progress events switch the bar from marquee to a counted bar and are throttled so the display
 * changes at most about once a second. After navigation, a FAIL result opens the download error
 * popup, and any other result auto-navigates onward.
 */
using System;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Diagnostics;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
  using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

  /// <summary>
  /// Class of DownloadViewModel.
  /// </summary>
  public sealed class UluruPESPDLViewModel : DownloadViewModelBase
  {
    /** Member variables*/
    /// <summary>
    /// Member variable for Model
    /// </summary>
    private readonly IESetupMyPreparationUseCase esMyPreparationUseCase;
    /// <summary>
    /// Indicates whether the progress bar is marquee(indefinite) state.
    /// </summary>
    private bool isMarquee = true;
    /// <summary>
    /// Time when changed the UI last.
    /// </summary>
    private DateTime changeUITime;
    /// <summary>
    /// Total numbers of Processes.
    /// </summary>
    private int totalProcessCount;
    /// <summary>
    /// Result of Download.
    /// </summary>
    private ViewProcessResult downloadResult;
    /// <summary>
    /// Current numbers of Processes.
    /// </summary>
    private int currentProcessCount;

    /** Constructor */
    /// <summary>
    /// The Constructor
    /// </summary>
    /// <param name="objectArgs">
    /// objectArgs arg1:bool Checkbox result.<para />
    /// </param>
    public UluruPESPDLViewModel(object[] objectArgs)
      : base(objectArgs, PopupType.UluruDownloadError, ViewModelLogInfo.GetSrcFilePathFromThisMethodInSrcPath(ViewModelLogInfo.GetThisMethod()))
    {
      esMyPreparationUseCase = this.ExtractAppUseCase<IESetupMyPreparationUseCase>();
      // If either use case is missing, no startup or cancel process is set, and the screen only
      // offers Cancel.
      if ((base.MsOnlineProcessUseCase != null) && (esMyPreparationUseCase != null))
      {
        // changeUITime is set before subscribing, so the first progress event is measured from the
        // start of the download.
        base.StartupProcess = (() =>
        {
          // Set PropertyChanged to Online Process Usecase. 
          this.changeUITime = DateTime.Now;
          MsOnlineProcessUseCase.PropertyChanged += ESetupOnlineProcessUseCase_PropertyChanged;

          // Execute Download Latest Process
          downloadResult = base.MsOnlineProcessUseCase.ExecuteCommonLatestDLProcess();

          // Unsubscribing after the download stops events from a shared use case from reaching
          // this screen once it is done.
          MsOnlineProcessUseCase.PropertyChanged -= ESetupOnlineProcessUseCase_PropertyChanged;
          return downloadResult;
        });
        // This lets the base class stop the running download through the use case.
        base.CancelStartupProcess = (() =>
        {
          MsOnlineProcessUseCase.CancelProcess();
        });
      }

      this.CancelCommand = base.RegisterCommand(new Action(
        () =>
        {
          // This only signals the base class's startup token, which is null when no startup is
          // running.
          OnStartupCancelToken?.Cancel();
        }),
        nameof(CancelCommand), ViewCommandType.Navigate
      );
    }

    /// <summary>
    /// Gets or sets the value indicates whether the ProgressBar is Marquee or not 
    /// </summary>
    public bool IsMarquee
    {
      get { return this.isMarquee; }
      set { this.SetProperty(ref this.isMarquee, value, this.GetPropertyName()); }
    }

    /// <summary>
    /// Gets or sets the value indicates the count ratio on Progresss Bar. 
    /// </summary>
    public int CurrentProcessCount
    {
      get { return this.currentProcessCount; }
      set { this.SetProperty(ref this.currentProcessCount, value, this.GetPropertyName()); }
    }

    /// <summary>
    /// Gets or sets the number of Files downloading. 
    /// </summary>
    public int TotalProcessCount
    {
      get { return this.totalProcessCount; }
      set { this.SetProperty(ref totalProcessCount, value, this.GetPropertyName()); }
    }

    /// <summary>
    /// Gets or sets the Binding Command for Cancel button.   
    /// </summary>
    public CommandExecutor CancelCommand { get; set; }

    /** Functions */
    /// <summary>
    /// OnLoaded
    /// </summary>
    /// <returns></returns>
    public override async Task OnNavigatedAsync()
    {
      await base.OnNavigatedAsync().ConfigureAwait(false);
      // downloadResult is set only by the startup process, so if that never ran, it keeps the
      // enum's default value here.
      if (downloadResult == ViewProcessResult.FAIL)
      {
        base.ShowErrorPopupCommand.Execute();
      }
      else
      {
        this.AutoNavigateCommand.Execute();
      }
    }

    /// <summary>
    /// The function for being called when Processs Count value has been changed. 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ESetupOnlineProcessUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Events from any other sender are ignored.
      if (sender is IESetupOnlineProcessUseCase)
      {
        if (e.PropertyName == "TotalProcessCount")
        {
          // A total of zero leaves the bar in marquee mode, so nothing gets counted against an
          // empty total.
          if (((IESetupOnlineProcessUseCase)sender).TotalProcessCount == 0)
          {
            return;
          }
          // Every sleep below blocks the thread that raised PropertyChanged.
          this.WaitProgressBarUIChange();
          this.TotalProcessCount = ((IESetupOnlineProcessUseCase)sender).TotalProcessCount;
          // Leaving marquee here also enables the CurrentProcessCount branch below.
          this.IsMarquee = false;
          this.changeUITime = DateTime.Now;
        }
        else if (e.PropertyName == "CurrentProcessCount")
        {
          // Counts that arrive before a non-zero total are dropped while the bar is still a
          // marquee.
          if (this.IsMarquee)
          {
            return;
          }
          this.WaitProgressBarUIChange();
          this.CurrentProcessCount = ((IESetupOnlineProcessUseCase)sender).CurrentProcessCount;
          changeUITime = DateTime.Now;

          // Wait after 100% completion.
          if (this.CurrentProcessCount == this.TotalProcessCount)
          {
            // This holds the full bar for 2 seconds at completion, for example at 5 of 5.
            System.Threading.Thread.Sleep(2000);
          }
        }
      }
    }

    /// <summary>
    /// Wait UI Change
    /// </summary>
    private void WaitProgressBarUIChange()
    {
      // This is the milliseconds since the last visible change of the bar.
      double diffUTime = (DateTime.Now - this.changeUITime).TotalMilliseconds;
      // A negative gap, caused by the clock moving back, or a gap of 1000 ms or more needs no
      // wait.
      if ((diffUTime >= 0) && (diffUTime < 1000))
      {
        // For example, a change 300 ms after the last one sleeps 700 ms, so updates are spaced at
        // least one second apart.
        System.Threading.Thread.Sleep((1000 - Convert.ToInt32(diffUTime)));
      }
    }
  }
}
