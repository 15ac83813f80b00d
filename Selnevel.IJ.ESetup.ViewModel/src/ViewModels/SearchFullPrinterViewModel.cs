/*
 * Searches the network for all printers and access points within a timeout. After the screen is
 * shown, it picks one outcome in order: a blocked-product error popup; a connection-method popup
 * when exactly one supported CLS printer exists and the use case allows induction; a message box
 * when no supported printer was found but an unsupported CLS printer was; or automatic navigation.
 * StartupProcess sets isPopupNeeded_composite and the use case's detected list, and
 * OnNavigatedAsync reads both. The popup and message-box commands either move to the next step or
 * end the setup.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// Search Printer View
    /// </summary>
    public class SearchFullPrinterViewModel : StartByUluruViewModelBase
    {
        /// <summary>
        /// Connection use case that holds the search results, the target printer and the selected
        /// interface.
        /// </summary>
        private readonly IESetupConnectionUseCase esUseCase;
        /// <summary>
        /// True only when launched via Uluru, at least one supported printer was found, and the use
        /// case reports a blocked product.
        /// </summary>
        private bool isPopupNeeded_composite;

        /// <summary>
        /// Show MessageBox
        /// </summary>
        public CommandExecutor ShowMessageBoxCommand { get; set; }
        /// <summary>
        /// Is Message Box Show
        /// </summary>
        public bool IsMessageboxShow { get; set; }
        /// <summary>
        /// Inner Command For SelectNo
        /// </summary>
        public CommandExecutor InnerCommandForSelectNo { get; set; }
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
        /// Show Popup
        /// </summary>
        public CommandExecutor ShowPopupCommandCompositeExist { get; set; }
        /// <summary>
        /// Exit Setup
        /// </summary>
        public CommandExecutor ExitSetupCommand { get; set; }

        /// <summary>
        /// Open CLS Popup
        /// </summary>
        internal CommandExecutor ShowCofirmPopupCommand { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="objectArgs"></param>
        public SearchFullPrinterViewModel(object[] objectArgs) : base(objectArgs)
        {
            esUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();

            StartupProcess = () =>
            {
                // The token source is disposed once the search call returns.
                using (var cts = new CancellationTokenSource())
                {
                    // Timeout
                    cts?.CancelAfter(ViewModelSettings.TimeoutForSearchAllPrinters);

                    // The search gets the token source, which cancels after
                    // TimeoutForSearchAllPrinters.
                    ViewProcessResult result = esUseCase.SearchAllPrintersAndAps(cts);

                    // TryReチェック
                    bool exist = esUseCase.DetectedAllPrinters.ToList().Exists(mp => !mp.IsUnsupported);
                    // Uluru起動の場合、ブロック製品のチェック
                    if (ViewModelSettings.IsUluruLaunch && exist)
                    {
                        // TargetPrinter becomes the first supported printer in DetectedAllPrinters
                        // order.
                        isPopupNeeded_composite = esUseCase.IsBlockProductExisted();
                        esUseCase.TargetPrinter = esUseCase.DetectedAllPrinters.FirstOrDefault(mp => !mp.IsUnsupported);
                    }

                    // Returns the search result together with the flag saying whether any
                    // supported printer exists.
                    return new object[] { result, exist };
                }
            };

            // Targets the first CLS printer that is supported. OnNavigatedAsync runs this only
            // when exactly one such printer exists, so the choice is unambiguous there.
            ShowCofirmPopupCommand = RegisterCommand(() =>
            {
                var clsPrinter = esUseCase.DetectedAllPrinters.FirstOrDefault(mp => mp.IsDetectedAsClsPrinter && !mp.IsUnsupported);
                TargetClsPrinterName = clsPrinter?.DeviceID;
                TargetClsSerialNum = clsPrinter?.SerialNumberForView;

                esUseCase.TargetPrinter = clsPrinter;

                // The SSID is taken only when exactly one Wi-Fi NIC is connected; otherwise, or
                // with no access point, NoItemString is used.
                if (esUseCase.CountConnectedWifiNic == 1)
                {
                    TargetSsidName = esUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString;
                }
                else
                {
                    TargetSsidName = ViewModelConstants.NoItemString;
                }

                ShowPopupDialog(PopupType.ClSConfirmConnectMethodSetup);
            });

            ConnectCommand = RegisterCommand(() =>
            {
                esUseCase.SelectedIF = ConnectAllIF.WifiInfra;
                GoToNext();
            });

            OtherConnectIFInPopupCommand = RegisterCommand(() =>
            {
                GoToNext();
            });

            // The message box's Cancel path uses this to continue to the next step.
            InnerCommandForSelectNo = RegisterInnerCommand(() =>
            {
                GoToNext();
            });

            OpenWebManualInPopupCommand = RegisterCommand(() =>
            {
                esUseCase.OpenWebViaBrowser("ClSConfirmConnectMethodSetup");
            });

            ShowMessageBoxCommand = RegisterCommand(() =>
            {
                IsMessageboxShow = true;
                // Sorting by the bool in descending order puts CLS printers first, and the sort is
                // stable, so this is the first CLS printer in detection order. The command runs
                // only when an unsupported CLS printer exists, so the list is never empty here.
                var clsPrinter = esUseCase.DetectedAllPrinters.OrderByDescending(mp => mp.IsDetectedAsClsPrinter).First();
                // The chosen printer is passed to SetIgnorePrinters before the message box names
                // it.
                esUseCase.SetIgnorePrinters(clsPrinter);

                var result = ShowMessageBox(MessageBoxType.DetectUnsupportedPrinterCLS, clsPrinter.DeviceID);
                // OK ends the setup and closes the window; Cancel continues to the next step.
                if (result == MessageBoxReturnType.Ok)
                {
                    esUseCase.ErrorExitAction();
                    CloseWindow();
                    IsMessageboxShow = false;
                }
                else if (result == MessageBoxReturnType.Cancel)
                {
                    // Cancel選択時
                    InnerCommandForSelectNo.Execute();
                    IsMessageboxShow = false;
                }
            });

            // Shown when isPopupNeeded_composite is set.
            ShowPopupCommandCompositeExist = RegisterInnerCommand(() =>
            {
                // パターンA
                ShowPopupDialog(PopupType.UluruCompositeExistsError);
                return;
            });

            // Runs the use case's error-exit action, then closes the window.
            ExitSetupCommand = RegisterCommand(() =>
            {
                esUseCase.ErrorExitAction();
                CloseWindow();
            });
        }

        /// <summary>
        /// Automatic transition process when display is completed
        /// </summary>
        /// <returns></returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // The blocked-product popup outranks every CLS and unsupported-device check.
            if (isPopupNeeded_composite)
            {
                // パターンA： [OK]をクリック
                ShowPopupCommandCompositeExist.Execute();
                return;
            }

            // From here, outcomes are chosen in order: a single supported CLS printer with
            // Executable induction opens the connection-method popup; no supported printer plus an
            // unsupported CLS printer opens the message box; anything else navigates
            // automatically.
            var detectedAllPrinters = esUseCase.DetectedAllPrinters.ToList();

            // CLSドライバの未対応機器の場合はCLS誘導を行わない
            if (detectedAllPrinters.FindAll(mp => mp.IsDetectedAsClsPrinter && !mp.IsUnsupported).Count == 1 &&
                esUseCase.IsInductionToCLSBeforeSelectIF() == AppCLSInductionResult.Executable)
            {
                // ユーザ選択ポップアップを表示
                ShowCofirmPopupCommand.Execute();
                return;
            }

            // CLSドライバの未対応機器かつ、NW対応機が０台の場合はポップアップとEsetupのダイアログを表示
            if (!detectedAllPrinters.Exists(mp => !mp.IsUnsupported))
            {
                // Reached only when no supported printer exists. For example, a list holding one
                // unsupported CLS printer opens the message box, while one unsupported non-CLS
                // printer or an empty list falls through to automatic navigation.
                if (detectedAllPrinters.Exists(mp => mp.IsDetectedAsClsPrinter && mp.IsUnsupported))
                {
                    ShowMessageBoxCommand.Execute();
                    return;
                }
            }

            // Cls and Nw printers are detected
            AutoNavigateCommand.Execute();
        }
    }
}
