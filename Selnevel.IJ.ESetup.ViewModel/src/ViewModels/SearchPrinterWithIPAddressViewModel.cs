/*
 * Searches for one printer at the address stored in the use case's IP search info. Once the screen
 * is shown, it either opens one popup or navigates automatically. StartupProcess sets three flags,
 * and OnNavigatedAsync checks them in a fixed order: unsupported device, then blocked product,
 * then success, and otherwise the search-failure popup. For an Uluru launch whose searched IP type
 * is unsupported, the failure popup also runs before the base navigation handling. The popups
 * offer web manual pages, searching again, or exiting the setup.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// Searching By IP Address and Result View
    /// </summary>
    public class SearchPrinterWithIPAddressViewModel : StartByUluruViewModelBase
    {
        private readonly IESetupConnectionUseCase esUseCase;
        /// <summary>
        /// IP search info read from the use case; the input screen stores the address and type
        /// there.
        /// </summary>
        private readonly IESetupIPSearchInfo msIPSearch;
        /// <summary>
        /// True only when the search returns Success.
        /// </summary>
        private bool isSearchSuccess = false;
        /// <summary>
        /// Set whenever any detected printer is unsupported, even when the search succeeded, and
        /// checked before success.
        /// </summary>
        private bool isPopupNeeded_unsupport = false;
        /// <summary>
        /// Checked only after a successful search, because the block check runs only then.
        /// </summary>
        private bool isPopupNeeded_composite = false;

        /// <summary>
        /// Searched Printer list For View
        /// </summary>
        public ObservableCollection<IESetupPrinter> SearchededPrinters { get; internal set; } = new ObservableCollection<IESetupPrinter>();
        /// <summary>
        /// Show Popup
        /// </summary>
        public CommandExecutor ShowPopupCommand { get; set; }
        /// <summary>
        /// Show Popup
        /// </summary>
        public CommandExecutor ShowPopupCommandUnsupported { get; set; }
        /// <summary>
        /// Open WebManual When Search Print With IP fail
        /// </summary>
        public CommandExecutor OpenWebManualSearchWithIPFailCommand { get; set; }
        /// <summary>
        /// Open WebManual When Search Print With IP fail Because UnSupported Device
        /// </summary>
        public CommandExecutor OpenWebManualSearchWithIPFailUnsupportDeviceCommand { get; set; }
        /// <summary>
        /// Search Again
        /// </summary>
        public CommandExecutor SearchAgainCommand { get; set; }
        /// <summary>
        /// Show Popup
        /// </summary>
        public CommandExecutor ShowPopupCommandCompositeExist { get; set; }
        /// <summary>
        /// Exit Setup
        /// </summary>
        public CommandExecutor ExitSetupCommand { get; set; }

        /// <summary>
        /// Is this Launched by Uluru?
        /// </summary>
        public bool IsUluruLaunch => ViewModelSettings.IsUluruLaunch;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objectArgs">object args</param>
        public SearchPrinterWithIPAddressViewModel(object[] objectArgs) : base(objectArgs)
        {
            esUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();
            msIPSearch = esUseCase.IPSearchInfo;

            StartupProcess = () =>
            {
                ViewProcessResult result = esUseCase.SearchTargetPrinterByIpAddress(msIPSearch);
                if (result == ViewProcessResult.Success)
                {
                    isSearchSuccess = true;
                    isPopupNeeded_composite = esUseCase.IsBlockProductExisted();
                }
                // Checked regardless of the search result.
                isPopupNeeded_unsupport = esUseCase.DetectedAllPrinters.ToList().Exists(mp => mp.IsUnsupported);
                return result;
            };

            OpenWebManualSearchWithIPFailCommand = RegisterCommand(() =>
            {
                esUseCase.OpenWebViaBrowser("SearchWithIPFail");
            });

            OpenWebManualSearchWithIPFailUnsupportDeviceCommand = RegisterCommand(() =>
            {
                esUseCase.OpenWebViaBrowser("SearchWithIPFail_UnsupportDevice");
            });


            // Search again moves to the next step and does not search on this screen.
            SearchAgainCommand = RegisterCommand(() =>
            {
                GoToNext();
            });

            ShowPopupCommand = RegisterInnerCommand(() =>
            {
                // Uses the Uluru-launch variant of the failure popup when IsUluruLaunch is true.
                ShowPopupDialog(IsUluruLaunch ? PopupType.UluruSearchWithIPFail : PopupType.SearchWithIPFail);
                return;
            });

            ShowPopupCommandUnsupported = RegisterInnerCommand(() =>
            {
                ShowPopupDialog(PopupType.SearchWithIPFail_UnsupportDevice);
            });

            ShowPopupCommandCompositeExist = RegisterInnerCommand(() =>
            {
                // パターンA
                ShowPopupDialog(IsUluruLaunch ? PopupType.UluruCompositeExistsError : PopupType.IPSearchCompositeExistsError);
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
            // Uluruの場合、SearchIPのタイプが対応していない場合には、ポップアップを表示する
            if (IsUluruLaunch && !esUseCase.IsUluruSearchedIPTypeSupport)
            {
                // Runs before the base navigation handling. If the search also failed with no
                // other flag set, the final else branch runs this command again.
                ShowPopupCommand.Execute();
            }
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // Priority example: if an unsupported printer was detected and the search succeeded
            // with a blocked product, only the unsupported-device popup appears.
            if (isPopupNeeded_unsupport)
            {
                ShowPopupCommandUnsupported.Execute();
            }
            else if (isPopupNeeded_composite)
            {
                // パターンA
                ShowPopupCommandCompositeExist.Execute();
            }
            else if (isSearchSuccess)
            {
                // Find the printer with IP Address
                AutoNavigateCommand.Execute();
            }
            else
            {
                // Show The Popup View
                ShowPopupCommand.Execute();
            }
        }
    }
}
