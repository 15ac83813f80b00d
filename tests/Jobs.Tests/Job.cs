using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;
using Selnevel.IJ.ESetup.AppModel.Factories;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Xunit;

// The stand-ins find their world through one environment variable of the process, and the
// framework keeps its screens' window and history in static state: the jobs run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jobs.Tests
{
    /// <summary>
    /// One job run as the program joins it, with WPF left out: a fresh stand-in world
    /// (stubs/world.h) that ESETUP_WORLD names, the settings and dictionaries the test gives set
    /// into the layers as AppSettingHandler does, the use cases built by ESetupUseCaseFactory over
    /// AppModelDictionaries as NormalMode does, and each screen created by a ViewModelFactory
    /// over the rows the test gives, shown in a <see cref="RecordingWindow"/>.
    /// </summary>
    internal sealed class Job : IDisposable
    {
        private readonly string previousWorld = Environment.GetEnvironmentVariable("ESETUP_WORLD");
        private readonly List<ViewModelFactory> factories = new List<ViewModelFactory>();

        /// <summary>
        /// Starts a job in a world described by worldText (the world.txt format).
        /// </summary>
        public Job(string worldText = "", JobSettings settings = null, JobDictionaries dictionaries = null)
        {
            this.WorldDir = Path.Combine(Path.GetTempPath(), "esetup-job-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.WorldDir);
            File.WriteAllText(this.WorldPath("world.txt"), worldText);
            Environment.SetEnvironmentVariable("ESETUP_WORLD", this.WorldDir);

            this.Settings = settings ?? new JobSettings();
            this.Dictionaries = dictionaries ?? new JobDictionaries();
            this.Settings.SetIntoLayers();
            this.Dictionaries.SetIntoLayers();

            this.UseCaseFactory = new ESetupUseCaseFactory(
                AppModelDictionaries.UseCaseTypeDictionary,
                AppModelDictionaries.UseCaseServiceTypeDictionary,
                AppModelDictionaries.ServiceDllWrapperTypeDictionary,
                AppModelDictionaries.DllWrapperArgsDictionary);
            this.Window = new RecordingWindow();
        }

        /// <summary>The world folder.</summary>
        public string WorldDir { get; }

        /// <summary>The settings the layers read.</summary>
        public JobSettings Settings { get; }

        /// <summary>The dictionaries the layers read.</summary>
        public JobDictionaries Dictionaries { get; }

        /// <summary>The app use cases of this run, shared by its screens.</summary>
        public ESetupUseCaseFactory UseCaseFactory { get; }

        /// <summary>The window the screens are shown in.</summary>
        public RecordingWindow Window { get; }

        /// <summary>A file of the world.</summary>
        public string WorldPath(string relative) => Path.Combine(this.WorldDir, relative);

        /// <summary>
        /// Creates the screen as ViewModelFactory does, with its route navigator and the app use
        /// cases of its row, and shows it: its startup process runs to the end.
        /// </summary>
        /// <typeparam name="TViewModel">The screen.</typeparam>
        /// <param name="routeNavigatorType">Its route navigator (the AppDictionaries row).</param>
        /// <param name="useCaseTypes">Its app use cases (the AppDictionaries row).</param>
        public TViewModel Show<TViewModel>(Type routeNavigatorType, params Type[] useCaseTypes)
            where TViewModel : class, IViewModelBase
        {
            var factory = new ViewModelFactory(
                new Dictionary<Type, Type> { { typeof(TViewModel), routeNavigatorType } },
                new Dictionary<Type, IEnumerable<Type>> { { typeof(TViewModel), useCaseTypes } },
                this.UseCaseFactory);
            factory.WindowHandler = this.Window;
            this.factories.Add(factory);
            var screen = (TViewModel)factory.CreateInstance(typeof(TViewModel).Name);
            Task.Run(() => screen.OnNavigatedAsync()).Wait(TimeSpan.FromMinutes(2));
            return screen;
        }

        public void Dispose()
        {
            foreach (var factory in this.factories)
            {
                factory.Cleanup();
            }

            this.UseCaseFactory.Cleanup();
            StorageFactory.Cleanup();
            Environment.SetEnvironmentVariable("ESETUP_WORLD", this.previousWorld);
            try
            {
                Directory.Delete(this.WorldDir, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// Stands where MainWindow stands for the screens: records where they navigate and which
    /// popups and message boxes they show, and answers the message boxes as the test says.
    /// </summary>
    internal sealed class RecordingWindow : IWindowHandler, IPopupHandler<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        /// <summary>The screens navigated to, in order.</summary>
        public List<string> Navigations { get; } = new List<string>();

        /// <summary>The popups shown, in order.</summary>
        public List<PopupType> Popups { get; } = new List<PopupType>();

        /// <summary>The message boxes shown, in order.</summary>
        public List<MessageBoxType> MessageBoxes { get; } = new List<MessageBoxType>();

        /// <summary>What the user answers to the next message boxes.</summary>
        public Queue<MessageBoxReturnType> Answers { get; } = new Queue<MessageBoxReturnType>();

        /// <summary>Whether the window was closed, and whether with a reboot.</summary>
        public bool? ClosedWithReboot { get; private set; }

        /// <summary>The last screen navigated to.</summary>
        public string LastNavigation => this.Navigations.LastOrDefault();

        public void Navigate(string nextViewModelName) => this.Navigations.Add(nextViewModelName);

        public void HidePopupDialog()
        {
        }

        public void PrepareForNavigate()
        {
        }

        public void StopPreparingNavigate()
        {
        }

        public void CloseWindow(bool isNeedReboot) => this.ClosedWithReboot = isNeedReboot;

        public MessageBoxReturnType ShowMessageBox(MessageBoxType messageBoxType, string message)
        {
            this.MessageBoxes.Add(messageBoxType);
            return this.Answers.Count > 0 ? this.Answers.Dequeue() : default(MessageBoxReturnType);
        }

        public void ShowPopupDialog(PopupType popupType) => this.Popups.Add(popupType);
    }
}
