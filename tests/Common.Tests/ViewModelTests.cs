/*
 * Drives view models through ViewModelFactory, which looks up each screen by class name. It gives
 * each screen the app use cases listed for it, through the FactoryTests use-case factory, and
 * attaches the route navigator listed for it. The Window fake records only navigation.
 * SearchRouteNavigator copies the last command and the current process list from the static
 * ActivityHistory at the moment it picks the next screen. The tests then read ActivityHistory and
 * the recorded navigations to see what each step of startup, next and back left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// Screens created by the view-model factory, what the activity history hands their route
    /// navigators, and going back.
    /// </summary>
    public class ViewModelTests
    {
        /// <summary>
        /// Only Navigate records anything; the other calls are accepted and ignored, and a message
        /// box always answers 0.
        /// </summary>
        public sealed class Window : IWindowHandler, IPopupHandler<int, string, string>
        {
            public List<string> Navigated { get; } = new List<string>();

            public void Navigate(string nextViewModelName) => this.Navigated.Add(nextViewModelName);

            public void HidePopupDialog()
            {
            }

            public void PrepareForNavigate()
            {
            }

            public void StopPreparingNavigate()
            {
            }

            public void CloseWindow(bool isNeedReboot)
            {
            }

            public int ShowMessageBox(string messageBoxType, string message) => 0;

            public void ShowPopupDialog(string popupType)
            {
            }
        }

        public sealed class SearchViewModel : ViewModelBase<int, string, string>
        {
            public SearchViewModel(object[] objectArgs)
                : base(objectArgs, SkipBackState.Enabled, ExitButtonState.Enabled)
            {
                // Pulls the app use case that implements IConnection out of the constructor
                // arguments the factory passes in.
                this.Connection = this.ExtractAppUseCase<FactoryTests.IConnection>();
                this.StartupProcess = () => ViewProcessResult.Success;
                this.PreNextProcess = () => true;
                // GoToNext runs PreNextProcess before asking the route navigator for the next
                // screen; the command is reported under the name of the property it is stored in,
                // ConnectCommand.
                this.ConnectCommand = this.RegisterCommand(() => this.GoToNext());
            }

            public FactoryTests.IConnection Connection { get; }

            public CommandExecutor ConnectCommand { get; }

            /// <summary>
            /// Becomes true once the factory's Cleanup has ended this screen.
            /// </summary>
            public bool IsEnded => this.IsStartupCancelledOrDisposed();
        }

        public sealed class DownloadViewModel : ViewModelBase<int, string, string>
        {
            /// <summary>
            /// AlwaysSkip makes back navigation pass over this screen, as the back test shows.
            /// </summary>
            public DownloadViewModel(object[] objectArgs)
                : base(objectArgs, SkipBackState.AlwaysSkip, ExitButtonState.Hide)
            {
            }
        }

        public sealed class DoneViewModel : ViewModelBase<int, string, string>
        {
            public DoneViewModel(object[] objectArgs)
                : base(objectArgs, SkipBackState.Enabled, ExitButtonState.Enabled)
            {
                // The back test expects this Cancel to be the last recorded process after the back
                // command.
                this.PreBackProcess = () => ViewProcessResult.Cancel;
            }
        }

        public sealed class SearchRouteNavigator : RouteNavigatorBase
        {
            public static string SeenCommand;

            public static List<ViewProcess> SeenProcesses;

            public override string GetNextViewModelName()
            {
                SeenCommand = this.LastCommand.CommandName;
                // Takes a copy of the list at this moment, because the next screen starts a new
                // list.
                SeenProcesses = ActivityHistory.LastProcessListAsClone.ToList();
                return nameof(DoneViewModel);
            }
        }

        /// <summary>
        /// Search has a route navigator and the ConnectionUseCase, while the other two screens have
        /// neither and are given null entries; the window handler is set on the factory after
        /// construction.
        /// </summary>
        private static ViewModelFactory CreateFactory(Window window)
        {
            var factory = new ViewModelFactory(
                new Dictionary<Type, Type> { { typeof(SearchViewModel), typeof(SearchRouteNavigator) }, { typeof(DownloadViewModel), null }, { typeof(DoneViewModel), null } },
                new Dictionary<Type, IEnumerable<Type>> { { typeof(SearchViewModel), new[] { typeof(FactoryTests.ConnectionUseCase) } }, { typeof(DownloadViewModel), null }, { typeof(DoneViewModel), null } },
                FactoryTests.CreateFactory());
            factory.WindowHandler = window;
            return factory;
        }

        [Fact]
        public async Task NavigatorSeesTheCommandByItsPropertyNameAndTheScreensProcesses()
        {
            var window = new Window();
            var factory = CreateFactory(window);
            var search = (SearchViewModel)factory.CreateInstance(nameof(SearchViewModel));

            // Runs StartupProcess, the first entry in the process list.
            await search.OnNavigatedAsync();
            search.ConnectCommand.Execute();

            Assert.Equal("ConnectCommand", SearchRouteNavigator.SeenCommand);
            // Both processes are listed in run order with their results, Success and true.
            Assert.Equal(new[] { "StartupProcess", "PreNextProcess" }, SearchRouteNavigator.SeenProcesses.Select(p => p.ProcessName));
            Assert.Equal(new object[] { ViewProcessResult.Success, true }, SearchRouteNavigator.SeenProcesses.Select(p => p.ProcessResult));
            Assert.Equal(new[] { nameof(DoneViewModel) }, window.Navigated);

            // The next screen starts its own process list; the last command and process stay.
            factory.CreateInstance(nameof(DoneViewModel));
            // Creating the next screen empties the process list, while the last process and the
            // last command stay available.
            Assert.Empty(ActivityHistory.LastProcessListAsClone);
            Assert.Equal("PreNextProcess", ActivityHistory.LastProcessAsClone.ProcessName);
            Assert.Equal("ConnectCommand", ActivityHistory.LastCommandAsClone.CommandName);
        }

        [Fact]
        public void FactoryGivesTheScreenItsUseCasesAndCleanupEndsScreensAndUseCases()
        {
            FactoryTests.Terminated.Clear();
            var factory = CreateFactory(new Window());

            var first = (SearchViewModel)factory.CreateInstance(nameof(SearchViewModel));
            var second = (SearchViewModel)factory.CreateInstance(nameof(SearchViewModel));

            Assert.NotNull(first.Connection);
            // The app use case factory hands out one ConnectionUseCase, so two screens share it.
            Assert.Same(first.Connection, second.Connection);
            // An unknown screen name is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => factory.CreateInstance("MissingViewModel"));

            factory.Cleanup();
            Assert.True(first.IsEnded);
            Assert.Contains(nameof(FactoryTests.ConnectionUseCase), FactoryTests.Terminated);
        }

        [Fact]
        public void BackPassesScreensThatSkipThemselvesAndRecordsPreBackProcess()
        {
            var window = new Window();
            var factory = CreateFactory(window);
            factory.CreateInstance(nameof(SearchViewModel));
            factory.CreateInstance(nameof(DownloadViewModel));
            var done = (CommonViewModel)factory.CreateInstance(nameof(DoneViewModel));

            done.BackCommand.Execute();

            // Going back from Done skips Download and navigates to Search only.
            Assert.Equal(new[] { nameof(SearchViewModel) }, window.Navigated);
            Assert.Equal(ViewProcessResult.Cancel, ActivityHistory.LastProcessAsClone.ProcessResult);
        }
    }
}
