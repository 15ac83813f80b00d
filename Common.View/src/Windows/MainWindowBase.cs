using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;

namespace Selnevel.IJ.Common.View.Windows
{
    /// <summary>
    /// The wizard's window: shows one screen at a time in its page host, created by name through
    /// the view-model factory and shown by the view found for its view model, a popup over it in
    /// its popup host, and a processing popup when moving on takes long.
    /// </summary>
    public abstract class MainWindowBase : Window, IWindowHandler
    {
        #region Field

        /// <summary>Creates the screens' view models.</summary>
        private readonly IViewModelFactory viewModelFactory;

        /// <summary>Shows the processing popup once moving on took NotifyStartTime.</summary>
        private readonly DispatcherTimer processingViewTimer;

        /// <summary>How long the processing popup has been shown.</summary>
        private readonly Stopwatch processingViewStopwatch = new Stopwatch();

        /// <summary>Whether the popup shown is the processing popup.</summary>
        private volatile bool isProcessingPopupShown;

        /// <summary>Whether the exit button closes the window.</summary>
        private volatile bool isExitButtonEnabled = true;

        /// <summary>Whether the application itself closes the window.</summary>
        private bool isClosingByApplication;

        #endregion Field

        #region Constructor

        /// <summary>
        /// Creates the window and hands it to the view models through the factory.
        /// </summary>
        /// <param name="viewModelFactory">Creates the screens' view models.</param>
        protected MainWindowBase(IViewModelFactory viewModelFactory)
        {
            this.viewModelFactory = viewModelFactory ?? throw new ArgumentNullException(nameof(viewModelFactory));
            this.viewModelFactory.WindowHandler = this;

            this.processingViewTimer = new DispatcherTimer(DispatcherPriority.Normal, this.Dispatcher);
            this.processingViewTimer.Tick += this.ProcessingViewTimer_Tick;

            // The Win32 handle exists from SourceInitialized on.
            this.SourceInitialized += (sender, e) => this.SetWindowStyle();
            this.Closing += this.MainWindowBase_Closing;
        }

        #endregion Constructor

        #region Property

        /// <summary>
        /// Whether the PC is rebooted once the application closed.
        /// </summary>
        public static bool IsNeedReboot { get; private set; }

        /// <summary>
        /// Host of the current screen: its content is the screen's view model.
        /// </summary>
        public abstract ContentControl PageContentBase { get; set; }

        /// <summary>
        /// Host of the popup shown over the screen.
        /// </summary>
        public abstract ContentControl PopupContentBase { get; set; }

        /// <summary>
        /// Grid between the screen and the popup, which covers the screen while a popup is shown.
        /// </summary>
        protected abstract Grid FocusGuardBase { get; set; }

        /// <summary>
        /// Time [ms] moving on may take before the processing popup is shown.
        /// </summary>
        protected virtual int NotifyStartTime { get; set; } = 500;

        /// <summary>
        /// Time [ms] the processing popup stays at least, so that it does not flash.
        /// </summary>
        protected virtual int NotifyEndMinTime { get; set; } = 500;

        #endregion Property

        #region Public Method

        /// <summary>
        /// Shows the window with the first screen.
        /// </summary>
        public void ShowTopView()
        {
            var entryAssembly = Assembly.GetEntryAssembly();
            this.Title = entryAssembly?.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? entryAssembly?.GetName().Name ?? string.Empty;
            this.Show();
            this.Navigate(this.viewModelFactory.TopViewModelName);
        }

