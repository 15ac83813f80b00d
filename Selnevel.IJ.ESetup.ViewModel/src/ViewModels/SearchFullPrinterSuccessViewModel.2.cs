/*
 * Handles the printer picked from the full search results. For a blocked product, Next shows
 * ShowPopupCommand. Otherwise it stores the printer as the target and calls IgnorePrinters(false).
 * It then shows the confirm popup for a CLS-detected printer when the induction check returns
 * Executable, or moves on through InnerGotoNextCommand. The popup fills in the printer name,
 * serial number and SSID. Its buttons either choose Wi-Fi infrastructure or keep the interface
 * unchanged before going to the next screen.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public class SearchFullPrinterSuccessViewModel : SearchPrinterSuccessViewModelBase
    {
        #region Constructors
        public SearchFullPrinterSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
            this.NextButtonCommand = RegisterCommand(() =>
               {
                   // The blocked-product check uses the selected printer's DeviceID and runs
                   // before any state is changed.
                   if (this.MsUseCase.IsBlockProductExisted(this.SelectedPrinter.DeviceID))
                   {
                       this.ShowPopupCommand.Execute();
                   }
                   else
                   {
                       MsUseCase.TargetPrinter = SelectedPrinter;
                       IgnorePrinters(false);
                       // The CLS flag is checked first, so IsInductionToCLSBeforeSelectIF is only
                       // called for printers detected as CLS.
                       if (SelectedPrinter.IsDetectedAsClsPrinter && MsUseCase.IsInductionToCLSBeforeSelectIF() == AppCLSInductionResult.Executable)
                       {
                           ShowCofirmPopupCommand.Execute();
                       }
                       else
                       {
                           this.InnerGotoNextCommand.Execute();
                       }
                   }
               }, nameof(this.NextButtonCommand), ViewCommandType.Confirm);


            // Registered after NextButtonCommand, which is fine because NextButtonCommand reads
            // this property only when it runs.
            this.ShowCofirmPopupCommand = RegisterInnerCommand(() =>
             {
                 this.TargetClsPrinterName = this.SelectedPrinter?.DeviceID;
                 this.TargetClsSerialNum = this.SelectedPrinter?.SerialNumberForView;
                 // The SSID of the access point connected before CLS is shown only when exactly
                 // one Wi-Fi adapter is connected. Zero or two adapters, or no stored access
                 // point, show NoItemString.
                 if (this.MsUseCase.CountConnectedWifiNic == 1)
                 {
                     this.TargetSsidName = this.MsUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString;
                 }
                 else
                 {
                     this.TargetSsidName = ViewModelConstants.NoItemString;
                 }
                 this.ShowPopupDialog(PopupType.ClSConfirmConnectMethodSetup);
             }, nameof(this.ShowCofirmPopupCommand), ViewCommandType.Cancel);

            // Connect sets the interface to WifiInfra; OtherConnectIFCommand goes to the next
            // screen without setting SelectedIF.
            this.ConnectCommand = RegisterCommand(() =>
            {
                MsUseCase.SelectedIF = ConnectAllIF.WifiInfra;
                this.GoToNext();
            }, nameof(this.ConnectCommand), ViewCommandType.Next);

            this.OtherConnectIFCommand = RegisterCommand(() =>
            {
                this.GoToNext();
            }, nameof(this.OtherConnectIFCommand), ViewCommandType.Next);

            this.OpenWebManualInPopupCommand = RegisterCommand(() =>
            {
                this.MsUseCase.OpenWebViaBrowser("ClSConfirmConnectMethodSetup");
            }, nameof(this.OpenWebManualInPopupCommand));

        }
        #endregion


        #region Commands
        public CommandExecutor ConnectCommand { get; set; }

        public CommandExecutor OtherConnectIFCommand { get; set; }

        public string TargetClsPrinterName { get; private set; }

        public string TargetClsSerialNum { get; private set; }

        public string TargetSsidName { get; private set; }

        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        internal CommandExecutor ShowCofirmPopupCommand { get; set; }
        #endregion Commands
    }
}
