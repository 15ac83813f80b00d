/*
 * Searches for all printers and access points, then decides what follows. The startup process runs
 * the search under a timeout and returns the search result plus a flag for any supported printer.
 * After navigation there are three outcomes. Exactly one supported CLS printer with an Executable
 * induction check opens the connect-method popup. Only unsupported printers, including a CLS one,
 * open a message box. Every other case auto navigates.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// The search SearchFullPrinter View Model
    /// </summary>
    public class SearchFullPrinterViewModel : ESetupViewModelBase
    {
        private readonly IESetupConnectionUseCase esUseCase;

        #region Constructor

        public SearchFullPrinterViewModel(object[] objectArgs)
            : base(objectArgs, skipBackState: SkipBackState.Enable)
        {
            this.esUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();

            this.StartupProcess = (() =>
            {
                // The token source cancels itself after TimeoutForSearchAllPrinters and is
                // disposed once the search has returned.
                using (var cancel = new CancellationTokenSource())
                {
                    cancel?.CancelAfter(ViewModelSettings.TimeoutForSearchAllPrinters);
                    var processResult = this.esUseCase.SearchAllPrintersAndAps(cancel);
                    // The flag is true when at least one detected printer is supported. The
                    // returned array holds the search result first and this flag second.
                    var existSearchedPrinter = this.esUseCase.DetectedAllPrinters.ToList().Exists(new Predicate<IESetupPrinter>(mp => { return (mp.IsUnsupported == false); }));
                    var returnResult = new object[] { processResult, existSearchedPrinter };
                    return returnResult;
                }
            });

            this.ShowCofirmPopupCommand = RegisterCommand(() =>
             {
                 // Takes the first supported CLS printer; when opened from OnNavigatedAsync there
                 // is exactly one. With none, the name, the serial and TargetPrinter all become
                 // null.
                 var printer = this.esUseCase.DetectedAllPrinters.FirstOrDefault(mp => { return mp.IsDetectedAsClsPrinter == true && mp.IsUnsupported == false; });
                 this.TargetClsPrinterName = printer?.DeviceID;
                 this.TargetClsSerialNum = printer?.SerialNumberForView;

                 this.esUseCase.TargetPrinter = printer;
                 if (this.esUseCase.CountConnectedWifiNic == 1)
                 {
                     this.TargetSsidName = this.esUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString;
                 }
                 else
                 {
                     this.TargetSsidName = ViewModelConstants.NoItemString;
                 }
                 this.ShowPopupDialog(PopupType.ClSConfirmConnectMethodSetup);
             }, nameof(this.ShowCofirmPopupCommand), ViewCommandType.Cancel);

            this.ConnectCommand = RegisterCommand(() =>
            {
                this.esUseCase.SelectedIF = ConnectAllIF.WifiInfra;
                this.GoToNext();
            }, nameof(this.ConnectCommand), ViewCommandType.Next);

            this.OtherConnectIFCommand = RegisterCommand(() =>
            {
                this.GoToNext();
            }, nameof(this.OtherConnectIFCommand), ViewCommandType.Next);

            this.InnerCommandForSelectNo = RegisterInnerCommand(() =>
            {
                this.GoToNext();
            }, nameof(this.InnerCommandForSelectNo), ViewCommandType.Next);

            this.OpenWebManualInPopupCommand = RegisterCommand(() =>
            {
                this.esUseCase.OpenWebViaBrowser("ClSConfirmConnectMethodSetup");
            }, nameof(this.OpenWebManualInPopupCommand));

            this.ShowMessageBoxCommand = RegisterCommand(() =>
            {
                // IsMessageboxShow stays true while the box is open. It returns to false after Ok
                // or Cancel; any other answer leaves it true.
                this.IsMessageboxShow = true;
                // Sorting by the CLS flag descending puts CLS printers first and keeps search
                // order among equals: for A (non-CLS), B (CLS), C (CLS) this picks B. First throws
                // on an empty list, which OnNavigatedAsync avoids by opening this box only after
                // finding such a printer.
                var unsupportedCLSPrinter = this.esUseCase.DetectedAllPrinters.OrderByDescending(mp => { return mp.IsDetectedAsClsPrinter; }).First();
                // The printer is marked ignored before the box is shown, so it stays ignored
                // whichever button is pressed.
                this.esUseCase.SetIgnorePrinters(unsupportedCLSPrinter);
                var result = ShowMessageBox(MessageBoxType.DetectUnsupportedPrinterCLS, unsupportedCLSPrinter.DeviceID);
                // Ok closes the setup window; Cancel goes to the next screen through
                // InnerCommandForSelectNo.
                if (result == MessageBoxReturnType.Ok)
                {
                    CloseWindow();
                    this.IsMessageboxShow = false;
                }
                else if(result == MessageBoxReturnType.Cancel)
                {
                    this.InnerCommandForSelectNo.Execute();
                    this.IsMessageboxShow = false;
                }
            }, nameof(this.ShowMessageBoxCommand), ViewCommandType.Cancel);
        }

        #endregion Constructor
        #region Commands
        public string TargetClsPrinterName { get; private set; }

        public string TargetClsSerialNum { get; private set; }

        public string TargetSsidName { get; private set; }

        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        public CommandExecutor ShowMessageBoxCommand { get; set; }

	    public bool IsMessageboxShow { get; set; }

        public CommandExecutor InnerCommandForSelectNo { get; set; }

        public CommandExecutor ConnectCommand { get; set; }

        public CommandExecutor OtherConnectIFCommand { get; set; }

        internal CommandExecutor ShowCofirmPopupCommand { get; set; }

        #endregion Commands

        #region Override Methods

        /// <summary>
        /// This method shows the popup by ShowMessageBoxCommand according search result..
        /// </summary>
        /// <returns>Navigate task</returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            var printers = this.esUseCase.DetectedAllPrinters.ToList();

            // The count must be exactly 1. For example, two supported CLS printers give 2 and fall
            // to the else branch, where a supported printer exists and the screen auto navigates.
            // The induction check runs only when the count is 1.
            if ((printers.FindAll(new Predicate<IESetupPrinter>(mp => { return mp.IsDetectedAsClsPrinter == true && mp.IsUnsupported == false; })).Count == 1) &&
                (this.esUseCase.IsInductionToCLSBeforeSelectIF() == AppCLSInductionResult.Executable))
            {
                this.ShowCofirmPopupCommand.Execute();
            }
            else
            {
                // existUnsupported is true when any printer is supported. So the message-box
                // branch is reached only when every detected printer is unsupported, or when none
                // was found.
                var existUnsupported = printers.Exists(new Predicate<IESetupPrinter>(mp => { return mp.IsUnsupported == false; }));
                if (!existUnsupported)
                {
                    // With no printers at all this is false, and the screen auto navigates.
                    var unsupportedCLSItem = printers.Exists(new Predicate<IESetupPrinter>(mp => { return mp.IsDetectedAsClsPrinter == true && mp.IsUnsupported == true; }));
                    if (unsupportedCLSItem)
                    {
                        ShowMessageBoxCommand.Execute();
                    }
                    else
                    {
                        AutoNavigateCommand.Execute();
                    }
                }
                else
                {
                    AutoNavigateCommand.Execute();
                }
            }
        }
        #endregion Override Methods
    }
}
