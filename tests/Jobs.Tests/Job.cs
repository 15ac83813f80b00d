using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;
using Selnevel.IJ.ESetup.AppModel.Factories;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Setup.UseCase.OnlineProcess;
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
        private readonly string previousServer = Environment.GetEnvironmentVariable("ESETUP_DOWNLOAD_SERVER");
        private readonly string previousAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly CultureInfo previousCulture = CultureInfo.CurrentCulture;
        private readonly CultureInfo previousUICulture = CultureInfo.CurrentUICulture;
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

            // A run is a new process of a new user: the downloads it reuses from earlier runs
            // are none, and its %APPDATA% (Mono reads XDG_CONFIG_HOME) is empty.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.WorldPath("AppData"));
            OnlineProcessUseCase.CommonReuseDLInfo.LatestFullPath = null;
            OnlineProcessUseCase.CommonReuseDLInfo.AppDownloadList = null;
            OnlineProcessUseCase.CommonReuseDLInfo.LatestXMLInfo = null;
            OnlineProcessUseCase.ModelReuseDLInfo.Clear();

            // Nor has it shown screens yet: the framework keeps the screens shown and what each
            // kept (a chosen printer or interface) for the process, and forgets them only in its
            // own back-to-top.
            typeof(ActivityHistory).GetMethod("ClearViews", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            typeof(CommonViewModel).GetMethod("ClearViewStates", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

            this.Settings = settings ?? new JobSettings();
            this.Dictionaries = dictionaries ?? new JobDictionaries();
            this.Settings.SetIntoLayers();
            this.Dictionaries.SetIntoLayers();

            // AppSettingHandler gives the core layers their constants through the app model's
            // (with the exe's AppConstants, which can't load here): the app model's own values
            // (the setup access points' SSID prefix, the USB query timeout) stand in.
            AppModelConstants.Constants = null;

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

        /// <summary>
        /// The URLs the stand-in browser was asked to open, one a line. The program starts the
        /// browser and doesn't wait for it, so this waits a while for its log.
        /// </summary>
        public string[] Browsed()
        {
            string log = this.WorldPath("browser.log");
            for (int i = 0; i < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length == 0); i++)
            {
                System.Threading.Thread.Sleep(50);
            }

            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        /// <summary>A file of the world.</summary>
        public string WorldPath(string relative) => Path.Combine(this.WorldDir, relative);

        /// <summary>
        /// The file of the stand-in download server that answers url (https://host/path): the
        /// first call makes the world's own server folder the one the cnwhdl stand-in serves.
        /// </summary>
        public string Served(string url)
        {
            var server = this.WorldPath("server");
            Environment.SetEnvironmentVariable("ESETUP_DOWNLOAD_SERVER", server);
            var path = Path.Combine(server, new Uri(url).Host + Uri.UnescapeDataString(new Uri(url).AbsolutePath));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return path;
        }

        /// <summary>
        /// Runs the job in a culture (a region and a UI language), as a PC set to it would.
        /// </summary>
        public void UseCulture(string name)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(name);
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(name);

            // The region is kept once read; a change of the PC's settings clears it.
            CultureInfo.CurrentCulture.ClearCachedData();
        }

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
            var screen = this.Create<TViewModel>(routeNavigatorType, useCaseTypes);
            Task.Run(() => screen.OnNavigatedAsync()).Wait(TimeSpan.FromMinutes(2));
            return screen;
        }

        /// <summary>
        /// Creates the screen as <see cref="Show"/> does, without running its startup process:
        /// the test starts it (OnNavigatedAsync) when it means to act while it runs.
        /// </summary>
        public TViewModel Create<TViewModel>(Type routeNavigatorType, params Type[] useCaseTypes)
            where TViewModel : class, IViewModelBase
        {
            var factory = new ViewModelFactory(
                new Dictionary<Type, Type> { { typeof(TViewModel), routeNavigatorType } },
                new Dictionary<Type, IEnumerable<Type>> { { typeof(TViewModel), useCaseTypes } },
                this.UseCaseFactory);
            factory.WindowHandler = this.Window;
            this.factories.Add(factory);
            return (TViewModel)factory.CreateInstance(typeof(TViewModel).Name);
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
            Environment.SetEnvironmentVariable("ESETUP_DOWNLOAD_SERVER", this.previousServer);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.previousAppData);
            if (CultureInfo.DefaultThreadCurrentCulture != null)
            {
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = null;
                CultureInfo.CurrentCulture = this.previousCulture;
                CultureInfo.CurrentUICulture = this.previousUICulture;
                CultureInfo.CurrentCulture.ClearCachedData();
            }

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
