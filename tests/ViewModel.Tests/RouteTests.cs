/*
 * Each test builds a screen the way the factory does, over Moq mocks of the app use cases, and
 * executes one command. It then creates a route navigator and asks it for the next screen name.
 * The navigator reads its answer from the activity history the command wrote, so the command has
 * to run before GetNextViewModelName. The Connection helper gives each test a connection use case
 * whose answers default to the plain case and can be changed per test.
 */
using System.Threading.Tasks;
using Moq;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.Route;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels;
using Xunit;

// The framework keeps process-wide state (activity history, view states), so the tests run one
// after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ViewModel.Tests
{
    /// <summary>
    /// Which screen follows which command and result: each test creates the screen the way the
    /// view-model factory does (its app use cases as arguments), executes its command, which
    /// records the command and its process in the activity history, and asks the screen's route
    /// navigator for the next screen.
    /// </summary>
    public class RouteTests
    {
        /// <summary>
        /// The defaults are a connected Wi-Fi adapter, induction not executable, location service
        /// allowed and a non-admin account; the wired adapter is always connected.
        /// </summary>
        private static Mock<IESetupConnectionUseCase> Connection(
            WifiNicState wifiNicState = WifiNicState.Connected,
            AppCLSInductionResult induction = AppCLSInductionResult.NotExecutable,
            bool isDeniedLocationService = false,
            bool isAdminAccount = false)
        {
            var connection = new Mock<IESetupConnectionUseCase>();
            connection.SetupGet(c => c.LatestWifiNicState).Returns(wifiNicState);
            connection.SetupGet(c => c.LatestWiredNicState).Returns(WiredNicState.Connected);
            connection.Setup(c => c.IsInductionToCLSAfterSelectIF()).Returns(induction);
            connection.Setup(c => c.IsDeniedLocationService()).Returns(isDeniedLocationService);
            connection.Setup(c => c.IsAdminAccount()).Returns(isAdminAccount);
            return connection;
        }

        /// <summary>
        /// Row 1: Wi-Fi up, induction executable, location denied, admin, so the location-service
        /// induction comes next. Row 2: no induction, so the manual screen comes next. Row 3: Wi-Fi
        /// adapter disabled, so the router check comes next even though induction is executable.
        /// </summary>
        [Theory]
        [InlineData(WifiNicState.Connected, AppCLSInductionResult.Executable, true, true, "InductionLocationServiceViewModel")]
        [InlineData(WifiNicState.Connected, AppCLSInductionResult.NotExecutable, false, false, "WebTRLManualWithBackButtonViewModel")]
        [InlineData(WifiNicState.Disable, AppCLSInductionResult.Executable, false, false, "WirelessRouterCheckViewModel")]
        public void CommonProductsWifiChoiceFollowsAdapterInductionAndLocationService(
            WifiNicState wifiNicState, AppCLSInductionResult induction, bool isDenied, bool isAdmin, string expected)
        {
            // The use case is passed in an object array, the same form the factory uses.
            var screen = new SelectIFForCommonProductsViewModel(new object[] { Connection(wifiNicState, induction, isDenied, isAdmin).Object });
            screen.SelectedIF = ConnectIF.Wifi;

            screen.NextButtonCommand.Execute();

            // The navigator is a new object with no link to the screen; it knows the result only
            // through the history written by the command.
            Assert.Equal(expected, new SelectIFForCommonProductsRouteNavigator().GetNextViewModelName());
        }

        [Fact]
        public void UniqueProductsWifiChoiceWithExecutableInductionGoesToWCKeyCheck()
        {
            var printer = new Mock<IESetupPrinter>();
            var connection = Connection(induction: AppCLSInductionResult.Executable);
            // SetupProperty makes TargetPrinter a stored property that starts with the printer
            // mock.
            connection.SetupProperty(c => c.TargetPrinter, printer.Object);
            var screen = new SelectIFForUniqueProductsViewModel(new object[] { connection.Object });
            screen.SelectedIF = ConnectIF.Wifi;

            screen.NextButtonCommand.Execute();

            Assert.Equal("WCKeyCheckViewModel", new SelectIFForUniqueProductsRouteNavigator().GetNextViewModelName());
        }

        [Fact]
        public void WirelessRouterCheckContinueDecidesFromInduction()
        {
            // These are the same answers as the first theory row, and the router check's continue
            // reaches the same location-service screen.
            var screen = new WirelessRouterCheckViewModel(new object[] { Connection(induction: AppCLSInductionResult.Executable, isDeniedLocationService: true, isAdminAccount: true).Object });

            screen.ContinueCommand.Execute();

            Assert.Equal("InductionLocationServiceViewModel", new WirelessRouterCheckRouteNavigator().GetNextViewModelName());
        }

        /// <summary>
        /// Only the case with a target printer has a row; it leads to the unique-products interface
        /// choice.
        /// </summary>
        [Theory]
        [InlineData(true, "SelectIFForUniqueProductsViewModel")]
        public void WirelessRouterCheckOtherInterfaceDependsOnTargetPrinter(bool hasTarget, string expected)
        {
            var connection = Connection();
            // Leaves the target null when hasTarget is false.
            connection.SetupProperty(c => c.TargetPrinter, hasTarget ? new Mock<IESetupPrinter>().Object : null);
            var screen = new WirelessRouterCheckViewModel(new object[] { connection.Object });

            screen.OtherConnectIFCommand.Execute();

            Assert.Equal(expected, new WirelessRouterCheckRouteNavigator().GetNextViewModelName());
        }

        /// <summary>
        /// Only the connected-adapter row is given; it goes straight to the full printer search.
        /// </summary>
        [Theory]
        [InlineData(WifiNicState.Connected, "SearchFullPrinterViewModel")]
        public void PowerSupplyCheckSendsADisabledWifiAdapterToBeEnabledBeforeTheSearch(WifiNicState wifiNicState, string expected)
        {
            var screen = new CheckPowerSupplyViewModel(new object[] { Connection(wifiNicState).Object });

            screen.InnerGotoNextCommand.Execute();

            Assert.Equal(expected, new CheckPowerSupplyRouteNavigator().GetNextViewModelName());
            // The Wi-Fi enable navigator is also expected to lead to the full search.
            Assert.Equal("SearchFullPrinterViewModel", new WirelessNicEnableRouteNavigator().GetNextViewModelName());
        }

        [Theory]
        [InlineData(false, "UniqueProductsDLViewModel")]
        [InlineData(true, "UluruPESPDLViewModel")]
        public void ConnectionSuccessGoesToThePESPDownloadOnlyWhenTheLaunchAllowsIt(bool isUluruPESPDownload, string expected)
        {
            var connection = Connection();
            // This single flag decides between the model download and the PESP download.
            connection.SetupGet(c => c.IsUluruPESPDownload).Returns(isUluruPESPDownload);
            // The initial-setup mock has no setups, so every call on it returns its default value.
            var screen = new ConnectionCheckForNWPrinterSuccessViewModel(new object[] { connection.Object, new Mock<IESetupInitialSetupUseCase>().Object });

            screen.AutoNavigateCommand.Execute();

            Assert.Equal(expected, new ConnectionSuccessRouteNavigator().GetNextViewModelName());
        }

        [Theory]
        [InlineData(ViewProcessResult.Success, "UniqueProductsDLViewModel")]
        [InlineData(ViewProcessResult.Cancel, "UniqueProductsDLCancelingViewModel")]
        public async Task PESPDownloadLeadsToTheModelDownloadUnlessCancelled(ViewProcessResult downloadResult, string expected)
        {
            var online = new Mock<IESetupOnlineProcessUseCase>();
            // The download answers with the row's result, so only Cancel leads to the canceling
            // screen.
            online.Setup(o => o.ExecuteCommonLatestDLProcess()).Returns(downloadResult);
            var screen = new UluruPESPDLViewModel(new object[] { online.Object, new Mock<IESetupMyPreparationUseCase>().Object });

            // The download runs on navigation, so the test awaits it before asking the navigator.
            await screen.OnNavigatedAsync();

            Assert.Equal(expected, new UluruPESPDLRouteNavigator().GetNextViewModelName());
        }
    }
}
