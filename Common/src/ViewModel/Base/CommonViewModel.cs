using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;

namespace Selnevel.IJ.Common.ViewModel.Base
{
    /// <summary>
    /// Base of the view model of a wizard screen: its use cases, commands and processes, the
    /// record of them in the activity history, and navigation through the route navigator and
    /// the window.
    /// </summary>
    public abstract class CommonViewModel : BindablePropertyBase, IViewModelBase
    {
        private static readonly object ViewStateSyncRoot = new object();

        // Kept per screen class, so that a screen shown again (after going back) shows what the
        // user left on it.
        private static readonly Dictionary<string, object> ViewStates = new Dictionary<string, object>();

        private readonly object[] objectArgs;

        private readonly string viewModelName;

        private bool isPopupShow;

        private volatile bool isDisposed;

        /// <summary>
        /// Creates the screen's view model and records the screen in the activity history.
        /// </summary>
        /// <param name="objectArgs">The app use cases of the screen.</param>
        /// <param name="skipOnBack">What going back does at this screen.</param>
        /// <param name="exitButtonState">How the exit button behaves on this screen.</param>
        /// <param name="caller">Source file of the screen's class.</param>
        protected CommonViewModel(object[] objectArgs, SkipBackState skipOnBack, ExitButtonState exitButtonState, [CallerFilePath] string caller = null)
        {
            this.objectArgs = objectArgs ?? new object[0];
            this.viewModelName = this.GetType().Name;
            this.SkipBackState = skipOnBack;
            this.ExitButtonState = exitButtonState;
            this.Caller = caller;

            ActivityHistory.AddView(this.viewModelName, skipOnBack);
            CrossModelHandler.TraceLog("Create " + this.viewModelName, ".ctor", caller);

            this.AutoNavigateCommand = this.RegisterCommand(
                () =>
                {
                    this.RunProcess(nameof(this.PreAutoNavigateProcess), this.PreAutoNavigateProcess == null ? (Func<object>)null : () => this.PreAutoNavigateProcess());
                    this.NavigateToNext();
                },
                nameof(this.AutoNavigateCommand),
                ViewCommandType.Navigate);

            this.InnerGotoNextCommand = this.RegisterInnerCommand(() => this.GoToNext(), nameof(this.InnerGotoNextCommand), ViewCommandType.Inner);

            this.BackCommand = this.RegisterCommand(
                () =>
                {
                    this.RunProcess(nameof(this.PreBackProcess), this.PreBackProcess);
                    string previousViewModelName = ActivityHistory.RemoveViewsForBack();
                    if (previousViewModelName != null)
                    {
                        WindowHandler?.Navigate(previousViewModelName);
                    }
                },
                nameof(this.BackCommand),
                ViewCommandType.Back);
        }

        /// <summary>
        /// Moves on by itself: runs PreAutoNavigateProcess, then shows the next screen.
        /// </summary>
        public CommandExecutor AutoNavigateCommand { get; }

        /// <summary>
        /// Moves on from code: runs PreNextProcess, then shows the next screen.
        /// </summary>
        public CommandExecutor InnerGotoNextCommand { get; }

        /// <summary>
        /// Goes back: runs PreBackProcess, then shows the nearest earlier screen that going back stops at.
        /// </summary>
        public CommandExecutor BackCommand { get; }

        /// <summary>
        /// How the exit button behaves on this screen.
        /// </summary>
        public ExitButtonState ExitButtonState { get; }

        /// <summary>
        /// What going back does at this screen.
        /// </summary>
        public SkipBackState SkipBackState { get; }

        /// <summary>
        /// Whether a popup is shown over the screen.
        /// </summary>
        public bool IsPopupShow
        {
            get => this.isPopupShow;
            set => this.SetProperty(ref this.isPopupShow, value);
        }

        /// <summary>
        /// The window of the wizard. Static, since screens already show message boxes while
        /// they are constructed; the view-model factory sets it from the window.
        /// </summary>
        internal static IWindowHandler WindowHandler { get; set; }

        /// <summary>
        /// Decides the next screen; set by the view-model factory.
        /// </summary>
        internal RouteNavigatorBase RouteNavigator { get; set; }

        /// <summary>
        /// Source file of the screen's class.
        /// </summary>
        protected string Caller { get; }

        /// <summary>
        /// The result a failed step returns.
        /// </summary>
        protected ViewProcessResult ErrorResult => ViewProcessResult.Failure;

        /// <summary>
        /// Work done once the screen is shown, on a worker thread; recorded as "StartupProcess".
        /// </summary>
        protected Func<object> StartupProcess { get; set; }

        /// <summary>
        /// Called when <see cref="OnStartupCancelToken"/> is cancelled while the startup process runs.
        /// </summary>
        protected Action CancelStartupProcess { get; set; }

        /// <summary>
        /// Work done before moving on; recorded as "PreNextProcess".
        /// </summary>
        protected Func<object> PreNextProcess { get; set; }

