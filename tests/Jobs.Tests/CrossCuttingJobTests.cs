/*
 * Tests the behaviour that spans screens: help links built from a per-culture URL table, a device
 * portal or a default page; message boxes and their queued answers; exit, cancel and back to the
 * top; and a start by the store app with its JSON hand-off. StoreAppStart writes the hand-off
 * where the application looks for it and seeds the static result fields of ESetupJsonHandler.
 * Close then runs the close processes and reads back the result file as XML. Links opened are read
 * from job.Browsed and screens reached from job.Window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.ESetup.AppModel.ESetupAppModels;
using Selnevel.IJ.ESetup.AppModel.ESetupObjects;
using Selnevel.IJ.ESetup.AppModel.ESetupUseCases;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.ESetup.Route;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The jobs every screen shares (J36-J38) and the start by the store app (J6): help links,
    /// popups and message boxes, exit, cancel and back to the top, and the JSON hand-off.
    /// </summary>
    public class CrossCuttingJobTests
    {
        // The PC is on a LAN where the search finds no printer: the target is the one the store
        // app's hand-off names.
        private const string Lan =
            "[adapter]\nindex = 2\nname = Ethernet\ntype = wired\nconnected = 1\nipv4 = 192.0.2.2\nmac = AABBCC000002\n\n";

        /// <summary>
        /// DEVICEID and SERIAL are the values the tests later expect as the target's model, its
        /// serial and the PRTNAME and SERIAL of the result.
        /// </summary>
        private const string HandOff =
            "{\"LAUNCHFROM\":\"CANONPRINT\",\"LANGID\":\"1041\",\"DEVICEID\":\"LX-7000 series\",\"SERIAL\":\"ULURU00001\"}";


        /// <summary>
        /// The arguments alternate culture and code. For example, "en-US", "a", "ja-JP", "b" gives
        /// {en-US: a, ja-JP: b} under the single key. An odd count throws at i + 1, and a repeated
        /// culture makes Dictionary.Add throw.
        /// </summary>
        private static JobDictionaries Urls(string key, params string[] cultureAndCode)
        {
            var codes = new Dictionary<string, string>();
            for (int i = 0; i < cultureAndCode.Length; i += 2)
            {
                codes.Add(cultureAndCode[i], cultureAndCode[i + 1]);
            }

            return new JobDictionaries { UrlDictionary = new Dictionary<string, Dictionary<string, string>> { { key, codes } } };
        }

        [Fact]
        public void TheInterfaceChoiceHelpOpensThePageItsSourceFileNamesForTheUICulture()
        {
            // The key is the screen's view model name. The expected link carries the ja-JP code,
            // not the en-US one, so the job runs under the ja-JP UI culture.
            using (var job = new Job(dictionaries: Urls("SelectIFForCommonProductsViewModel", "en-US", "Mk4AOO4k", "ja-JP", "cpeKb3aS")))
            {
                var screen = job.Show<SelectIFForCommonProductsViewModel>(typeof(SelectIFForCommonProductsRouteNavigator), typeof(ESetupConnectionUseCase));

                screen.OpenWebManualCommand.Execute(null);

                Assert.Equal(new[] { "https://go.manual.example/?rid=cpeKb3aS" }, job.Browsed());
            }
        }

        [Fact]
        public void TheFinishHelpOpensTheDevicePortalOfThePrinterInTheUILanguage()
        {
            using (var job = new Job())
            {
                // A new ESetupDeviceInfo is added to shared storage and read back to reach the
                // LX-7000 series entry. Its PortalSite then gets a format with the two
                // placeholders.
                StorageFactory.GetSharedInstance<IESetupDeviceInfo>().Add(new ESetupDeviceInfo());
                var device = StorageFactory.GetSharedInstanceAsReadOnly<IESetupDeviceInfo>().ListAllAsReadOnly().Single()
                    .Residences.First().DeviceList.Single(d => d.ModelName == "LX-7000 series");
                device.PortalSite = "https://portal.example/{0}/{1}";
                var connection = (ESetupConnectionUseCase)job.UseCaseFactory.GetAppUseCase(typeof(ESetupConnectionUseCase));
                connection.TargetPrinter = ESetupPrinter.CreateOrUpdate(new ESetupUluruPrinter("LX-7000 series", "LX7000SERIAL"));
                var finish = job.Show<FinishForNWViewModel>(typeof(FinishRouteNavigator), typeof(ESetupAddonPreparationUseCase), typeof(ESetupConnectionUseCase));

                finish.OpenWebManualCommand.Execute(null);

                // Placeholder 0 takes the model name with its space escaped as %20, and
                // placeholder 1 takes JP.
                Assert.Equal(new[] { "https://portal.example/LX-7000%20series/JP" }, job.Browsed());
            }
        }

        [Fact]
        public void AHelpKeyTheUrlTableLacksOpensTheDefaultPage()
        {
            // The table holds only WebTRLWiredViewModel, and the power supply screen has no entry
            // of its own, so help falls back to the default manual page.
            using (var job = new Job(dictionaries: Urls("WebTRLWiredViewModel", "ja-JP", "WrdTRL01")))
            {
                var screen = job.Show<CheckPowerSupplyViewModel>(typeof(CheckPowerSupplyRouteNavigator), typeof(ESetupConnectionUseCase));

                screen.OpenWebManualCommand.Execute(null);

                Assert.Equal(new[] { "https://manual.example/" }, job.Browsed());
            }
        }

        [Fact]
        public void AStartByTheStoreAppSearchesTheDeviceItsHandOffNamesAndReportsTheSetupAtClose()
        {
            using (var job = new Job(Lan))
            using (var storeApp = new StoreAppStart(job, HandOff))
            {
                job.Show<SearchFullPrinterViewModel>(typeof(SearchFullPrinterRouteNavigator), typeof(ESetupConnectionUseCase), typeof(ESetupMyPreparationUseCase));

                Assert.Empty(job.Window.MessageBoxes);
                // The hand-off file was written by StoreAppStart and is gone once the screen has
                // run.
                Assert.False(File.Exists(storeApp.InputPath));
                Assert.NotEmpty(File.ReadAllText(job.WorldPath("firewall.txt")));
                Assert.Equal("PrinterInfoDLViewModel", job.Window.LastNavigation);
                // The LAN search finds no printer, so the one stored printer, carrying the
                // hand-off's serial, comes from the hand-off.
                var target = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().Single();
                Assert.Equal("ULURU00001", target.SerialNumber);

                var complete = job.Show<UluruSetupCompleteViewModel>(typeof(FinishRouteNavigator), typeof(ESetupDriverSetupUseCase), typeof(ESetupAddonPreparationUseCase));
                complete.InnerGotoNextCommand.Execute(null);
                // LastNavigation still reads PrinterInfoDLViewModel after the inner next step.
                Assert.Equal("PrinterInfoDLViewModel", job.Window.LastNavigation);
                complete.NextButtonCommand.Execute(null);
                Assert.False(job.Window.ClosedWithReboot);
                var result = storeApp.Close();

                // The result file's JSON object becomes child elements named by its keys, so each
                // Element call reads one key.
                Assert.Equal("SUCCESS", (string)result.Element("RESULT"));
                Assert.Equal("LX-7000 series", (string)result.Element("PRTNAME"));
                Assert.Equal("ULURU00001", (string)result.Element("SERIAL"));
            }
        }

        /// <summary>
        /// With null, StoreAppStart writes no hand-off file, so the read fails for want of the
        /// file.
        /// </summary>
        [Theory]
        [InlineData(null)]
        public void AStoreAppStartWithoutAReadableHandOffTellsTheUserAndReportsAParameterError(string json)
        {
            using (var job = new Job(Lan))
            using (var storeApp = new StoreAppStart(job, json))
            {
                job.Show<SearchFullPrinterViewModel>(typeof(SearchFullPrinterRouteNavigator), typeof(ESetupConnectionUseCase), typeof(ESetupMyPreparationUseCase));

                Assert.Equal(MessageBoxType.ReadJsonFailed, Assert.Single(job.Window.MessageBoxes));
                Assert.False(job.Window.ClosedWithReboot);
                Assert.False(File.Exists(storeApp.InputPath));
                var result = storeApp.Close();
                Assert.Equal("FAIL", (string)result.Element("RESULT"));
                Assert.Equal("PARAMERROR", (string)result.Element("FAILDETAIL"));
            }
        }

        [Fact]
        public void AStoreAppStartOnAServerOSTellsTheUserAndReportsTheUnsupportedOS()
        {
            // The [os] section is placed ahead of the adapter and marks the PC as the server OS
            // the test names.
            using (var job = new Job("[os]\nproduct_type = 3\n\n" + Lan))
            using (var storeApp = new StoreAppStart(job, HandOff))
            {
                job.Show<SearchFullPrinterViewModel>(typeof(SearchFullPrinterRouteNavigator), typeof(ESetupConnectionUseCase), typeof(ESetupMyPreparationUseCase));

                Assert.Equal(MessageBoxType.NotSupportOS, Assert.Single(job.Window.MessageBoxes));
                // No firewall file shows that the setup stopped before the firewall step.
                Assert.False(File.Exists(job.WorldPath("firewall.txt")));
                Assert.Equal("UNSUPPORTOS", (string)storeApp.Close().Element("FAILDETAIL"));
            }
        }

        [Fact]
        public void TheStoreAppsTroubleshootingBoxAnsweredOkEndsTheSetupAndOpensTheGuide()
        {
            using (var job = new Job(Lan, dictionaries: Urls("NetworkTroubleShootGuide", "ja-JP", "NTG01")))
            using (new StoreAppStart(job, HandOff))
            {
                var induction = job.Show<InductionToTRLViewModel>(typeof(InductionToTRLRouteNavigator), typeof(ESetupConnectionUseCase));
                // The answer is queued before the command so that the message box it raises takes
                // OK from the queue.
                job.Window.Answers.Enqueue(MessageBoxReturnType.Ok);

                induction.ShowMessageBoxCommand.Execute(null);

                Assert.Equal(MessageBoxType.NetworkTroubleShootGuide_Uluru, Assert.Single(job.Window.MessageBoxes));
                Assert.Equal(new[] { "https://go.manual.example/?rid=NTG01" }, job.Browsed());
                Assert.False(job.Window.ClosedWithReboot);
            }
        }

        [Fact]
        public void BackToTopFromTheTroubleshootingInductionGoesToTheFirstScreen()
        {
            using (var job = new Job(Lan))
            {
                // A fresh process has shown no screen yet.
                typeof(Selnevel.IJ.Common.ViewModel.Base.CommonViewModel).Assembly.GetType("Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory")
                    .GetMethod("ClearViews", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                job.Show<WelcomeViewModel>(typeof(WelcomeRouteNavigator), typeof(ESetupMyPreparationUseCase)).InnerGotoNextCommand.Execute(null);
                var induction = job.Show<InductionToTRLViewModel>(typeof(InductionToTRLRouteNavigator), typeof(ESetupConnectionUseCase));

                induction.BackToTopCommand.Execute(null);

                // Show itself adds no entry. The two entries are the welcome screen's next step
                // and then the return to the top, in that order.
                Assert.Equal(new[] { "CommonProductsDLViewModel", "WelcomeViewModel" }, job.Window.Navigations);
            }
        }

        [Fact]
        public void LeavingARunningSearchStopsIt()
        {
            using (var job = new Job(Lan))
            {
                // In milliseconds, a one-minute timeout: a search left alone would outlast the
                // ten-second wait below.
                job.Settings.TimeoutForNetworkPrinter = 60000;
                var search = job.Create<SearchWirelessPrinterViewModel>(typeof(SearchWirelessPrinterRouteNavigator), typeof(ESetupConnectionUseCase));
                var running = Task.Run(() => search.OnNavigatedAsync());
                // The pause lets the search start before the screen is disposed.
                Thread.Sleep(300);

                // What the window does with the screen when the user exits.
                search.Dispose();

                // Finishing within 10 of the 60 seconds shows that Dispose ended the search early.
                Assert.True(running.Wait(TimeSpan.FromSeconds(10)));
            }
        }

        [Fact]
        public void AnErrorExitOfAStoreAppStartReportsAFailedSetupAtClose()
        {
            using (var job = new Job(Lan))
            using (var storeApp = new StoreAppStart(job, HandOff))
            {
                var search = job.Show<SearchFullPrinterViewModel>(typeof(SearchFullPrinterRouteNavigator), typeof(ESetupConnectionUseCase), typeof(ESetupMyPreparationUseCase));

                search.ExitSetupCommand.Execute(null);

                Assert.False(job.Window.ClosedWithReboot);
                var result = storeApp.Close();
                // These match the values the constructor seeds, so the check shows that the exit
                // ends with a failed setup rather than SUCCESS.
                Assert.Equal("FAIL", (string)result.Element("RESULT"));
                Assert.Equal("SETUPFAIL", (string)result.Element("FAILDETAIL"));
            }
        }

        /// <summary>
        /// A start by the store app: its hand-off file written where it writes it for this user
        /// (LocalState of its package, in the integration folder), then read as AppSettings does
        /// at start when the user-name and integration-folder switches name that folder
        /// (AppSettings itself can't be loaded here).
        /// </summary>
        private sealed class StoreAppStart : IDisposable
        {
            private readonly string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            private readonly string appData;
            /// <summary>
            /// Records whether AppData was there before, so Dispose deletes only what the
            /// constructor created.
            /// </summary>
            private readonly bool appDataExisted;
            private readonly string folder;

            public StoreAppStart(Job job, string json)
            {
                // The last part of the job's world folder names the integration folder, so each
                // job gets a folder of its own.
                string integrationFolder = Path.GetFileName(job.WorldDir);
                this.appData = Path.Combine(this.home, "AppData");
                this.appDataExisted = Directory.Exists(this.appData);
                this.folder = Path.Combine(this.appData, "Local", "Packages", "PACKAGE_FAMILY_NAME_PLACEHOLDER", "LocalState", integrationFolder);
                Directory.CreateDirectory(this.folder);
                if (json != null)
                {
                    File.WriteAllText(this.InputPath, json);
                }

                // A fresh process: the result starts as a failed setup.
                ESetupJsonHandler.JsonParamResult = "FAIL";
                ESetupJsonHandler.JsonParamFailDetail = "SETUPFAIL";
                ESetupJsonHandler.IsLaunchFromUluru = true;
                // The user name passed is the last part of the profile path, alongside the
                // integration folder. ReadJson runs inside the constructor, before any screen is
                // shown.
                ESetupJsonHandler.ReadJson(Path.GetFileName(this.home.TrimEnd('/')), integrationFolder);
                job.Settings.IsUluruLaunch = true;
            }

            public string InputPath => Path.Combine(this.folder, "UStoEPM.json");

            /// <summary>Closes the application as Main does, and gives the result file it wrote.</summary>
            public XElement Close()
            {
                ESetupCloseProcesses.RegisterCloseProcess();
                AppCloseProcessor.Execute();
                var json = File.ReadAllBytes(Path.Combine(this.folder, "EPMtoUS.json"));
                // The JSON reader turns the object into an XML root with one element per key, and
                // Load returns that root.
                return XElement.Load(JsonReaderWriterFactory.CreateJsonReader(json, XmlDictionaryReaderQuotas.Max));
            }

            public void Dispose()
            {
                ESetupJsonHandler.IsLaunchFromUluru = false;
                // If AppData already existed, only the integration folder is removed. Otherwise
                // the whole AppData tree the constructor made goes.
                Directory.Delete(this.appDataExisted ? this.folder : this.appData, true);
            }
        }
    }
}
