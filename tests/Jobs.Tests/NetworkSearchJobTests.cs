/*
 * Drives the printer-search screens from the screen down to the printers the job reports. Each
 * test builds a Job from INI-like world text describing adapters and printers, loads the supported
 * models into shared storage, then shows view models with their route navigator and use case
 * types. It checks the last navigation, the popups, the message boxes and the printers left in
 * storage. Several tests rewrite world.txt through WorldPath between steps, so that a printer
 * disappears or comes back while a screen is still in use. ChoosePrinter, SearchByAddress and
 * ConnectionUseCase chain the screens through the one connection use case the job hands out, so a
 * chosen printer or interface carries from one screen to the next.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.ESetup.AppModel.ESetupObjects;
using Selnevel.IJ.ESetup.AppModel.ESetupUseCases;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.ESetup.Route;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The search jobs (J19-J21, J23-J25): wireless, wired, targeted and address searches, the
    /// USB wait and detection, the network connection check, from their screens down to the
    /// stand-in printers.
    /// </summary>
    public class NetworkSearchJobTests
    {
        /// <summary>
        /// A connected wireless adapter whose ssid matches WifiPrinter's, so the wireless search
        /// lists that printer. Each block ends in a blank line, so the constants can be
        /// concatenated into one world text.
        /// </summary>
        private const string HomeWifi =
            "[adapter]\nindex = 1\nname = Wi-Fi\ntype = wireless\nconnected = 1\nssid = HomeNet\nipv4 = 192.0.2.2\n\n";

        /// <summary>
        /// A connected wired adapter on the same network. "connected = 1" appears only once here,
        /// so a Replace on it unplugs exactly this adapter.
        /// </summary>
        private const string HomeLan =
            "[adapter]\nindex = 2\nname = Ethernet\ntype = wired\nconnected = 1\nssid = HomeNet\nipv4 = 192.0.2.3\n\n";

        private const string WiredPrinter =
            "[printer]\nmodel = LX-5000 series\nserial = WIRED00002\nip = 192.0.2.12\nmac = 001122334402\nconnection = wired\n\n";

        /// <summary>
        /// A USB-only printer with no ip line. Its port USB001 is what the USB check test reads
        /// back as PortName, and its device_id repeats the model name.
        /// </summary>
        private const string UsbPrinter =
            "[printer]\nmodel = LX-5000 series\nserial = USB0000004\nusb_port = USB001\ndevice_id = MFG:Selnevel;CMD:LIPSLX;MDL:LX-5000 series;CLS:PRINTER;\n\n";

        private const string WifiPrinter =
            "[printer]\nmodel = LX-7000 series\nserial = WIFI000001\nip = 192.0.2.11\nmac = 001122334401\nconnection = infra\nssid = HomeNet\n\n";


        /// <summary>The supported models, as the welcome screen loads them.</summary>
        private static void LoadSupportedDevices()
        {
            // Removing everything first means exactly one device info is held afterwards, whatever
            // an earlier step stored in the shared instance.
            StorageFactory.GetSharedInstance<IESetupDeviceInfo>().RemoveAll();
            // The tests rely on this default instance to accept the LX-5000 and LX-7000 series and
            // to reject the "Other 1" model used in the unsupported-device test.
            StorageFactory.GetSharedInstance<IESetupDeviceInfo>().Add(new ESetupDeviceInfo());
        }

        [Fact]
        public void TheWirelessSearchListsThePrinterOnTheHomeWifiAndGoesOnToTheConnectionCheck()
        {
            using (var job = new Job(HomeWifi + WifiPrinter))
            {
                LoadSupportedDevices();
                // Showing the search screen runs its search. LastNavigation only names the screen
                // it would go to; that screen is not created, which is why the success screen is
                // shown separately next.
                job.Show<SearchWirelessPrinterViewModel>(typeof(SearchWirelessPrinterRouteNavigator), typeof(ESetupConnectionUseCase));
                Assert.Equal("SearchWirelessPrinterSuccessViewModel", job.Window.LastNavigation);

                var list = job.Show<SearchWirelessPrinterSuccessViewModel>(typeof(SearchNetworkPrinterSuccessRouteNavigator), typeof(ESetupConnectionUseCase));
                // Assert.Single both proves the list holds one printer and returns it. Here the
                // world holds only the wireless printer, so that printer is the one at .11.
                Assert.Equal("192.0.2.11", Assert.Single(list.ListedPrinters).IPv4Address);
                list.NextButtonCommand.Execute(null);

                Assert.Equal("ConnectionCheckForNWPrinterViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void AWirelessSearchThatFindsNoPrinterOnItsNetworkEndsOnTheFailScreenWhoseGuideOpensTheTroubleshootingPage()
        {
            // The URL table has only the troubleshooting guide's entry. With the default
            // ExeLangCultureID of ja-JP, the guide resolves to NTG01.
            var dictionaries = new JobDictionaries
            {
                UrlDictionary = new Dictionary<string, Dictionary<string, string>> { { "NetworkTroubleShootGuide", new Dictionary<string, string> { { "ja-JP", "NTG01" } } } },
            };
            // The printer keeps existing but now sits on another ssid than the adapter, so the
            // wireless search finds nothing on its own network.
            using (var job = new Job(HomeWifi + WifiPrinter.Replace("ssid = HomeNet", "ssid = Neighbour"), dictionaries: dictionaries))
            {
                LoadSupportedDevices();
                job.Show<SearchWirelessPrinterViewModel>(typeof(SearchWirelessPrinterRouteNavigator), typeof(ESetupConnectionUseCase));
                Assert.Equal("SearchWirelessPrinterFailViewModel", job.Window.LastNavigation);

                var fail = job.Show<SearchWirelessPrinterFailViewModel>(typeof(InductionToTRLRouteNavigator), typeof(ESetupConnectionUseCase));
                // Answers are taken in queue order by the next message box, so Ok must be queued
                // before the command that raises the guide box.
                job.Window.Answers.Enqueue(MessageBoxReturnType.Ok);
                fail.ShowMessageBoxCommand.Execute(null);

                Assert.Equal(MessageBoxType.NetworkTroubleShootGuide, Assert.Single(job.Window.MessageBoxes));
                Assert.Contains("rid=NTG01", string.Join("\n", job.Browsed()));
                // ClosedWithReboot is null while the window stays open, as the EULA test shows.
                // Assert.False fails on null, so this asserts that the window was closed without a
                // reboot.
                Assert.False(job.Window.ClosedWithReboot);
            }
        }

        [Fact]
        public void TheWiredSearchListsThePrinterOnTheLanAndGoesOnToTheConnectionCheck()
        {
            // Both a wired and a wireless printer are present. The wired search is expected to
            // list only the one at 192.0.2.12.
            using (var job = new Job(HomeLan + WiredPrinter + WifiPrinter))
            {
                LoadSupportedDevices();
                job.Show<SearchWiredPrinterViewModel>(typeof(SearchWiredPrinterRouteNavigator), typeof(ESetupConnectionUseCase));
                Assert.Equal("SearchWiredPrinterSuccessViewModel", job.Window.LastNavigation);

                var list = job.Show<SearchWiredPrinterSuccessViewModel>(typeof(SearchNetworkPrinterSuccessRouteNavigator), typeof(ESetupConnectionUseCase));
                Assert.Equal("192.0.2.12", Assert.Single(list.ListedPrinters).IPv4Address);
                list.NextButtonCommand.Execute(null);

                Assert.Equal("ConnectionCheckForNWPrinterViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void AWiredSearchWithoutANetworkEndsOnTheFailScreenWhoseNextOffersTheInterfacesAgain()
        {
            // Only HomeLan contains "connected = 1", so this leaves the one adapter unplugged
            // while the printer is still present.
            using (var job = new Job(HomeLan.Replace("connected = 1", "connected = 0") + WiredPrinter))
            {
                LoadSupportedDevices();
                job.Show<SearchWiredPrinterViewModel>(typeof(SearchWiredPrinterRouteNavigator), typeof(ESetupConnectionUseCase));
                Assert.Equal("SearchWiredPrinterFailViewModel", job.Window.LastNavigation);

                var fail = job.Show<SearchWiredPrinterFailViewModel>(typeof(InductionToTRLRouteNavigator), typeof(ESetupConnectionUseCase));
                // The fail screen's next step returns to the interface selection screen rather
                // than searching again.
                fail.InnerGotoNextCommand.Execute(null);

                Assert.Equal("SelectIFForCommonProductsViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void TheTargetedWirelessSearchFindsTheChosenPrinterAgain()
        {
            // The clone changes serial to WIFI000003, address to .13 and MAC ending to 334403. The
            // list then has two printers, so picking .13 is a real choice.
            using (var job = new Job(HomeWifi + WifiPrinter + WifiPrinter.Replace("WIFI000001", "WIFI000003").Replace("192.0.2.11", "192.0.2.13").Replace("334401", "334403")))
            {
                LoadSupportedDevices();
                // ChoosePrinter leaves .13 as the target in the shared use case, which the
                // targeted search then uses.
                ChoosePrinter<SearchWirelessPrinterViewModel, SearchWirelessPrinterSuccessViewModel>(job, typeof(SearchWirelessPrinterRouteNavigator), "192.0.2.13");

                job.Show<SearchTargetWirelessPrinterViewModel>(typeof(SearchTargetWirelessPrinterRouteNavigator), typeof(ESetupConnectionUseCase));

                Assert.Equal("SearchTargetWirelessPrinterSuccessViewModel", job.Window.LastNavigation);
                // After the targeted search, printer storage holds only the chosen printer, not
                // the one at .11.
                Assert.Equal("WIFI000003", StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().Single().SerialNumber);
            }
        }

        [Fact]
        public void TheTargetedWiredSearchOfAPrinterThatStoppedAnsweringEndsOnTheFailScreen()
        {
            using (var job = new Job(HomeLan + WiredPrinter))
            {
                LoadSupportedDevices();
                ChoosePrinter<SearchWiredPrinterViewModel, SearchWiredPrinterSuccessViewModel>(job, typeof(SearchWiredPrinterRouteNavigator), "192.0.2.12");
                // Rewriting the world without the printer, after it was chosen, makes the targeted
                // search find nothing.
                File.WriteAllText(job.WorldPath("world.txt"), HomeLan);

                job.Show<SearchTargetWiredPrinterViewModel>(typeof(SearchTargetWiredPrinterRouteNavigator), typeof(ESetupConnectionUseCase));

                Assert.Equal("SearchWiredPrinterFailViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void TheSearchByIPv4AddressFindsThePrinterThereAndGoesOnToItsSuccessScreen()
        {
            using (var job = new Job(HomeLan + WiredPrinter))
            {
                LoadSupportedDevices();
                // SearchByAddress already checked that the input screen went on to the search
                // screen. The assertions below are about the search result.
                SearchByAddress(job, IPSearchType.IPv4, "192.0.2.12");

                Assert.Equal("SearchPrinterWithIPAddressSuccessViewModel", job.Window.LastNavigation);
                // No popup means the search did not raise SearchWithIPFail or the
                // unsupported-device popup.
                Assert.Empty(job.Window.Popups);
                Assert.Equal("WIRED00002", StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().Single().SerialNumber);
            }
        }

        [Fact]
        public void TheSearchByHostNameResolvesItAndFindsThePrinterAtItsAddress()
        {
            using (var job = new Job(HomeLan + WiredPrinter.Replace("192.0.2.12", "127.0.0.1")))
            {
                LoadSupportedDevices();
                SearchByAddress(job, IPSearchType.Hostname, "localhost");

                Assert.Equal("SearchPrinterWithIPAddressSuccessViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void AnIPv4AddressGivenAsIPv6ShowsTheSearchFailPopupWhoseSearchAgainGoesBackToTheInput()
        {
            using (var job = new Job(HomeLan + WiredPrinter))
            {
                LoadSupportedDevices();
                // An IPv4 text typed into the IPv6 field still passes the input screen (see
                // SearchByAddress). The failure shows up only as the search screen's popup.
                var search = SearchByAddress(job, IPSearchType.IPv6, "192.0.2.12");

                Assert.Equal(PopupType.SearchWithIPFail, Assert.Single(job.Window.Popups));
                // Search again on the popup leads back to the address input, not to a new search.
                search.SearchAgainCommand.Execute(null);
                Assert.Equal("InputIPAddressViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void APrinterThatAnswersAtItsIPv6AddressIsNotTakenAndTheSearchFailPopupShows()
        {
            // The ipv6 line is inserted right after the ip line, so the printer answers at both
            // addresses. A search by the IPv6 address is expected to fail anyway.
            using (var job = new Job(HomeLan + WiredPrinter.Replace("ip = 192.0.2.12", "ip = 192.0.2.12\nipv6 = 2001:db8::12")))
            {
                LoadSupportedDevices();
                SearchByAddress(job, IPSearchType.IPv6, "2001:db8::12");

                Assert.Equal(PopupType.SearchWithIPFail, Assert.Single(job.Window.Popups));
                // The last navigation is still the one recorded by the input screen, so the search
                // screen did not move on after the popup.
                Assert.Equal("SearchPrinterWithIPAddressViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void AHostNameThatDoesNotResolveShowsTheSearchFailPopup()
        {
            using (var job = new Job(HomeLan + WiredPrinter))
            {
                LoadSupportedDevices();

                // A label longer than 63 characters can't be put into a DNS query: the name fails
                // on this machine.
                SearchByAddress(job, IPSearchType.Hostname, new string('x', 64) + ".invalid");

                Assert.Equal(PopupType.SearchWithIPFail, Assert.Single(job.Window.Popups));
                // As in the IPv6 case, the failed search leaves the search screen in place.
                Assert.Equal("SearchPrinterWithIPAddressViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void APrinterOfAnUnsupportedModelAtTheAddressShowsTheUnsupportedDevicePopup()
        {
            // The renamed model is not among the supported devices, so a printer found at the
            // address gives the unsupported-device popup instead of plain failure.
            using (var job = new Job(HomeLan + WiredPrinter.Replace("LX-5000 series", "Other 1")))
            {
                LoadSupportedDevices();
                SearchByAddress(job, IPSearchType.IPv4, "192.0.2.12");

                Assert.Equal(PopupType.SearchWithIPFail_UnsupportDevice, Assert.Single(job.Window.Popups));
            }
        }

        [Fact]
        public void TheConnectionCheckFindsTheChosenWiredPrinterAgainAndGoesOnToItsSuccessScreen()
        {
            using (var job = new Job(HomeLan + WiredPrinter))
            {
                LoadSupportedDevices();
                ChoosePrinter<SearchWiredPrinterViewModel, SearchWiredPrinterSuccessViewModel>(job, typeof(SearchWiredPrinterRouteNavigator), "192.0.2.12");
                // The check reads the interface from the shared use case. Wired makes it look for
                // the chosen printer on the LAN, as the interface screen would.
                ConnectionUseCase(job).SelectedIF = ConnectAllIF.Wired;

                job.Show<ConnectionCheckForNWPrinterViewModel>(typeof(ConnectionCheckForNWPrinterRouteNavigator), typeof(ESetupConnectionUseCase));

                Assert.Equal("ConnectionCheckForNWPrinterSuccessViewModel", job.Window.LastNavigation);
                // No ConnectionFail popup: the printer chosen earlier was found again.
                Assert.Empty(job.Window.Popups);
            }
        }

        [Fact]
        public void APrinterThatStoppedAnsweringShowsTheConnectionFailPopupAndSearchAgainFindsItWhenItIsBack()
        {
            using (var job = new Job(HomeWifi + WifiPrinter))
            {
                LoadSupportedDevices();
                ChoosePrinter<SearchWirelessPrinterViewModel, SearchWirelessPrinterSuccessViewModel>(job, typeof(SearchWirelessPrinterRouteNavigator), "192.0.2.11");
                ConnectionUseCase(job).SelectedIF = ConnectAllIF.WifiInfra;
                // The printer is removed after it was chosen, so the connection check cannot find
                // it.
                File.WriteAllText(job.WorldPath("world.txt"), HomeWifi);

                var check = job.Show<ConnectionCheckForNWPrinterViewModel>(typeof(ConnectionCheckForNWPrinterRouteNavigator), typeof(ESetupConnectionUseCase));
                // On failure the check stays put. The last navigation is still the one
                // ChoosePrinter's next step recorded, which named this same screen.
                Assert.Equal(PopupType.ConnectionFail, Assert.Single(job.Window.Popups));
                Assert.Equal("ConnectionCheckForNWPrinterViewModel", job.Window.LastNavigation);

                // Putting the printer back and running search again on the same view model reruns
                // the check, which now moves on.
                File.WriteAllText(job.WorldPath("world.txt"), HomeWifi + WifiPrinter);
                check.SearchAgainCommand.Execute(null);

                Assert.Equal("ConnectionCheckForNWPrinterSuccessViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void TheUsbCheckFindsThePluggedPrinterAndGoesOnToItsDetection()
        {
            using (var job = new Job(UsbPrinter))
            {
                LoadSupportedDevices();
                // With one USB printer plugged, the check skips the wait screen and goes straight
                // to detection.
                job.Show<ConnectionCheckForUSBPrinterViewModel>(typeof(SearchSelectedUSBPrinterRouteNavigator), typeof(ESetupConnectionUseCase));

                Assert.Equal("DetectUSBDeviceViewModel", job.Window.LastNavigation);
                // The cast to IUsbPrinter throws if the stored printer is of another kind, so this
                // also checks its type.
                Assert.Equal("USB001", ((IUsbPrinter)StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().Single()).PortName);
            }
        }

        [Fact]
        public void TheDetectionScreenHandsOnTheUsbFormOfAUsbOnlyTarget()
        {
            using (var job = new Job(UsbPrinter))
            {
                LoadSupportedDevices();
                job.Show<ConnectionCheckForUSBPrinterViewModel>(typeof(SearchSelectedUSBPrinterRouteNavigator), typeof(ESetupConnectionUseCase));

                // The printer chosen from the list, whose model information (J18) gives USB only.
                var target = ConnectionUseCase(job).DetectedAllPrinters.Single();
                // Limiting the chosen printer's interfaces to USB is what makes the detection
                // screen store its USB form.
                target.SupportIFPriorityList = new List<SupportIF> { SupportIF.Usb };
                ConnectionUseCase(job).TargetPrinter = target;

                // The detection screen needs the initial setup use case as well as the connection
                // use case.
                job.Show<DetectUSBDeviceViewModel>(typeof(ConnectionSuccessRouteNavigator), typeof(ESetupConnectionUseCase), typeof(ESetupInitialSetupUseCase));

                Assert.IsAssignableFrom<IUsbPrinter>(StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().Single());
            }
        }

        [Fact]
        public void WithoutAPluggedPrinterTheWaitScreenOffersTheManualAndGoesOnOnceThePrinterIsPlugged()
        {
            var dictionaries = new JobDictionaries
            {
                UrlDictionary = new Dictionary<string, Dictionary<string, string>> { { "RecommendOpenUSBWebManual", new Dictionary<string, string> { { "ja-JP", "USB01" } } } },
            };
            // An empty world has no printer plugged, so the check goes to the wait screen.
            using (var job = new Job(string.Empty, dictionaries: dictionaries))
            {
                LoadSupportedDevices();
                job.Show<ConnectionCheckForUSBPrinterViewModel>(typeof(SearchSelectedUSBPrinterRouteNavigator), typeof(ESetupConnectionUseCase));
                Assert.Equal("WaitConnectUSBViewModel", job.Window.LastNavigation);

                // Yes to the manual box is what opens the USB manual page, checked later through
                // rid=USB01.
                job.Window.Answers.Enqueue(MessageBoxReturnType.Yes);
                // Create is used instead of Show, and OnNavigatedAsync is run on its own task.
                // That lets the test watch the wait while it runs and plug the printer in
                // afterwards.
                var wait = job.Create<WaitConnectUSBViewModel>(typeof(WaitConnectUSBRouteNavigator), typeof(ESetupConnectionUseCase));
                var waiting = Task.Run(() => wait.OnNavigatedAsync());
                // SpinUntil polls for up to 10 seconds until the manual box shows. The wait must
                // still be running after it.
                Assert.True(SpinWait.SpinUntil(() => job.Window.MessageBoxes.Count > 0, 10000));
                Assert.Equal(MessageBoxType.RecommendOpenUSBWebManual, job.Window.MessageBoxes.Single());
                Assert.False(waiting.IsCompleted);

                // Writing the USB printer into the world acts as plugging it in. Wait(10000) is
                // true only if the wait then ends within 10 seconds.
                File.WriteAllText(job.WorldPath("world.txt"), UsbPrinter);
                Assert.True(waiting.Wait(10000));

                Assert.Contains("rid=USB01", string.Join("\n", job.Browsed()));
                Assert.Equal("DetectUSBDeviceViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void OtherInterfaceOnTheWaitScreenStopsWaitingAndOffersTheInterfacesAgain()
        {
            using (var job = new Job())
            {
                LoadSupportedDevices();
                var wait = job.Create<WaitConnectUSBViewModel>(typeof(WaitConnectUSBRouteNavigator), typeof(ESetupConnectionUseCase));
                // The wait runs on its own task, and the short sleep lets it start before the
                // command is sent.
                var waiting = Task.Run(() => wait.OnNavigatedAsync());
                Thread.Sleep(300);

                // Choosing another interface must end the running wait. Otherwise the Wait below
                // times out and returns false.
                wait.OtherConnectIFCommand.Execute(null);

                Assert.True(waiting.Wait(10000));
                Assert.Equal("SelectIFForCommonProductsViewModel", job.Window.LastNavigation);
            }
        }

        /// <summary>The connection use case the screens of the job share.</summary>
        private static ESetupConnectionUseCase ConnectionUseCase(Job job) =>
            (ESetupConnectionUseCase)job.UseCaseFactory.GetAppUseCase(typeof(ESetupConnectionUseCase));

        /// <summary>Types the address into the input screen, goes on and runs the search screen.</summary>
        private static SearchPrinterWithIPAddressViewModel SearchByAddress(Job job, IPSearchType type, string address)
        {
            var input = job.Show<InputIPAddressViewModel>(typeof(InputIPAddressRouteNavigator), typeof(ESetupConnectionUseCase));
            input.SelectedIPSearchType = type;
            input.IPv4Address = type == IPSearchType.IPv4 ? address : string.Empty;
            input.IPv6Address = type == IPSearchType.IPv6 ? address : string.Empty;
            input.Hostname = type == IPSearchType.Hostname ? address : string.Empty;
            input.InnerGotoNextCommand.Execute(null);
            // The input screen is expected to go on to the search screen for every address tried
            // here, even an IPv4 text given as IPv6.
            Assert.Equal("SearchPrinterWithIPAddressViewModel", job.Window.LastNavigation);

            // The search screen also needs the preparation use case. It is returned so callers can
            // use its search-again command.
            return job.Show<SearchPrinterWithIPAddressViewModel>(typeof(SearchPrinterWithIPAddressRouteNavigator), typeof(ESetupConnectionUseCase), typeof(ESetupMyPreparationUseCase));
        }

        /// <summary>Runs a LAN search and chooses the printer at that address from its list.</summary>
        private static void ChoosePrinter<TSearch, TList>(Job job, System.Type searchNavigator, string ip)
            where TSearch : class, Selnevel.IJ.Common.ViewModel.Base.IViewModelBase
            where TList : SearchPrinterSuccessViewModelBase
        {
            job.Show<TSearch>(searchNavigator, typeof(ESetupConnectionUseCase));
            var list = job.Show<TList>(typeof(SearchNetworkPrinterSuccessRouteNavigator), typeof(ESetupConnectionUseCase));
            // Single throws unless exactly one listed printer has that IPv4 address.
            list.SelectedPrinter = list.ListedPrinters.Single(p => p.IPv4Address == ip);
            // Going on from the list stores the choice in the shared use case and leads to the
            // connection check.
            list.NextButtonCommand.Execute(null);
        }
    }
}