        /// <summary>
        /// Work done before moving on by itself; recorded as "PreAutoNavigateProcess".
        /// </summary>
        protected Func<bool> PreAutoNavigateProcess { get; set; }

        /// <summary>
        /// Work done before going back; recorded as "PreBackProcess".
        /// </summary>
        protected Func<object> PreBackProcess { get; set; }

        /// <summary>
        /// Cancels the startup process; cancelled also when the screen is disposed.
        /// </summary>
        protected CancellationTokenSource OnStartupCancelToken { get; } = new CancellationTokenSource();

        /// <summary>
        /// Cancels moving on; cancelled also when the screen is disposed.
        /// </summary>
        protected CancellationTokenSource OnPreNextCancelToken { get; } = new CancellationTokenSource();

        /// <summary>
        /// Runs the startup process on a worker thread, so the screen stays live meanwhile, and
        /// records its result.
        /// </summary>
        /// <returns>The task that ends when the startup process ended.</returns>
        public virtual async Task OnNavigatedAsync()
        {
            var startupProcess = this.StartupProcess;
            if (startupProcess == null)
            {
                return;
            }

            using (this.OnStartupCancelToken.Token.Register(() => this.CancelStartupProcess?.Invoke()))
            {
                await Task.Run(() => this.RunProcess(nameof(this.StartupProcess), startupProcess)).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Ends the screen: cancels its startup process and moving on.
        /// </summary>
        public void Dispose()
        {
            if (this.isDisposed)
            {
                return;
            }

            this.isDisposed = true;

            // The tokens are cancelled but not disposed: a startup process may still poll them.
            this.OnStartupCancelToken.Cancel();
            this.OnPreNextCancelToken.Cancel();
        }

        /// <summary>
        /// Forgets what the screens kept, for a fresh start.
        /// </summary>
        internal static void ClearViewStates()
        {
            lock (ViewStateSyncRoot)
            {
                ViewStates.Clear();
            }
        }

        /// <summary>
        /// Gives the app use case of the given type among those the screen was created with.
        /// </summary>
        /// <typeparam name="T">The use-case interface.</typeparam>
        /// <returns>The use case, or null when the screen has none of that type.</returns>
        protected T ExtractAppUseCase<T>()
            where T : class
        {
            return this.objectArgs.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Registers a command that the view executes.
        /// </summary>
        /// <param name="execute">What the command does.</param>
        /// <param name="commandName">Name of the command.</param>
        /// <param name="commandType">Kind of the command.</param>
        /// <returns>The command.</returns>
        protected CommandExecutor RegisterCommand(Action execute, string commandName, ViewCommandType commandType = ViewCommandType.Normal)
        {
            return new CommandExecutor(execute, commandName, commandType, this.viewModelName, this.FindCommandName);
        }

        /// <summary>
        /// Registers a command that the view executes, named after the property that holds it.
        /// </summary>
        /// <param name="execute">What the command does.</param>
        /// <param name="commandType">Kind of the command.</param>
        /// <returns>The command.</returns>
        protected CommandExecutor RegisterCommand(Action execute, ViewCommandType commandType = ViewCommandType.Normal)
        {
            return this.RegisterCommand(execute, null, commandType);
        }

        /// <summary>
        /// Registers a command that the screen executes from code.
        /// </summary>
        /// <param name="execute">What the command does.</param>
        /// <param name="commandName">Name of the command.</param>
        /// <param name="commandType">Kind of the command.</param>
        /// <returns>The command.</returns>
        protected CommandExecutor RegisterInnerCommand(Action execute, string commandName, ViewCommandType commandType = ViewCommandType.Inner)
        {
            return this.RegisterCommand(execute, commandName, commandType);
        }

        /// <summary>
        /// Registers a command that the screen executes from code, named after the property that holds it.
        /// </summary>
        /// <param name="execute">What the command does.</param>
        /// <param name="commandType">Kind of the command.</param>
        /// <returns>The command.</returns>
        protected CommandExecutor RegisterInnerCommand(Action execute, ViewCommandType commandType = ViewCommandType.Inner)
        {
            return this.RegisterCommand(execute, null, commandType);
        }

        /// <summary>
        /// Runs <see cref="PreNextProcess"/> and shows the next screen.
        /// </summary>
        protected void GoToNext()
        {
            this.GoToNext(this.PreNextProcess, null, this.OnPreNextCancelToken);
        }

        /// <summary>
        /// Runs the given pre-next process, records it as "PreNextProcess" and shows the screen
        /// the route navigator names, unless moving on was cancelled meanwhile.
        /// </summary>
        /// <param name="preNextProcess">Work done before moving on, or null.</param>
        /// <param name="canGoToNext">Decides from the pre-next result whether to move on; null moves on.</param>
        /// <param name="cancelToken">Cancels moving on, or null.</param>
        protected void GoToNext(Func<object> preNextProcess, Func<object, bool> canGoToNext, CancellationTokenSource cancelToken)
        {
            object result = this.RunProcess(nameof(this.PreNextProcess), preNextProcess);

            // The screen may have been left while the pre-next process ran.
            if (cancelToken?.IsCancellationRequested == true)
            {
                return;
            }

            if (canGoToNext != null && !canGoToNext(result))
            {
                return;
            }

            this.NavigateToNext();
        }

        /// <summary>
        /// Goes back to the first screen and forgets the screens shown and what they kept.
        /// </summary>
        protected void BackToTop()
        {
            string topViewModelName = ActivityHistory.TopViewModelName;
            ActivityHistory.ClearViews();
            ClearViewStates();
            if (topViewModelName != null)
            {
                WindowHandler?.Navigate(topViewModelName);
            }
        }

        /// <summary>
        /// Ends the wizard.
        /// </summary>
        protected void CloseWindow()
        {
            WindowHandler?.CloseWindow(false);
        }

        /// <summary>
        /// Ends the wizard and reboots the PC after the application closed.
        /// </summary>
        protected void CloseWindowAndReboot()
        {
            WindowHandler?.CloseWindow(true);
        }

        /// <summary>
        /// Closes the popup shown over the screen.
        /// </summary>
        protected void HidePopupDialog()
        {
            WindowHandler?.HidePopupDialog();
            this.IsPopupShow = false;
        }

        /// <summary>
        /// Shows that the screen is busy before a slow step.
        /// </summary>
        protected void PrepareForNavigate()
        {
            WindowHandler?.PrepareForNavigate();
        }

        /// <summary>
        /// Stops showing that the screen is busy, when it stays.
        /// </summary>
        protected void StopPreparingNavigate()
        {
            WindowHandler?.StopPreparingNavigate();
        }

        /// <summary>
        /// Whether the startup process should stop: it was cancelled or the screen was left.
        /// </summary>
        /// <returns>True when it should stop.</returns>
        protected bool IsStartupCancelledOrDisposed()
        {
            return this.isDisposed || this.OnStartupCancelToken.IsCancellationRequested;
        }

        /// <summary>
        /// Gives a property's value as this screen class last kept it, or the default when it
        /// kept none, and puts it in the field.
        /// </summary>
        /// <typeparam name="T">The property type.</typeparam>
        /// <param name="field">The backing field.</param>
        /// <param name="defaultValue">The value until one is kept.</param>
        /// <param name="propertyName">The property's name; the caller's member name when left out.</param>
        /// <returns>The value.</returns>
        protected T GetViewStateProperty<T>(ref T field, T defaultValue = default(T), [CallerMemberName] string propertyName = null)
        {
            lock (ViewStateSyncRoot)
            {
                field = ViewStates.TryGetValue(this.GetViewStateKey(propertyName), out object value) ? (T)value : defaultValue;
            }

            return field;
        }

        /// <summary>
        /// Sets a property, keeps its value for this screen class and raises PropertyChanged
        /// when it changed.
        /// </summary>
        /// <typeparam name="T">The property type.</typeparam>
        /// <param name="field">The backing field.</param>
        /// <param name="value">The new value.</param>
        /// <param name="propertyName">The property's name; the caller's member name when left out.</param>
        /// <returns>True when the value changed.</returns>
        protected bool SetViewStateProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            lock (ViewStateSyncRoot)
            {
                ViewStates[this.GetViewStateKey(propertyName)] = value;
            }

            return this.SetProperty(ref field, value, propertyName);
        }

        private string GetViewStateKey(string propertyName)
        {
            return this.GetType().FullName + "." + propertyName;
        }

        private object RunProcess(string processName, Func<object> process)
        {
            if (process == null)
            {
                return null;
            }

            object result = process();
            ActivityHistory.AddProcess(new ViewProcess(this.viewModelName, processName, result));
            CrossModelHandler.TraceLog("Process " + this.viewModelName + "." + processName + " : " + result);
            return result;
        }

        private void NavigateToNext()
        {
            string nextViewModelName = this.RouteNavigator?.GetNextViewModelName();
            CrossModelHandler.TraceLog("Next of " + this.viewModelName + " : " + nextViewModelName);
            if (!string.IsNullOrEmpty(nextViewModelName))
            {
                WindowHandler?.Navigate(nextViewModelName);
            }
        }

        // A command registered without a name is named after the property of this screen that
        // holds it, public or not, declared here or in a base class.
        private string FindCommandName(CommandExecutor command)
        {
            for (var type = this.GetType(); type != null; type = type.BaseType)
            {
                foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(CommandExecutor).IsAssignableFrom(property.PropertyType)
                        && property.GetIndexParameters().Length == 0
                        && property.GetMethod != null
                        && ReferenceEquals(property.GetValue(this), command))
                    {
                        return property.Name;
                    }
                }
            }

            return null;
        }
    }
}
