/*
 * Handles the Next action on the full-search result screen. A blocked product shows a popup and
 * goes no further. Otherwise the selected printer becomes the target. If that printer was detected
 * as a CLS printer and the use case reports the CLS induction as Executable, a popup asks the user
 * how to connect. Every other case goes straight to the next step. In the popup, one button sets
 * SelectedIF to WifiInfra before GoToNext, and the other leaves SelectedIF as it is.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// Receiving Search Full Printer Success View
    /// </summary>
    public class SearchFullPrinterSuccessViewModel : SearchPrinterSuccessViewModelBase
    {
        /// <summary>
        /// Connect
        /// </summary>
        public CommandExecutor ConnectCommand { get; set; }
        /// <summary>
        /// Connect By Other IF
        /// </summary>
        public CommandExecutor OtherConnectIFInPopupCommand { get; set; }
        /// <summary>
        /// Target Cls Printer Device Id
        /// </summary>
        public string TargetClsPrinterName { get; private set; }
        /// <summary>
        /// Target Cls PRinter SerialNumber
        /// </summary>
        public string TargetClsSerialNum { get; private set; }
        /// <summary>
        /// Target Ssid Name
        /// </summary>
        public string TargetSsidName { get; private set; }
        /// <summary>
        /// Open Printer Wifi Help Page For Popup
        /// </summary>
        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        /// <summary>
        /// Open CLS Popup
        /// </summary>
        internal CommandExecutor ShowCofirmPopupCommand { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="objectArgs"></param>
        public SearchFullPrinterSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
            // The block check runs before TargetPrinter is assigned, so a blocked selection leaves
            // the earlier target in place.
            NextButtonCommand = RegisterCommand(() =>   //[次へ]ボタン押下
            {
                if (MsUseCase.IsBlockProductExisted(SelectedPrinter.DeviceID))
                {
                    ShowPopupCommand.Execute();
                    return;
                }

                // TargetPrinter is set before IgnorePrinters runs.
                MsUseCase.TargetPrinter = SelectedPrinter;
                IgnorePrinters(false);

                // CLSプリンタが選択された場合
                if (SelectedPrinter.IsDetectedAsClsPrinter)
                {
                    // スキミングされたCLSプリンタを使用したセットアップの誘導
                    if (MsUseCase.IsInductionToCLSBeforeSelectIF() == AppCLSInductionResult.Executable)
                    {
                        // ユーザ選択ポップアップを表示
                        ShowCofirmPopupCommand.Execute();
                        // Returning here skips InnerGotoNextCommand; the popup's buttons then
                        // decide how navigation continues.
                        return;
                    }
                    else
                    {
                        InnerGotoNextCommand.Execute();
                    }
                }
                else
                {
                    InnerGotoNextCommand.Execute();
                }
            });

            // Fills the printer name, serial number and SSID before the popup opens.
            ShowCofirmPopupCommand = RegisterInnerCommand(() =>
            {
                TargetClsPrinterName = SelectedPrinter?.DeviceID;
                TargetClsSerialNum = SelectedPrinter?.SerialNumberForView;
                // The SSID is taken only when exactly one Wi-Fi NIC is connected. Zero, two or
                // more NICs, or a null access point, all give NoItemString.
                if (MsUseCase.CountConnectedWifiNic == 1)
                {
                    TargetSsidName = MsUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString;
                }
                else
                {
                    TargetSsidName = ViewModelConstants.NoItemString;
                }

                ShowPopupDialog(PopupType.ClSConfirmConnectMethodSetup);
            });

            // Fixes the interface to WifiInfra before moving on.
            ConnectCommand = RegisterCommand(() =>
            {
                MsUseCase.SelectedIF = ConnectAllIF.WifiInfra;
                GoToNext();
            });

            // Moves on without changing SelectedIF.
            OtherConnectIFInPopupCommand = RegisterCommand(() =>
            {
                GoToNext();
            });

            OpenWebManualInPopupCommand = RegisterCommand(() =>
            {
                // Opens the web manual page keyed by the popup name.
                MsUseCase.OpenWebViaBrowser("ClSConfirmConnectMethodSetup");
            });
        }
    }
}
