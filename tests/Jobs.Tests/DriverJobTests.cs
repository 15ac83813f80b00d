/*
 * These tests drive the driver part of a setup run one screen at a time through Job. Each test
 * writes a world description, builds screens from their route navigator and use case types, and
 * asserts on the recorded navigations, popups and message boxes, on shared storage and on files in
 * the world. The helpers build on one another in run order: FindPrinterAt, then Downloaded, then
 * Installed. SignInstaller must run between download and install. Each error test changes one
 * world fact on top of a good run, such as no internet, another signer, a moved printer address or
 * a deleted queue folder, and checks that the screen reports it and stays put.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.AppModel.ESetupObjects;
using Selnevel.IJ.ESetup.AppModel.ESetupUseCases;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.ESetup.Route;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The driver jobs (J29-J35): connection success, model download, print language choice,
    /// driver install, queue creation, setup complete and finish, from their screens down to the
    /// stand-ins.
    /// </summary>
    public class DriverJobTests
    {
        /// <summary>The PC on its wired LAN and the LX-7000 on it, answering SNMP.</summary>
        private const string NetworkPrinter =
            "[adapter]\nindex = 2\ntype = wired\nconnected = 1\nipv4 = 192.0.2.5\n\n" +
            "[printer]\nmodel = LX-7000 series\nserial = NET0000001\nip = 192.0.2.30\nmac = 001122334430\n";

        /// <summary>Its print languages over SNMP: BDL, PCL 6 and PS, PS the default; a FAX unit.</summary>
        private const string ThreeLanguages =
            "snmp = 1.3.6.1.2.1.43.15.1.1.2.1.1 1\nsnmp = 1.3.6.1.2.1.43.15.1.1.2.1.2 47\nsnmp = 1.3.6.1.2.1.43.15.1.1.2.1.3 6\n" +
            "snmp = 1.3.6.1.2.1.43.15.1.1.5.1.1 LIPSLX\n" +
            "snmp = 1.3.6.1.4.1.1602.1.4.73.1.0 6\n" +
            "snmp = 1.3.6.1.4.1.1602.1.5.5.1.2.1.2.1.1 3\n";

        /// <summary>The printer found at its address, as the IP search screen leaves it.</summary>
        private static void FindPrinterAt(Job job, string ip)
        {
            // The use case is taken from the job's factory, not constructed, so screens created
            // later from the same factory work with the same use case and the printer it found.
            var connection = (IESetupConnectionUseCase)job.UseCaseFactory.GetAppUseCase(typeof(ESetupConnectionUseCase));
            var search = new ESetupIPSearchInfo();
            search.UpdateIPSearchInfo(ip, IPSearchType.IPv4);
            // The assertion stops the test here if the search doesn't succeed, so later helpers
            // never run on a failed search.
            Assert.Equal(ViewProcessResult.Success, connection.SearchTargetPrinterByIpAddress(search));
        }

        /// <summary>
        /// The printer found at its address, its connection success screen passed (the language
        /// choice asked for when offered) and its model's driver downloaded, as a run reaches the
        /// driver screens.
        /// </summary>
        private static void Downloaded(Job job, string ip, bool choosePdl = false)
        {
            FindPrinterAt(job, ip);
            var success = job.Show<SearchPrinterWithIPAddressSuccessViewModel>(
                typeof(ConnectionSuccessRouteNavigator), typeof(ESetupConnectionUseCase), typeof(ESetupInitialSetupUseCase));
            // When the choice isn't offered, no command runs here and choosePdl has no effect, so
            // the model download alone decides the next screen.
            if (success.IsShowSelectPDL)
            {
                // The flag is set before the command runs so the command sees the user's answer.
                // The final assertion then expects the language screen when it is true and the
                // install screen otherwise.
                success.IsSelectPDL = choosePdl;
                success.InnerGotoNextCommand.Execute(null);
            }

            // Show runs the screen's startup process to the end, so the download and the
            // navigation it makes are done by the next line.
            job.Show<UniqueProductsDLViewModel>(typeof(UniqueProductsDLRouteNavigator), typeof(ESetupOnlineProcessUseCase));
            // For example, with choosePdl true the run must stop at "SelectPdlViewModel". With
            // false it goes straight to "DriverInstallViewModel".
            Assert.Equal(choosePdl ? "SelectPdlViewModel" : "DriverInstallViewModel", job.Window.LastNavigation);
        }

        /// <summary>
        /// The downloaded driver package's installer, signed in the world by signer.
        /// </summary>
        private static void SignInstaller(Job job, string signer)
        {
            // Single throws unless exactly one downloaded package is stored, so this helper only
            // works after one model's download.
            var driver = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly().Single();
            using (var sha = SHA256.Create())
            {
                // The digest is taken from Setup.exe as it is at this moment. Any edit to that
                // file must come before this call. Installed edits only package.txt, and does it
                // before signing.
                var digest = sha.ComputeHash(File.ReadAllBytes(Path.Combine(driver.AppFileFullPath, "Setup.exe")));
                // Each byte becomes two lowercase hex digits, for example 0x0A becomes "0a", so 32
                // bytes give 64 characters. The leading newline keeps the section header on its
                // own line even when world.txt doesn't end with one.
                File.AppendAllText(job.WorldPath("world.txt"), "\n[signature]\nsha256 = " + string.Concat(digest.Select(b => b.ToString("x2"))) + "\nsigner = " + signer + "\n");
            }
        }

        /// <summary>The driver install screen, as its row in AppDictionaries makes it.</summary>
        private static DriverInstallViewModel ShowDriverInstall(Job job) =>
            job.Show<DriverInstallViewModel>(typeof(DriverInstallRouteNavigator), typeof(ESetupDriverSetupUseCase), typeof(ESetupMyPreparationUseCase));

        /// <summary>The driver of the network printer at ip installed, as a run reaches the queue creation.</summary>
        private static void Installed(Job job, string ip, bool needsRestart = false)
        {
            Downloaded(job, ip);
            if (needsRestart)
            {
                // Single again assumes exactly one downloaded package. The restart flag lives in
                // that package's package.txt.
                var package = Path.Combine(StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly().Single().AppFileFullPath, "package.txt");
                // Replace changes nothing if the text "reboot = 0" is absent, so this relies on
                // the package carrying that exact line.
                File.WriteAllText(package, File.ReadAllText(package).Replace("reboot = 0", "reboot = 1"));
            }

            // This signer name is the one the install accepts. The certificate error test shows
            // that another name stops the install.
            SignInstaller(job, "Selnevel Inc.");
            ShowDriverInstall(job);
            // This confirms the install passed before any queue creation test builds on it.
            Assert.Equal("QueueCreatingViewModel", job.Window.LastNavigation);
        }

        /// <summary>The queue creation screen, as its row in AppDictionaries makes it.</summary>
        private static QueueCreatingViewModel ShowQueueCreating(Job job) =>
            job.Show<QueueCreatingViewModel>(typeof(QueueCreatingRouteNavigator), typeof(ESetupDriverSetupUseCase), typeof(ESetupAddonPreparationUseCase));


        /// <summary>The setup complete screen, as its row in AppDictionaries makes it.</summary>
        private static SetupCompleteViewModel ShowSetupComplete(Job job) =>
            job.Show<SetupCompleteViewModel>(typeof(SetupCompleteRouteNavigator), typeof(ESetupDriverSetupUseCase), typeof(ESetupAddonPreparationUseCase));

        /// <summary>The PC's default printer before the setup: a queue of another printer.</summary>
        private static void OfficePrinterIsTheDefault(Job job)
        {
            // A queue is a folder under queues with a port file. default_printer names the queue
            // that is the default.
            Directory.CreateDirectory(job.WorldPath("queues/Office Laser"));
            File.WriteAllText(job.WorldPath("queues/Office Laser/port"), "LPT1:");
            File.WriteAllText(job.WorldPath("default_printer"), "Office Laser");
        }

        /// <summary>
        /// The three language rows give BDL, PCL5 and PS3 in that order, with PS3 as the default,
        /// as asserted below.
        /// </summary>
        [Fact]
        public void ConnectionSuccessOffersTheLanguageChoiceForAPrinterOfSeveralAndGoesToTheModelDownload()
        {
            using (var job = new Job(NetworkPrinter + ThreeLanguages))
            {
                FindPrinterAt(job, "192.0.2.30");

                var screen = job.Show<SearchPrinterWithIPAddressSuccessViewModel>(
                    typeof(ConnectionSuccessRouteNavigator), typeof(ESetupConnectionUseCase), typeof(ESetupInitialSetupUseCase));

                Assert.True(screen.IsShowSelectPDL);
                // When the choice is offered, startup navigates nowhere. Navigation waits for the
                // command.
                Assert.Empty(job.Window.Navigations);
                screen.IsSelectPDL = true;
                screen.InnerGotoNextCommand.Execute(null);

                Assert.Equal("UniqueProductsDLViewModel", job.Window.LastNavigation);
                // The selection is kept in shared storage, so later screens read the same entry.
                // Single asserts that there is only one.
                var selection = StorageFactory.GetSharedInstanceAsReadOnly<IESelectDriverInfo>().ListAllAsReadOnly().Single();
                Assert.True(selection.IsShowDialog);
                Assert.Equal(new[] { (int)PdlType.PDL_BDL, (int)PdlType.PDL_PCL5, (int)PdlType.PDL_PS3 }, selection.SelectedPdlList);
                Assert.Equal((int)PdlType.PDL_PS3, selection.DefaultPdl);
                Assert.True(selection.IsSupportFAX);
            }
        }

        [Fact]
        public void TheModelDownloadUnpacksTheMarketsDriverAndGoesToTheInstall()
        {
            // A world with a single language row, so no language choice is offered.
            using (var job = new Job(NetworkPrinter + "snmp = 1.3.6.1.2.1.43.15.1.1.2.1.1 6\n"))
            {
                Downloaded(job, "192.0.2.30");

                var driver = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly().Single();
                // The app ID stored with the download is compared as the literal the world yields.
                Assert.Equal("E003", driver.AppID);
                Assert.True(File.Exists(Path.Combine(driver.AppFileFullPath, "package.txt")));
            }
        }

        [Fact]
        public void AModelDownloadThatCantReachTheServerShowsItsErrorInsteadOfMovingOn()
        {
            using (var job = new Job(NetworkPrinter + "snmp = 1.3.6.1.2.1.43.15.1.1.2.1.1 6\n"))
            {
                FindPrinterAt(job, "192.0.2.30");
                job.Show<SearchPrinterWithIPAddressSuccessViewModel>(
                    typeof(ConnectionSuccessRouteNavigator), typeof(ESetupConnectionUseCase), typeof(ESetupInitialSetupUseCase));
                // Internet is turned off only after the connection success screen and before the
                // download screen, so only the download can fail.
                File.AppendAllText(job.WorldPath("world.txt"), "\n[pc]\ninternet = 0\n");

                job.Show<UniqueProductsDLViewModel>(typeof(UniqueProductsDLRouteNavigator), typeof(ESetupOnlineProcessUseCase));

                // Exactly one popup is shown. The last navigation is still the one that led to
                // this screen, so the download didn't move on.
                Assert.Equal(PopupType.UniqueDownloadError, job.Window.Popups.Single());
                Assert.Equal("UniqueProductsDLViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void ThePdlChoiceOffersTheLanguagesThePackageAndThePrinterShareAndKeepsTheUsersChoice()
        {
            using (var job = new Job(NetworkPrinter +
                "snmp = 1.3.6.1.2.1.43.15.1.1.2.1.1 47\nsnmp = 1.3.6.1.2.1.43.15.1.1.2.1.2 6\nsnmp = 1.3.6.1.4.1.1602.1.4.73.1.0 47\n" +
                "snmp = 1.3.6.1.4.1.1602.1.5.5.1.2.1.2.1.1 3\n"))
            {
                Downloaded(job, "192.0.2.30", choosePdl: true);

                var choice = job.Show<SelectPdlViewModel>(typeof(SelectPdlRouteNavigator), typeof(ESetupDriverSetupUseCase));

                Assert.Empty(job.Window.Popups);
                // Only PS3 and PCL5 are shown. FAX is preselected even though it isn't shown,
                // together with PCL5.
                Assert.Equal(new[] { PdlType.PDL_PS3, PdlType.PDL_PCL5 }, choice.Drivers.Where(d => d.IsShow).Select(d => d.Pdl).ToArray());
                Assert.Equal(new[] { PdlType.PDL_PCL5, PdlType.PDL_FAX }, choice.Drivers.Where(d => d.Selected).Select(d => d.Pdl).ToArray());
                // Selecting the first driver, PS3, adds it to the preselected ones. The stored
                // list keeps the drivers' order: PS3, PCL5, FAX.
                choice.Drivers.First().Selected = true;
                choice.NextButtonCommand.Execute(null);

                Assert.Equal("DriverInstallViewModel", job.Window.LastNavigation);
                var selection = StorageFactory.GetSharedInstanceAsReadOnly<IESelectDriverInfo>().ListAllAsReadOnly().Single();
                Assert.Equal(new[] { (int)PdlType.PDL_PS3, (int)PdlType.PDL_PCL5, (int)PdlType.PDL_FAX }, selection.SelectedPdlList);
            }
        }

        [Fact]
        public void APrinterThatSharesNoLanguageWithThePackageShowsTheInstallError()
        {
            // The added package line leaves the printer's two languages with nothing in common
            // with the package, so the choice screen ends empty.
            using (var job = new Job(NetworkPrinter + "pdl = 4\n" +
                "snmp = 1.3.6.1.2.1.43.15.1.1.2.1.1 47\nsnmp = 1.3.6.1.2.1.43.15.1.1.2.1.2 6\n"))
            {
                Downloaded(job, "192.0.2.30", choosePdl: true);

                var choice = job.Show<SelectPdlViewModel>(typeof(SelectPdlRouteNavigator), typeof(ESetupDriverSetupUseCase));

                Assert.Equal(PopupType.InstallError, job.Window.Popups.Single());
                Assert.Empty(choice.Drivers);
                // With no drivers to pick, the next button stays disabled, so the run can't
                // continue past the error.
                Assert.False(choice.NextButtonEnabled);
            }
        }

        /// <summary>The printer of one language, PS, its default.</summary>
        private const string OneLanguage = "snmp = 1.3.6.1.2.1.43.15.1.1.2.1.1 6\nsnmp = 1.3.6.1.4.1.1602.1.4.73.1.0 6\n";

        [Fact]
        public void TheDriverInstallChecksThePackagesSignatureAndInstallsThePrintersQueue()
        {
            using (var job = new Job(NetworkPrinter + OneLanguage))
            {
                Downloaded(job, "192.0.2.30");
                SignInstaller(job, "Selnevel Inc.");

                var install = ShowDriverInstall(job);

                Assert.Equal("QueueCreatingViewModel", job.Window.LastNavigation);
                // Progress reads 100 only once the install has run to its end.
                Assert.Equal(PrinterCategory.MFP, install.IsPrinterCategory);
                Assert.Equal(100, install.Progress);
                // The queue folder is named after the model. Its port is "IP_" followed by the
                // printer's address.
                Assert.Equal("IP_192.0.2.30", File.ReadAllText(job.WorldPath("queues/Selnevel LX-7000 series/port")));
                // The file is compared with its trailing newline.
                Assert.Equal("2\n", File.ReadAllText(job.WorldPath("queues/Selnevel LX-7000 series/pdl")));
            }
        }

        [Fact]
        public void APackageSignedByAnotherShowsTheCertificateErrorAndInstallsNothing()
        {
            using (var job = new Job(NetworkPrinter + OneLanguage))
            {
                Downloaded(job, "192.0.2.30");
                // A different signer must give the certificate error, leave the run on the install
                // screen and create no queues folder at all.
                SignInstaller(job, "Other Corp.");

                ShowDriverInstall(job);

                Assert.Equal(PopupType.CertCheckError, job.Window.Popups.Single());
                Assert.Equal("DriverInstallViewModel", job.Window.LastNavigation);
                Assert.False(Directory.Exists(job.WorldPath("queues")));
            }
        }

        [Fact]
        public void AnInstallThatFailsShowsTheInstallErrorInsteadOfMovingOn()
        {
            using (var job = new Job(NetworkPrinter + OneLanguage))
            {
                Downloaded(job, "192.0.2.30");
                SignInstaller(job, "Selnevel Inc.");
                // The world's printer moves to another address after the run found it at the first
                // one, so the install can't reach the printer it was set up for.
                File.WriteAllText(job.WorldPath("world.txt"), File.ReadAllText(job.WorldPath("world.txt")).Replace("ip = 192.0.2.30", "ip = 192.0.2.31"));

                ShowDriverInstall(job);

                Assert.Equal(PopupType.InstallError, job.Window.Popups.Single());
                Assert.Equal("DriverInstallViewModel", job.Window.LastNavigation);
                Assert.False(Directory.Exists(job.WorldPath("queues")));
            }
        }

        [Fact]
        public void TheQueueCreationKeepsTheInstalledQueueAsTheDefaultAndGoesToSetupComplete()
        {
            using (var job = new Job(NetworkPrinter + OneLanguage))
            {
                // Installed leaves the run at queue creation with one queue folder in the world.
                Installed(job, "192.0.2.30");

                var queues = ShowQueueCreating(job);

                Assert.Equal("SetupCompleteViewModel", job.Window.LastNavigation);
                Assert.Equal(100, queues.Progress);
                // The installed list and the default come back through the same shared selection
                // entry the earlier screens filled.
                var selection = StorageFactory.GetSharedInstanceAsReadOnly<IESelectDriverInfo>().ListAllAsReadOnly().Single();
                Assert.Equal(new[] { "Selnevel LX-7000 series" }, selection.InstalledPrinterList);
                Assert.Equal("Selnevel LX-7000 series", selection.DefaultPrinter);
            }
        }

        [Fact]
        public void NoQueueCreatedShowsTheInstallErrorInsteadOfMovingOn()
        {
            using (var job = new Job(NetworkPrinter + OneLanguage))
            {
                Installed(job, "192.0.2.30");
                // Deleting the queues folder recursively removes the queue the install made, so
                // queue creation finds none.
                Directory.Delete(job.WorldPath("queues"), true);

                ShowQueueCreating(job);

                Assert.Equal(PopupType.InstallError, job.Window.Popups.Single());
                Assert.Equal("QueueCreatingViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void SetupCompletePrintsTheTestPageAndMakesTheNewQueueTheDefault()
        {
            using (var job = new Job(NetworkPrinter + OneLanguage))
            {
                // The other queue is made the default before the install. That is why
                // IsDefaultPrinter below starts false.
                OfficePrinterIsTheDefault(job);
                Installed(job, "192.0.2.30");
                ShowQueueCreating(job);

                var complete = ShowSetupComplete(job);

                Assert.Equal(PrinterCategory.MFP, complete.IsPrinterCategory);
                Assert.Equal(new[] { "Selnevel LX-7000 series" }, complete.InstalledDrivers);
                Assert.True(complete.IsShowTestPrint);
                Assert.True(complete.IsShowDefaultPrinter);
                Assert.False(complete.IsDefaultPrinter);
                // The test print asks its message box and writes exactly one job-* file into the
                // new queue's folder.
                complete.TestPrintCommand.Execute(null);
                Assert.Equal(MessageBoxType.SendTestPrintData, job.Window.MessageBoxes.Single());
                Assert.Single(Directory.GetFiles(job.WorldPath("queues/Selnevel LX-7000 series"), "job-*"));
                // The choice is set before moving on, so the finish step rewrites default_printer
                // to the new queue.
                complete.IsDefaultPrinter = true;
                complete.InnerGotoNextCommand.Execute(null);

                Assert.Equal("FinishForNWViewModel", job.Window.LastNavigation);
                Assert.Equal("Selnevel LX-7000 series", File.ReadAllText(job.WorldPath("default_printer")));
            }
        }

        [Fact]
        public void TheFinishMakesTheManualAndRemoteUIShortcutsOpensTheRemoteUIAndCloses()
        {
            using (var job = new Job(NetworkPrinter + OneLanguage))
            {
                Installed(job, "192.0.2.30");
                ShowQueueCreating(job);
                // The complete screen is passed without changing anything, which leads to the
                // plain finish screen.
                ShowSetupComplete(job).InnerGotoNextCommand.Execute(null);
                Assert.Equal("FinishForNWViewModel", job.Window.LastNavigation);

                var finish = job.Show<FinishForNWViewModel>(typeof(FinishRouteNavigator), typeof(ESetupAddonPreparationUseCase), typeof(ESetupConnectionUseCase));

                Assert.True(finish.IsShowCreateRUIShortcut);
                // Opting into the desktop shortcut makes two .url files expected: one for the
                // printer's web page and one for the manual.
                finish.IsCreateDesktopShortcut = true;

                // The all-users desktop is no folder under Mono (GetFolderPath gives ""), so the
                // shortcuts land in the current folder: the world's desktop for this run.
                var previousFolder = Environment.CurrentDirectory;
                // CreateDirectory returns the folder's DirectoryInfo, and FullName gives its
                // absolute path.
                Environment.CurrentDirectory = Directory.CreateDirectory(job.WorldPath("desktop")).FullName;
                try
                {
                    finish.FinishCommand.Execute(null);
                }
                finally
                {
                    // The folder is restored even if the command throws, because the process and
                    // its current folder are shared by every test that runs after this one.
                    Environment.CurrentDirectory = previousFolder;
                }

                var shortcuts = Directory.GetFiles(job.WorldPath("desktop"), "*.url").Select(File.ReadAllText).ToList();
                Assert.Equal(2, shortcuts.Count);
                Assert.Contains(shortcuts, url => url.Contains("URL=http://192.0.2.30/"));
                Assert.Contains(shortcuts, url => url.Contains("URL=https://manual.example/"));
                // Browsed waits for the browser log, because the program doesn't wait for the
                // browser it starts.
                Assert.Contains("http://192.0.2.30/", string.Join("\n", job.Browsed()));
                // ClosedWithReboot is nullable and Assert.False fails on null, so this checks that
                // the window closed and that it closed without a reboot.
                Assert.False(job.Window.ClosedWithReboot);
            }
        }

        [Fact]
        public void ADriverThatNeedsARestartOffersNoTestPrintAndRestartsFromItsFinish()
        {
            using (var job = new Job(NetworkPrinter + OneLanguage))
            {
                // The restart flag in the package turns off the test print and routes the complete
                // screen to the reboot finish.
                Installed(job, "192.0.2.30", needsRestart: true);
                ShowQueueCreating(job);
                var complete = ShowSetupComplete(job);

                Assert.False(complete.IsShowTestPrint);
                complete.InnerGotoNextCommand.Execute(null);
                Assert.Equal("FinishRebootPCForNWViewModel", job.Window.LastNavigation);

                var finish = job.Show<FinishRebootPCForNWViewModel>(typeof(FinishRebootPCRouteNavigator), typeof(ESetupAddonPreparationUseCase), typeof(ESetupConnectionUseCase));
                // The shortcut is turned off so the restart needs no shortcut folder.
                finish.IsCreateRUIShortcut = false;
                finish.RestartNowCommand.Execute(null);

                // True here means the finish closed the window and asked for the reboot.
                Assert.True(job.Window.ClosedWithReboot);
            }
        }
    }
}
