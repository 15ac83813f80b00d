/*
 * These tests walk the printer-search screens and check where each step leads. Each test builds a
 * Job from a text of sections (adapters, access points, saved profiles, printers), shows screens
 * through Job.Show with their route navigator and use cases, runs their commands, and then checks
 * the window's last navigation, its popups and the connection use case's TargetPrinter. The
 * helpers build on each other in order: Welcome, then SearchAll, then SearchAllAndList, and
 * PrinterInfo only after a printer has been taken from the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Win32;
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
    /// The jobs that find the printer and its interface (J15-J18, J22): the power check and the
    /// PC's Wi-Fi adapter, the full search, the interface selection, the printer-information
    /// download and the help screens, from their screens down to the stand-ins.
    /// </summary>
    public class SearchJobTests
    {
        /// <summary>
        /// A wired adapter connected to HomeNet with an IPv4 address. It holds exactly one "mac ="
        /// key, so the Replace in the full-search test inserts its IPv6 line once.
        /// </summary>
        private const string HomeLan =
            "[adapter]\nindex = 2\nname = Ethernet\ntype = wired\nconnected = 1\nssid = HomeNet\nipv4 = 192.0.2.2\nmac = AABBCC000002\n\n";

        /// <summary>
        /// The wireless adapter, the access point and the saved profile all share the SSID and
        /// password, so the PC keeps the network's key.
        /// </summary>
        private const string HomeWifi =
            "[adapter]\nindex = 5\nname = Wi-Fi\ntype = wireless\nconnected = 1\nssid = HomeNet\nmac = AABBCC000005\n\n" +
            "[ap]\nssid = HomeNet\nbssid = 102030405060\nchannel = 6\nsignal = 80\nauth = wpa2-psk\npassword = correct horse\n\n" +
            "[profile]\nssid = HomeNet\npassword = correct horse\n\n";

        /// <summary>
        /// A printer with an IP address and a connection of wired. Tests append further sections or
        /// keys after its closing blank line.
        /// </summary>
        private const string WiredPrinter =
            "[printer]\nmodel = LX-7000 series\nserial = WIRED00001\nip = 192.0.2.10\nmac = 001122334401\nconnection = wired\n\n";

        /// <summary>
        /// A printer reached by USB port and device ID instead of by IP address.
        /// </summary>
        private const string UsbPrinter =
            "[printer]\nmodel = LX-5000 series\nserial = USB0000002\nusb_port = USB001\n" +
            "device_id = MFG:Selnevel;CMD:LIPSLX;MDL:LX-5000 series;CLS:PRINTER;\n\n";

        /// <summary>
        /// A printer with no IP address, marked with cls = 1 and its own cls_ssid.
        /// </summary>
        private const string ClsPrinter =
            "[printer]\nmodel = LX-7000 series\nserial = CLS0012345\nmac = 001122334488\ncls = 1\ncls_ssid = Selnevel_ep_12345_LX-7000 series\n\n";


        /// <summary>
        /// The welcome screen of the job, which loads the supported devices the search filters by.
        /// </summary>
        private static void Welcome(Job job)
        {
            // The command runs with a null parameter, as do all the commands executed in these
            // tests.
            job.Show<WelcomeViewModel>(typeof(WelcomeRouteNavigator), typeof(ESetupMyPreparationUseCase)).InnerGotoNextCommand.Execute(null);
        }

        private static SearchFullPrinterViewModel SearchAll(Job job)
        {
            // Welcome has to come first, because the search filters by the supported devices it
            // loads.
            Welcome(job);
            return job.Show<SearchFullPrinterViewModel>(typeof(SearchFullPrinterRouteNavigator), typeof(ESetupConnectionUseCase), typeof(ESetupMyPreparationUseCase));
        }

        private static SearchFullPrinterSuccessViewModel SearchAllAndList(Job job)
        {
            SearchAll(job);
            // This check comes before Show, so a search that ends elsewhere fails here instead of
            // showing an empty list.
            Assert.Equal("SearchFullPrinterSuccessViewModel", job.Window.LastNavigation);
            return job.Show<SearchFullPrinterSuccessViewModel>(typeof(SearchFullPrinterSuccessRouteNavigator), typeof(ESetupConnectionUseCase));
        }


        private static PrinterInfoDLViewModel PrinterInfo(Job job)
        {
            // The download screen needs both the online-process and the connection use cases.
            // Callers first press Next on the list so that a target printer has been taken.
            return job.Show<PrinterInfoDLViewModel>(typeof(PrinterInfoDLRouteNavigator), typeof(ESetupOnlineProcessUseCase), typeof(ESetupConnectionUseCase));
        }

        [Fact]
        public void PowerCheckSendsAPCWithItsWifiAdapterSwitchedOffToEnableIt()
        {
            // The Wi-Fi adapter has power = 0 and no connected key; only the wired adapter is
            // connected.
            using (var job = new Job(HomeLan + "[adapter]\nindex = 5\nname = Wi-Fi\ntype = wireless\npower = 0\nmac = AABBCC000005\n"))
            {
                var screen = job.Show<CheckPowerSupplyViewModel>(typeof(CheckPowerSupplyRouteNavigator), typeof(ESetupConnectionUseCase));

                screen.InnerGotoNextCommand.Execute(null);

                Assert.Equal("WirelessNicEnableViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void FullSearchListsTheLanAndUsbPrintersOnceAndTheChosenOneIsDownloadedNext()
        {
            // The wired printer answers the search over IPv4 and IPv6: it is listed once.
            using (var job = new Job(HomeLan.Replace("mac =", "ipv6 = 2001:db8::2\nmac =") + WiredPrinter + "ipv6 = 2001:db8::10\n\n" + UsbPrinter))
            {
                var list = SearchAllAndList(job);
                // The names are sorted so the order of the answers does not matter. There are two
                // entries even though the wired printer answered on two addresses.
                Assert.Equal(new[] { "LX-5000 series", "LX-7000 series" }, list.ListedPrinters.Select(p => p.DeviceID).OrderBy(s => s));

                list.SelectedPrinter = list.ListedPrinters.Single(p => p.DeviceID == "LX-5000 series");
                list.NextButtonCommand.Execute(null);

                Assert.Equal("PrinterInfoDLViewModel", job.Window.LastNavigation);
                // The choice is kept as the TargetPrinter of the connection use case, which is
                // fetched through the factory.
                Assert.Equal("LX-5000 series", ((ESetupConnectionUseCase)job.UseCaseFactory.GetAppUseCase(typeof(ESetupConnectionUseCase))).TargetPrinter.DeviceID);
            }
        }

        [Fact]
        public void FullSearchOffersToConnectTheOneCablelessPrinterOverWifi()
        {
            using (var job = new Job(HomeWifi + ClsPrinter))
            {
                var search = SearchAll(job);
                // A single popup is expected, and the SSID offered is the one the PC's Wi-Fi is
                // on.
                Assert.Equal(PopupType.ClSConfirmConnectMethodSetup, job.Window.Popups.Single());
                Assert.Equal("HomeNet", search.TargetSsidName);

                search.ConnectCommand.Execute(null);
                Assert.Equal("PrinterInfoDLAfterCLSInductionViewModel", job.Window.LastNavigation);
                // Showing the screen after the cableless step is what moves the job on to the
                // cableless connection.
                job.Show<PrinterInfoDLAfterCLSInductionViewModel>(typeof(PrinterInfoDLAfterCLSInductionRouteNavigator), typeof(ESetupOnlineProcessUseCase), typeof(ESetupConnectionUseCase));

                Assert.Equal("CLSConnectionViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void APrinterWhoseBlockingProductIsInstalledIsNotTaken()
        {
            // Mono's registry gives key names in lower case, which the check compares as they are.
            string guid = "{" + Guid.NewGuid() + "}";
            // A fresh GUID keeps the key from clashing with any installed product.
            string key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + guid;
            using (var job = new Job(HomeLan + WiredPrinter))
            {
                try
                {
                    // The handle is released at once; the test only needs the key to be present.
                    Registry.LocalMachine.CreateSubKey(key).Dispose();
                    var list = SearchAllAndList(job);
                    // The device entry is read from shared storage after the list is shown: one
                    // device-info entry, residence "jp", model LX-7000 series.
                    var device = StorageFactory.GetSharedInstanceAsReadOnly<IESetupDeviceInfo>().ListAllAsReadOnly().Single()
                        .Residences.Single(r => r.ResidenceId == "jp").DeviceList.Single(d => d.ModelName == "LX-7000 series");
                    // The block entry names the GUID of the key just created, so the printer
                    // counts as blocked when Next is pressed.
                    device.BlockProductList.Add(new EPBlockProduct(XElement.Parse("<block_product><guid>" + guid + "</guid></block_product>")));

                    list.NextButtonCommand.Execute(null);

                    Assert.Equal(PopupType.CompositeExistsError, job.Window.Popups.Single());
                    Assert.Equal("SearchFullPrinterSuccessViewModel", job.Window.LastNavigation);
                    // The list stays on screen and no target printer is set.
                    Assert.Null(((ESetupConnectionUseCase)job.UseCaseFactory.GetAppUseCase(typeof(ESetupConnectionUseCase))).TargetPrinter);
                }
                finally
                {
                    // false means no exception if the key is missing, and finally removes it even
                    // when an assertion fails.
                    Registry.LocalMachine.DeleteSubKeyTree(key, false);
                }
            }
        }

        [Fact]
        public void CommonSelectionOfWifiWithNoAdapterConnectedShowsTheAdapterPopup()
        {
            // Only a wired adapter is present, and it is not connected.
            using (var job = new Job("[adapter]\nindex = 2\nname = Ethernet\ntype = wired\nconnected = 0\n"))
            {
                var screen = job.Show<SelectIFForCommonProductsViewModel>(typeof(SelectIFForCommonProductsRouteNavigator), typeof(ESetupConnectionUseCase));
                Assert.Equal(ConnectIF.Wifi, screen.SelectedIF);

                screen.NextButtonCommand.Execute(null);

                Assert.Equal(PopupType.NicDiable, job.Window.Popups.Single());
                // Navigations is empty, so the popup is the only result.
                Assert.Empty(job.Window.Navigations);
            }
        }

        [Fact]
        public void FullSearchFindingNoPrinterLeadsToTheInterfaceChoiceWhoseWifiOffersTheCablelessSetup()
        {
            // The PC's Wi-Fi is on a network whose key it keeps: the cableless setup can take the
            // printer there.
            using (var job = new Job(HomeWifi))
            {
                // With no printer in the text, the search goes straight to the interface choice.
                SearchAll(job);
                Assert.Equal("SelectIFForCommonProductsViewModel", job.Window.LastNavigation);
                var screen = job.Show<SelectIFForCommonProductsViewModel>(typeof(SelectIFForCommonProductsRouteNavigator), typeof(ESetupConnectionUseCase));

                screen.NextButtonCommand.Execute(null);

                Assert.Equal("WCKeyCheckViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void PrinterInfoGivesTheModelsInterfacesAndAsksToConfirmTheOneItIsConnectedBy()
        {
            using (var job = new Job(HomeLan + WiredPrinter))
            {
                // SelectedPrinter is not set here; the single listed printer is the one taken.
                SearchAllAndList(job).NextButtonCommand.Execute(null);
                var screen = PrinterInfo(job);

                Assert.Equal(PopupType.WiredConfirmConnectMethodSetup, job.Window.Popups.Single());
                var target = ((ESetupConnectionUseCase)job.UseCaseFactory.GetAppUseCase(typeof(ESetupConnectionUseCase))).TargetPrinter;
                // The order is Wireless, then Wired, then Usb.
                Assert.Equal(new[] { SupportIF.Wireless, SupportIF.Wired, SupportIF.Usb }, target.SupportIFPriorityList.ToArray());
                screen.ConnectByWiredCommand.Execute(null);

                Assert.Equal("ConnectionCheckForNWPrinterViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void PrinterInfoThatCantBeDownloadedShowsTheErrorPopup()
        {
            using (var job = new Job(HomeLan + WiredPrinter))
            {
                SearchAllAndList(job).NextButtonCommand.Execute(null);
                // The [pc] section with internet = 0 is added after the search but before the
                // download screen, so only the download is affected.
                File.AppendAllText(job.WorldPath("world.txt"), "[pc]\ninternet = 0\n");

                PrinterInfo(job);

                Assert.Equal(PopupType.PrinterInfoDownloadError, job.Window.Popups.Single());
                // The job stays on the download screen.
                Assert.Equal("PrinterInfoDLViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void UniqueSelectionOfTheCableForAUsbPrinterOpensTheWiredHelpAndThenSearchesForThatPrinter()
        {
            // The dictionary maps a view-model name to a culture and then to the value the help
            // URL carries as rid.
            var dictionaries = new JobDictionaries
            {
                UrlDictionary = new Dictionary<string, Dictionary<string, string>>
                {
                    { "WebTRLWiredViewModel", new Dictionary<string, string> { { "ja-JP", "bsnZbS0L" } } },
                },
            };
            // The job's second argument is null and the third carries the URL dictionary.
            using (var job = new Job(HomeLan + UsbPrinter, null, dictionaries))
            {
                SearchAllAndList(job).NextButtonCommand.Execute(null);
                var info = PrinterInfo(job);
                Assert.Equal(PopupType.USBConfirmConnectMethodSetup, job.Window.Popups.Single());
                // Asking for another interface leads to the selection screen for unique products.
                info.OtherConnectIFCommand.Execute(null);
                Assert.Equal("SelectIFForUniqueProductsViewModel", job.Window.LastNavigation);
                var screen = job.Show<SelectIFForUniqueProductsViewModel>(typeof(SelectIFForUniqueProductsRouteNavigator), typeof(ESetupConnectionUseCase));
                Assert.Equal(ConnectIF.Wifi, screen.SelectedIF);

                screen.SelectedIF = ConnectIF.WiredLan;
                screen.NextButtonCommand.Execute(null);
                Assert.Equal("WebTRLWiredViewModel", job.Window.LastNavigation);
                job.Show<WebTRLWiredViewModel>(typeof(WebTRLWiredRouteNavigator), typeof(ESetupConnectionUseCase)).InnerGotoNextCommand.Execute(null);

                // The browsed URL must carry the rid taken from the ja-JP entry.
                Assert.Contains("rid=bsnZbS0L", string.Join("\n", job.Browsed()));
                Assert.Equal("SearchTargetWiredPrinterViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void WebTRLManualOpensItsHelpPageAndGoesToTheGeneralSearch()
        {
            // This is the same dictionary shape as in the previous test, keyed by the manual help
            // screen.
            var dictionaries = new JobDictionaries
            {
                UrlDictionary = new Dictionary<string, Dictionary<string, string>>
                {
                    { "WebTRLManualViewModel", new Dictionary<string, string> { { "ja-JP", "GeG5l83b" } } },
                },
            };
            using (var job = new Job(HomeLan, null, dictionaries))
            {
                var screen = job.Show<WebTRLManualViewModel>(typeof(WebTRLManualRouteNavigator), typeof(ESetupConnectionUseCase));
                screen.InnerGotoNextCommand.Execute(null);

                Assert.Contains("rid=GeG5l83b", string.Join("\n", job.Browsed()));
                // After the help page opens, the job moves on to the general wireless search.
                Assert.Equal("SearchWirelessPrinterViewModel", job.Window.LastNavigation);
            }
        }
    }
}
