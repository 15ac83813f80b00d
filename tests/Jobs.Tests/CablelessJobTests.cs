/*
 * Drives the cableless setup screens end to end against a world described in INI-like text:
 * adapters, an access point and a printer. Each test builds a Job from that text and brings the
 * connection use case to the state a screen expects. It does this through helpers that run the
 * welcome screen, the full search or the cableless printer detection. It then shows the screen,
 * runs its commands and checks the popups and navigations recorded on job.Window. The use case is
 * fetched again from the job's factory whenever a test needs it. Targets set on it are what the
 * later screens act on.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Selnevel.IJ.ESetup.AppModel.ESetupUseCases;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.Route;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The cableless setup jobs (J26-J28), from their first screen down to the stand-ins: a PC
    /// on its home LAN by cable, with a Wi-Fi adapter free for the setup; a printer in cableless
    /// setup mode offering its setup access point; the home access point both see.
    /// </summary>
    public class CablelessJobTests
    {
        /// <summary>
        /// The Wi-Fi adapter is not connected. The home access point needs a WPA2 passphrase. The
        /// printer has cls = 1 and a cls_ssid that begins with the same prefix as
        /// TestConstants.Marker.
        /// </summary>
        private const string Wifi =
            "[adapter]\nindex = 5\nname = Wi-Fi\ntype = wireless\nconnected = 0\nmac = AABBCC000005\n\n" +
            "[ap]\nssid = HomeNet\nbssid = 102030405060\nchannel = 6\nsignal = 80\nauth = wpa2-psk\npassword = correct horse\n\n" +
            "[printer]\nmodel = LX-7000 series\nserial = CLS0012345\nmac = 001122334488\ncls = 1\ncls_ssid = Selnevel_ep_12345_LX-7000 series\n";

        /// <summary>
        /// The wired adapter comes first and is already on HomeNet, so the PC reaches the home
        /// network by cable while the Wi-Fi adapter stays free.
        /// </summary>
        private const string World =
            "[adapter]\nindex = 3\nname = Ethernet\ntype = wired\nconnected = 1\nssid = HomeNet\nmac = AABBCC000003\n\n" + Wifi;


        [Fact]
        public void ThePrinterGivenTheChosenNetworkIsFoundThereAndTheSetupSucceeds()
        {
            using (var job = new Job(World))
            {
                var select = ShowNetworkSelection(job);
                // The Wi-Fi adapter in World has connected = 0, so the selection screen opens with
                // the not-connected popup. Compare the next test, where the adapter is on HomeNet
                // and no popup appears.
                Assert.Equal(PopupType.SelectSsidNotConnected, job.Window.Popups.Last());

                SendNetwork(job, select, "correct horse");
                job.Show<SearchPrinterAfterCLSViewModel>(typeof(SearchPrinterAfterCLSRouteNavigator), typeof(ESetupConnectionUseCase));

                Assert.Equal("CLSConnectionSuccessViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void ThePrinterSeeingThePcsOwnNetworkIsGivenItWithTheSavedPasswordWithoutAsking()
        {
            // No wired adapter here: the Wi-Fi adapter is joined to HomeNet and a saved profile
            // holds its password. The selection screen can therefore skip straight to sending the
            // settings.
            var onWifi = Wifi.Replace("connected = 0", "connected = 1\nssid = HomeNet") + "\n[profile]\nssid = HomeNet\npassword = correct horse\n";
            using (var job = new Job(onWifi))
            {
                ShowNetworkSelection(job);
                Assert.Empty(job.Window.Popups);
                Assert.Equal("CLSSendSettingsViewModel", job.Window.LastNavigation);
                job.Show<CLSSendSettingsViewModel>(typeof(CLSSendSettingsRouteNavigator), typeof(ESetupConnectionUseCase));
                job.Show<SearchPrinterAfterCLSViewModel>(typeof(SearchPrinterAfterCLSRouteNavigator), typeof(ESetupConnectionUseCase));

                Assert.Equal("CLSConnectionSuccessViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void APasswordTooShortForWpa2KeepsTheUserOnTheNetworkSelection()
        {
            using (var job = new Job(World))
            {
                var select = ShowNetworkSelection(job);
                var shown = job.Window.Navigations.Count;
                select.SelectedAccessPoint = select.DetectedAccessPoints.Single(ap => ap.Ssid == "HomeNet");
                // "horse" has 5 characters, fewer than the 8 a WPA2 passphrase needs. The check
                // fails on format before any connection attempt.
                select.ApPassword = "horse";

                select.NextButtonCommand.Execute(null);

                Assert.Equal(SelectSsidErrorState.PasswordFormatError, select.ErrorState);
                // The unchanged navigation count shows that Next went nowhere.
                Assert.Equal(shown, job.Window.Navigations.Count);
            }
        }

        [Fact]
        public void ClearingTheNetworkSelectionDisablesNext()
        {
            using (var job = new Job(World))
            {
                var select = ShowNetworkSelection(job);
                select.SelectedAccessPoint = select.DetectedAccessPoints.Single(ap => ap.Ssid == "HomeNet");
                select.ApPassword = "correct horse";

                // Clearing the access point after a password was typed must disable both the
                // password box and Next, not keep the earlier state.
                select.SelectedAccessPoint = null;

                Assert.False(select.IsPasswordBoxEnable);
                Assert.False(select.IsNextButtonEnable);
            }
        }

        [Fact]
        public void APasswordTheAccessPointRefusesKeepsTheUserOnTheNetworkSelection()
        {
            using (var job = new Job(World))
            {
                var select = ShowNetworkSelection(job);
                var shown = job.Window.Navigations.Count;
                select.SelectedAccessPoint = select.DetectedAccessPoints.Single(ap => ap.Ssid == "HomeNet");
                // "wrong horse" is long enough to pass the format check, so the PasswordError
                // comes from the access point's own password, "correct horse".
                select.ApPassword = "wrong horse";

                select.NextButtonCommand.Execute(null);

                Assert.Equal(SelectSsidErrorState.PasswordError, select.ErrorState);
                Assert.Equal(shown, job.Window.Navigations.Count);
            }
        }

        [Fact]
        public void APrinterThatNeverReappearsOnThePcsNetworkEndsOnTheFailScreen()
        {
            // The PC's Wi-Fi doesn't see the home network, so the mistyped password isn't tried
            // before the printer is given it.
            using (var job = new Job(World.Replace("password = correct horse", "password = correct horse\npc_sees = 0")))
            {
                // The Replace adds pc_sees = 0 right after the access point's password line, so it
                // falls inside the [ap] section and leaves the adapters and the printer as they
                // are.
                SendNetwork(job, ShowNetworkSelection(job), "wrong horse");
                job.Show<SearchPrinterAfterCLSViewModel>(typeof(SearchPrinterAfterCLSRouteNavigator), typeof(ESetupConnectionUseCase));
                Assert.Equal("CLSFailViewModel", job.Window.LastNavigation);

                var fail = job.Show<CLSFailViewModel>(typeof(CLSFailRouteNavigator), typeof(ESetupConnectionUseCase));
                fail.WifiConnectCommand.Execute(null);

                Assert.Equal("WebTRLManualViewModel", job.Window.LastNavigation);
                // After the fail screen hands the user over to the manual route, the target stays
                // marked as not set up by cableless setup.
                Assert.False(Connection(job).TargetPrinter.IsClsSuccess);
            }
        }

        [Fact]
        public void OtherSelectionLeavesThePrintersSetupAccessPoint()
        {
            using (var job = new Job(World))
            {
                ShowNetworkSelection(job).OtherSelectionButtonCommand.Execute(null);
                Assert.Equal("CLSDisconnectViewModel", job.Window.LastNavigation);
                // Splitting the world text on '[' in World's order gives an empty piece, the wired
                // adapter, then the Wi-Fi adapter. Piece 2 is therefore the Wi-Fi adapter's
                // section, and here it still names the printer's setup SSID.
                Assert.Contains("ssid = Selnevel_ep_", File.ReadAllText(job.WorldPath("world.txt")).Split('[')[2]);

                job.Show<CLSDisconnectViewModel>(typeof(CLSDisconnectRouteNavigator), typeof(ESetupConnectionUseCase));

                Assert.Equal("WebTRLManualViewModel", job.Window.LastNavigation);
                // After the disconnect screen, the same section no longer names that SSID: the
                // Wi-Fi adapter has left the printer's access point.
                Assert.DoesNotContain("ssid = Selnevel_ep_", File.ReadAllText(job.WorldPath("world.txt")).Split('[')[2]);
            }
        }

        [Fact]
        public void WithoutTheKeyThePrinterFoundInCableslessModeIsOfferedAndMadeTheTarget()
        {
            using (var job = new Job(World))
            {
                Welcome(job);
                var key = job.Show<WCKeyCheckViewModel>(typeof(WCKeyCheckRouteNavigator), typeof(ESetupConnectionUseCase));
                key.SelectedYesNo = IsWCKeyExist.No;
                key.NextButtonCommand.Execute(null);
                Assert.Equal("WebTRLCLSViewModel", job.Window.LastNavigation);

                // The manual screen is shown with the background cableless search navigator. That
                // search finds the printer in cableless mode and raises the popup that confirms
                // its model name.
                var manual = job.Show<WebTRLCLSViewModel>(typeof(SearchCLSBackgroundRouteNavigator), typeof(ESetupConnectionUseCase));
                Assert.Equal(PopupType.ClSConfirmPrinterNameSetup, job.Window.Popups.Last());
                Assert.Equal("LX-7000 series", manual.TargetClsPrinterName);
                manual.SetTargetAndConnectCommand.Execute(null);

                Assert.Equal("PrinterInfoDLAfterCLSInductionViewModel", job.Window.LastNavigation);
                Assert.True(Connection(job).TargetPrinter.IsDetectedAsClsPrinter);
            }
        }

        [Fact]
        public void WithTheKeyTheTargetFoundInCablelessModeIsConnectedAtOnce()
        {
            using (var job = new Job(World))
            {
                SearchAll(job);
                // The full search in SearchAll finds exactly the one printer in World, and it is
                // made the target before the key screen opens.
                Connection(job).TargetPrinter = Connection(job).DetectedAllPrinters.Single();
                var key = job.Show<WCKeyCheckViewModel>(typeof(WCKeyCheckRouteNavigator), typeof(ESetupConnectionUseCase));
                key.SelectedYesNo = IsWCKeyExist.Yes;
                key.NextButtonCommand.Execute(null);
                Assert.Equal("WCKeyPushInstructionViewModel", job.Window.LastNavigation);

                var push = job.Show<WCKeyPushInstructionViewModel>(typeof(SearchCLSBackgroundRouteNavigator), typeof(ESetupConnectionUseCase));
                Assert.Equal(PopupType.ClSConfirmConnectContinueSetup, job.Window.Popups.Last());
                push.ConnectCommand.Execute(null);

                Assert.Equal("CLSConnectionViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void AnotherInterfaceWithoutATargetGoesToTheCommonInterfaceSelection()
        {
            using (var job = new Job(World))
            {
                // No welcome and no search run here, so TargetPrinter is still unset when another
                // interface is chosen.
                job.Show<WCKeyCheckViewModel>(typeof(WCKeyCheckRouteNavigator), typeof(ESetupConnectionUseCase)).OtherConnectIFCommand.Execute(null);

                Assert.Equal("SelectIFForCommonProductsViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void TheRouterCheckOffersTheTargetInCablelessModeAndConnectsIt()
        {
            using (var job = new Job(World))
            {
                SearchAll(job);
                Connection(job).TargetPrinter = Connection(job).DetectedAllPrinters.Single();
                var check = job.Show<WirelessRouterCheckViewModel>(typeof(WirelessRouterCheckRouteNavigator), typeof(ESetupConnectionUseCase));

                check.ContinueCommand.Execute(null);
                Assert.Equal(PopupType.ClSConfirmConnectContinueSetup, job.Window.Popups.Last());
                Assert.Equal("LX-7000 series", check.TargetClsPrinterName);
                check.ConnectCommand.Execute(null);

                Assert.Equal("CLSConnectionViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void TheRouterCheckWithoutATargetGoesOnToTheWirelessSetupKeyQuestion()
        {
            // Cutting World just before "[printer]" keeps both adapters and the access point but
            // removes the printer, so the full search finds no target.
            using (var job = new Job(World.Substring(0, World.IndexOf("[printer]"))))
            {
                SearchAll(job);
                var check = job.Show<WirelessRouterCheckViewModel>(typeof(WirelessRouterCheckRouteNavigator), typeof(ESetupConnectionUseCase));

                check.ContinueCommand.Execute(null);

                // With no target, Continue raises no cableless popup and moves on to the key
                // question.
                Assert.Empty(job.Window.Popups);
                Assert.Equal("WCKeyCheckViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void TheRouterCheckSendsAnotherInterfaceWithoutATargetToTheCommonInterfaceSelection()
        {
            using (var job = new Job(World))
            {
                job.Show<WirelessRouterCheckViewModel>(typeof(WirelessRouterCheckRouteNavigator), typeof(ESetupConnectionUseCase)).OtherConnectIFCommand.Execute(null);

                Assert.Equal("SelectIFForCommonProductsViewModel", job.Window.LastNavigation);
            }
        }

        private static ESetupConnectionUseCase Connection(Job job)
        {
            // The tests set TargetPrinter through one call and read it back through another. The
            // screens shown later see that target too, so the tests rely on the factory handing
            // out the same use case for the whole job.
            return (ESetupConnectionUseCase)job.UseCaseFactory.GetAppUseCase(typeof(ESetupConnectionUseCase));
        }

        /// <summary>
        /// The welcome screen of the job, which loads the supported devices.
        /// </summary>
        private static void Welcome(Job job)
        {
            job.Show<WelcomeViewModel>(typeof(WelcomeRouteNavigator), typeof(ESetupMyPreparationUseCase)).InnerGotoNextCommand.Execute(null);
        }

        /// <summary>
        /// Leaves the connection use case as the welcome screen and the full search (J16) do.
        /// </summary>
        private static void SearchAll(Job job)
        {
            Welcome(job);
            // A fresh token source is never cancelled, so the search runs to its own end.
            Connection(job).SearchAllPrintersAndAps(new CancellationTokenSource());
        }

        /// <summary>
        /// Leaves the connection use case as the welcome screen (the supported devices) and the
        /// background detection of the cableless printer do (J27: the printer in cableless mode
        /// made the target, the PC's adapter and network recorded by the induction check), then
        /// shows the network selection screen.
        /// </summary>
        private static CLSConnectionViewModel ShowNetworkSelection(Job job)
        {
            Welcome(job);
            var connection = Connection(job);
            // DetectSpecificClsPrinter's result becomes the target directly. The induction check
            // that follows needs that target already set.
            connection.TargetPrinter = connection.DetectSpecificClsPrinter(new CancellationTokenSource());
            Assert.Equal(AppCLSInductionResult.Executable, connection.IsInductionToCLSAfterSelectIF());
            return job.Show<CLSConnectionViewModel>(typeof(CLSConnectionRouteNavigator), typeof(ESetupConnectionUseCase));
        }

        /// <summary>
        /// Picks the home network with the password on the selection screen and sends it to the
        /// printer.
        /// </summary>
        private static void SendNetwork(Job job, CLSConnectionViewModel select, string password)
        {
            select.SelectedAccessPoint = select.DetectedAccessPoints.Single(ap => ap.Ssid == "HomeNet");
            select.ApPassword = password;
            select.NextButtonCommand.Execute(null);
            Assert.Equal("CLSSendSettingsViewModel", job.Window.LastNavigation);
            job.Show<CLSSendSettingsViewModel>(typeof(CLSSendSettingsRouteNavigator), typeof(ESetupConnectionUseCase));
            // Sending the settings moves on by itself to the search after cableless setup, which
            // each caller shows next.
            Assert.Equal("SearchPrinterAfterCLSViewModel", job.Window.LastNavigation);
        }
    }
}