        /// <summary>
        /// Shows the screen of the named view model in place of the current one, and starts it.
        /// </summary>
        /// <param name="nextViewModelName">Class name of the next view model.</param>
        public virtual void Navigate(string nextViewModelName)
        {
            if (string.IsNullOrWhiteSpace(nextViewModelName))
            {
                throw new ArgumentNullException(nameof(nextViewModelName));
            }

            // Created before the current screen is left, so a failing creation keeps it.
            var nextViewModel = this.viewModelFactory.CreateInstance(nextViewModelName);

            this.ResetProcessingViewTimer(false);
            this.DisposeAndDeletePopup();

            this.RunOnUIThread(() =>
            {
                var previousViewModel = this.PageContentBase.Content as IViewModelBase;

                // Emptied first, so that a screen shown again gets a new view.
                this.PageContentBase.Content = null;
                this.PageContentBase.Content = nextViewModel;
                previousViewModel?.Dispose();
                this.UpdateExitButton(nextViewModel);
            });

            nextViewModel.OnNavigatedAsync().ContinueWith(
                t => CrossModelHandler.TraceLog("Startup of " + nextViewModelName + " failed : " + t.Exception?.GetBaseException()),
                TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Closes the popup shown over the screen.
        /// </summary>
        public void HidePopupDialog()
        {
            this.DisposeAndDeletePopup();
            this.RunOnUIThread(() => this.UpdateExitButton(this.PageContentBase.Content as IViewModelBase));
        }

        /// <summary>
        /// Shows the processing popup if moving on takes longer than NotifyStartTime.
        /// </summary>
        public void PrepareForNavigate()
        {
            this.ResetProcessingViewTimer(true);
        }

        /// <summary>
        /// Stops waiting to show the processing popup and closes it when shown.
        /// </summary>
        public void StopPreparingNavigate()
        {
            bool wasShown = this.isProcessingPopupShown;
            this.ResetProcessingViewTimer(false);
            if (wasShown)
            {
                this.HidePopupDialog();
            }
        }

        /// <summary>
        /// Closes the window and so ends the wizard.
        /// </summary>
        /// <param name="isNeedReboot">Whether the PC is rebooted once the application closed.</param>
        public void CloseWindow(bool isNeedReboot)
        {
            IsNeedReboot = isNeedReboot;
            this.ResetProcessingViewTimer(false);
            this.DisposeAndDeletePopup();
            this.RunOnUIThread(() =>
            {
                this.isClosingByApplication = true;
                (this.PageContentBase.Content as IViewModelBase)?.Dispose();
                this.Close();
            });
        }

        #endregion Public Method

        #region Protected Method

        /// <summary>
        /// Stops the exit button from closing the window, while a popup is shown.
        /// </summary>
        protected void DisableExitButton()
        {
            this.isExitButtonEnabled = false;
        }

        /// <summary>
        /// Removes and disposes the popup shown, and uncovers the screen.
        /// </summary>
        protected void DisposeAndDeletePopup()
        {
            this.RunOnUIThread(() =>
            {
                var popup = this.PopupContentBase.Content;
                this.PopupContentBase.Content = null;
                (popup as IDisposable)?.Dispose();
                this.FocusGuardBase.Background = null;
                this.isProcessingPopupShown = false;
            });
        }

        /// <summary>
        /// Stops waiting to show the processing popup, and starts waiting again if asked. When
        /// the processing popup is shown and not restarted, returns only once it was shown
        /// NotifyEndMinTime.
        /// </summary>
        /// <param name="isRestart">Whether to start waiting again.</param>
        protected void ResetProcessingViewTimer(bool isRestart)
        {
            this.RunOnUIThread(() =>
            {
                this.processingViewTimer.Stop();
                if (isRestart)
                {
                    this.processingViewTimer.Interval = TimeSpan.FromMilliseconds(this.NotifyStartTime);
                    this.processingViewTimer.Start();
                }
            });

            if (!isRestart && this.isProcessingPopupShown)
            {
                long rest = this.NotifyEndMinTime - this.processingViewStopwatch.ElapsedMilliseconds;
                if (rest > 0)
                {
                    Thread.Sleep((int)rest);
                }
            }
        }

        /// <summary>
        /// Runs an action on the window's thread and waits for it.
        /// </summary>
        /// <param name="action">The action.</param>
        protected void RunOnUIThread(Action action)
        {
            if (this.Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                this.Dispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Runs a function on the window's thread and gives its result.
        /// </summary>
        /// <typeparam name="T">The result type.</typeparam>
        /// <param name="func">The function.</param>
        /// <returns>Its result.</returns>
        protected T RunOnUIThread<T>(Func<T> func)
        {
            return this.Dispatcher.CheckAccess() ? func() : this.Dispatcher.Invoke(func);
        }

        /// <summary>
        /// Styles the window once its Win32 handle exists.
        /// </summary>
        protected abstract void SetWindowStyle();

        /// <summary>
        /// Shows the processing popup.
        /// </summary>
        protected abstract void ShowProcessingPopupDialog();

        /// <summary>
        /// Gives the page host the lookup of the screens' views, once the window's XAML is loaded.
        /// </summary>
        /// <param name="e">Not used.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            if (this.PageContentBase != null)
            {
                this.PageContentBase.ContentTemplateSelector = new ViewTemplateSelector(this.GetType().Assembly);
            }
        }

        #endregion Protected Method

        #region Private Method

        private void ProcessingViewTimer_Tick(object sender, EventArgs e)
        {
            this.processingViewTimer.Stop();
            this.ShowProcessingPopupDialog();
            this.isProcessingPopupShown = true;
            this.processingViewStopwatch.Restart();
        }

        // The screen's view model tells whether the exit button closes the window on it.
        private void UpdateExitButton(IViewModelBase viewModel)
        {
            var state = viewModel?.ExitButtonState ?? ExitButtonState.Enabled;
            this.isExitButtonEnabled = state != ExitButtonState.Hide && state != ExitButtonState.PreviousDisable;
        }

        // The caption's close button is the exit button: it closes only where the screen allows,
        // and never while a popup is shown.
        private void MainWindowBase_Closing(object sender, CancelEventArgs e)
        {
            if (this.isClosingByApplication)
            {
                return;
            }

            if (!this.isExitButtonEnabled)
            {
                e.Cancel = true;
                return;
            }

            this.processingViewTimer.Stop();
            (this.PageContentBase.Content as IViewModelBase)?.Dispose();
        }

        #endregion Private Method
    }
}
