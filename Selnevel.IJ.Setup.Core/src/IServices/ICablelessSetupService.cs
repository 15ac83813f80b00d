namespace Selnevel.IJ.Setup.Core.IServices
{
    using System;
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// This class provides the interface of CablelessSetupService.
    /// </summary>
    public interface ICablelessSetupService
    {
        /// <summary>
        /// Gets or sets target cls printer to be used for all processing of cls.
        /// </summary>
        IClsPrinter TargetClsPrinter { get; set; }

        /// <summary>
        /// Gets and Sets a callback during Cable setup Search for Cls-Printers.
        /// </summary>
        Action<IPrinter> SearchClsCallBackAction { get; set; }

        /// <summary>
        /// Gets and Sets a callback during Cable setup Search for NIC-info.
        /// </summary>
        Action<INic> GetNicInfoCallBackAction { get; set; }

        /// <summary>
        /// Gets and Sets a callback during Cable setup Search for Aps.
        /// </summary>
        Action<IAccessPoint> SearchApCallBackAction { get; set; }

        /// <summary>
        /// Gets and Sets a callback during Cable setup Search for Aps by using Printer.
        /// </summary>
        Action<IAccessPoint> SearchApByPrinterCallBackAction { get; set; }

        /// <summary>
        /// Gets the supported frequency of the printer's state displayed on the printer.
        /// </summary>
        SupportFrequencyBand FrequencyOfPrinter { get; }

        /// <summary>
        /// Gets and sets Ap information that was connected before CLS.
        /// </summary>
        IAccessPoint ApConnectedBeforeCls { get; set; }

        /// <summary>
        /// Gets and sets Ap information that user selects to connect before CLS.
        /// </summary>
        IAccessPoint ApSelectedForCls { get; set; }

        /// <summary>
        /// Gets target CLS AP.
        /// </summary>
        IAccessPoint TargetClsAp { get; }

        /// <summary>
        /// This method get the cls-printers.
        /// </summary>
        /// <returns>The search results.</returns>
        bool SearchClsAndAps();

        /// <summary>
        /// Checks if the band of printer is out of PC’s wireless band.
        /// </summary>
        /// <param name="apList">AP information to be evaluated.</param>
        /// <returns>Determination result of mismatch Frequency.</returns>
        bool IsMismatchFrequency(List<IAccessPoint> apList);

        /// <summary>
        /// This method gets all NIC information.
        /// </summary>
        /// <returns>Instance of IEnumerable&lt;INic&gt;.</returns>
        IEnumerable<INic> GetAllNics();

        /// <summary>
        /// This method execute connection processing
        /// with passing cls printer information to NCF as connection destination.
        /// </summary>
        /// <returns>Cls printer connection result.</returns>
        bool ConnectClsPrinter();

        /// <summary>
        /// This method store cls printer's information to use across some processes.
        /// </summary>
        /// <param name="executeClsNic">Nic used for the CLS process.</param>
        /// <param name="apConnectedBeforeCls">Ap information that was connected before CLS.</param>
        /// <param name="clsPrinter">Information of printer CLS process is performed.</param>
        /// <returns>Is success or not.</returns>
        bool InitializeCls(
            INic executeClsNic,
            IAccessPoint apConnectedBeforeCls,
            IClsPrinter clsPrinter);

        /// <summary>
        /// Searches for one specific AP and returns a detailed result rather than a bool.
        /// </summary>
        CLSApSearchResult DesignatedAPSearch(IAccessPoint targetAp);

        /// <summary>
        /// Runs a search over all APs; returns whether it succeeded.
        /// </summary>
        bool FullApSearch();

        /// <summary>
        /// Ends the CLS connection and reconnects the PC to the AP it used before.
        /// </summary>
        CLSDisconnectResult DisconnectClsAndReconnectAp();

        /// <summary>
        /// Sends the infrastructure AP settings to the printer; detectApByPrinter is the AP as the
        /// printer saw it.
        /// </summary>
        CLSProcessResult SendInfraInfoToPrinter(IAccessPoint targetAp, IAccessPoint detectApByPrinter);

        /// <summary>
        /// Switches the PC to the selected SSID for a temporary check, then reports the outcome.
        /// </summary>
        CLSChangePCSsidResult ChangePCSsidToSelectedTemporary();

        /// <summary>
        /// Switches the PC to the selected SSID for the final connection.
        /// </summary>
        CLSReconnectPCSsidResult ChangePCSsidToSelected();

        /// <summary>
        /// Returns the SSID of the NIC connected to CLS to the SSID before change.
        /// </summary>
        /// <returns>Whether a change is successful or not.</returns>
        bool ReturnPCSsidToOriginal();

        /// <summary>
        /// This method assigns the SSID selected by the user to the search target SSID.
        /// </summary>
        /// <param name="accessPoint">SSID information to be assigned.</param>
        /// <returns>Whether allocation processing is successful or not.</returns>
        bool SearchTargetAp(IAccessPoint accessPoint);

        /// <summary>
        /// Checks whether the CLS connection to the printer is still up.
        /// </summary>
        bool ClsConnectionCheck();

        /// <summary>
        /// This method executes the process of passing CLS printer's information to NCF
        /// as connection destination again for SsidChange.
        /// </summary>
        /// <returns>CLS printer search result.</returns>
        bool ClsExistenceCheck();

        /// <summary>
        /// This method executes connect process to selected AP and password check.
        /// </summary>
        /// <param name="accessPoint">connect target AP.</param>
        /// <param name="apPassword">AP password.</param>
        /// <returns>Whether connect to the AP or not.</returns>
        bool ConnectApForPasswordCheck(
            IAccessPoint accessPoint,
            string apPassword);

        /// <summary>
        /// This method executes connect process to selected AP and password check.
        /// </summary>
        /// <param name="accessPoint">connect target AP.</param>
        /// <param name="apPassword">AP password.</param>
        /// <returns>Whether connect to the AP or not.</returns>
        bool ConnectApForAutoPasswordCheck(
            IAccessPoint accessPoint,
            out string apPassword);

        /// <summary>
        /// This method executes connection processing
        /// with passing infra printer information to NCF as connection destination.
        /// </summary>
        /// <returns>Whether the connection is successful.</returns>
        bool ConnectApToCLSPrinter();

        /// <summary>
        /// Checks whether apPassword fits the format required by the given authentication type.
        /// </summary>
        bool CheckPasswordFormat(ApPassAuthentication authentication, string apPassword);

        /// <summary>
        /// Checks whether the infra printer's MAC address matches the one of the printer in CLS
        /// mode.
        /// </summary>
        bool CheckClsModeMacAddressMatch(IInfraPrinter printer);

        /// <summary>
        /// This method checks whether the internet is enabled or not.
        /// </summary>
        /// <returns>Certification result.</returns>
        bool IsInternetEnabled();

        /// <summary>
        /// This method open the location service setting UI to change location server setting.
        /// </summary>
        void OpenLocationService();

        /// <summary>
        /// This method checks whether the location service is denied or not.
        /// </summary>
        /// <returns>Certification result.</returns>
        bool IsDeniedLocationService();

        /// <summary>
        /// This method checks whether the location service is denied or not by HaNetWs.
        /// </summary>
        /// <returns>Certification result.</returns>
        bool IsDeniedLocationServiceForOtherProcess();
    }
}
