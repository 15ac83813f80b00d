namespace Selnevel.IJ.Setup.Core.IUseCases
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// Use case for finding printers and APs and for running cableless setup.
    /// </summary>
    public interface IConnectionUseCase
    {
        /// <summary>
        /// All printers found so far, for the UI to observe.
        /// </summary>
        ObservableCollection<IPrinter> DetectedAllPrinters { get; }

        /// <summary>
        /// All APs found by the PC.
        /// </summary>
        List<IAccessPoint> DetectedAllAps { get; }

        /// <summary>
        /// APs reported by the printer during CLS.
        /// </summary>
        List<IAccessPoint> ApsDetectedByPrinter { get; }

        /// <summary>
        /// Network interfaces found on the PC.
        /// </summary>
        List<INic> AllNics { get; }

        /// <summary>
        /// True when the printer's band is outside the PC's wireless band.
        /// </summary>
        bool IsMismatchFrequency { get; }

        /// <summary>
        /// Whether the printer saw the target AP.
        /// </summary>
        bool HasDetectedTargetApByPrinter { get; }

        /// <summary>
        /// Name of the search process that did not finish.
        /// </summary>
        string InCompleteSearchProcessName { get; }

        /// <summary>
        /// Checks the state of the network interfaces.
        /// </summary>
        void CheckNicState();

        /// <summary>
        /// This method gets all the printers.
        /// </summary>
        /// <param name="cancelToken">Cancellation token.</param>
        /// <returns>Search result.</returns>
        SearchResult SearchAllPrintersAndAps(CancellationTokenSource cancelToken);

        /// <summary>
        /// This method gets printers by Usb connection.
        /// </summary>
        /// <returns>Search result.</returns>
        SearchResult SearchUsbPrinters();

        /// <summary>
        /// This method gets printers by WiFi-LAN connection.
        /// </summary>
        /// <param name="cancelToken">CancellationTokenSource.</param>
        /// <returns>Search result.</returns>
        SearchResult SearchWifiLanPrinters(CancellationTokenSource cancelToken);

        /// <summary>
        /// This method gets printers by LAN connection.
        /// </summary>
        /// <param name="cancelToken">CancellationTokenSource.</param>
        /// <returns>Search result.</returns>
        SearchResult SearchWiredLanPrinters(CancellationTokenSource cancelToken);

        /// <summary>
        /// This method gets printers by CLS connection.
        /// </summary>
        /// <param name="cancelToken">CancellationTokenSource.</param>
        /// <returns>Search result.</returns>
        SearchResult SearchClsPrintersAndAps(CancellationTokenSource cancelToken);

        /// <summary>
        /// Wi-Fi LAN lookup for the given printer; printer may be replaced, and filter narrows the
        /// match.
        /// </summary>
        bool SearchTargetWifiLanPrinter(ref IPrinter printer, System.Predicate<IInfraPrinter> filter = null);

        /// <summary>
        /// Same as SearchTargetWifiLanPrinter, over wired LAN.
        /// </summary>
        bool SearchTargetWiredLanPrinter(ref IPrinter printer, System.Predicate<IInfraPrinter> filter = null);

        /// <summary>
        /// Wi-Fi lookup used once CLS has finished.
        /// </summary>
        bool SearchTargetWifiLanPrinterAfterCLS(ref IPrinter printer);

        /// <summary>
        /// Checks the printer connection and internet access after the PC SSID change.
        /// </summary>
        CLSAfterChangePCSsidResult CheckConnectCLSPrinterAndInternetEnable(ref IPrinter printer);

        /// <summary>
        /// USB lookup; printer may be replaced.
        /// </summary>
        bool SearchTargetUsbPrinter(ref IPrinter printer);

        /// <summary>
        /// printer is only meaningful when the method returns true.
        /// </summary>
        bool SearchPrinterByIpAddress(System.Net.IPAddress ipAddress, out IPrinter printer);

        /// <summary>
        /// printer is only meaningful when the method returns true.
        /// </summary>
        bool SearchPrinterByHostName(string hostName, out IPrinter printer);

        /// <summary>
        /// Connects through CLS and asks the printer to search for APs.
        /// </summary>
        CLSProcessResult ConnectAndApSearchByPrinter
            (INic executeClsNic, IAccessPoint apConnectedBeforeCls, IClsPrinter clsPrinter);

        /// <summary>
        /// Ends CLS and reconnects the PC to its previous AP.
        /// </summary>
        CLSDisconnectResult DisconnectClsAndReconnectAp();

        /// <summary>
        /// Sends the selected AP settings to the printer.
        /// </summary>
        CLSProcessResult SendApInfoToPrinter(IAccessPoint selectedAp);

        /// <summary>
        /// Switches the PC to the selected SSID for a temporary check.
        /// </summary>
        CLSChangePCSsidResult ChangePCSsidToSelectedTemporaryInCls();

        /// <summary>
        /// Switches the PC to the selected SSID for the final connection.
        /// </summary>
        CLSReconnectPCSsidResult ChangePCSsidToSelectedInCls();

        /// <summary>
        /// Returns the PC to its original SSID.
        /// </summary>
        bool ReturnPCSsidToOriginalInCls();

        /// <summary>
        /// Searches for the SSID the user selected.
        /// </summary>
        bool SearchSelectedSsid(IAccessPoint accessPoint);

        /// <summary>
        /// Connects to the AP with the given password to check it.
        /// </summary>
        bool ConnectApForPasswordCheck(IAccessPoint accessPoint, string apPassword);

        /// <summary>
        /// This method Executes connect process to selected AP and password check.
        /// </summary>
        /// <param name="accessPoint">connect target AP.</param>
        /// <param name="apPassword">AP password.</param>
        /// <returns>Whether connect to the AP or not.</returns>
        bool ConnectApForAutoPasswordCheck(IAccessPoint accessPoint, out string apPassword);

        /// <summary>
        /// Connects the CLS printer to the AP.
        /// </summary>
        bool ConnectApToCLSPrinter();

        /// <summary>
        /// Checks whether the password fits the format required by the authentication type.
        /// </summary>
        bool CheckPasswordFormat(ApPassAuthentication authentication, string apPassword);

        /// <summary>
        /// Checks that the CLS connection is still up.
        /// </summary>
        bool ClsConnectionCheck();

        /// <summary>
        /// Opens the web manual at url.
        /// </summary>
        void OpenWebManual(string url);

        /// <summary>
        /// Checks whether automatic CLS can run and returns the NIC to use and the AP currently
        /// connected.
        /// </summary>
        CLSInductionResult CheckExecutableAutoCLS(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls);
        
        /// <summary>
        /// Manual version of CheckExecutableAutoCLS.
        /// </summary>
        CLSInductionResult CheckExecutableManualCLS(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls);
        
        /// <summary>
        /// Same as CheckExecutableAutoCLS, with an added DHCP check.
        /// </summary>
        CLSInductionResult CheckExecutableAutoCLSWithDhcpCheck(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls);
        
        /// <summary>
        /// Same as CheckExecutableManualCLS, with an added DHCP check.
        /// </summary>
        CLSInductionResult CheckExecutableManualCLSWithDhcpCheck(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls);

        /// <summary>
        /// Opens the location service settings.
        /// </summary>
        void OpenLocationService();
        
        /// <summary>
        /// Reports whether the location service is denied.
        /// </summary>
        bool IsDeniedLocationService();
    }
}
