/*
 * Runs the wizard screen that checks the wireless router connection and decides where Continue and
 * the other buttons lead. Continue normally moves on through GoToNext with a pre-next result. When
 * the printer was found as a CLS printer and the use case says a CLS induction can run, it opens a
 * confirmation popup instead. That popup fills the printer name, serial number and SSID properties
 * from the shared IESetupConnectionUseCase before it is shown. The popup's own buttons then
 * navigate or open the web manual.
 */
using System;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
  public class WirelessRouterCheckViewModel : ESetupViewModelBase
  {
    /// <summary>
    /// The Modlel class for this view.
    /// </summary>
    protected IESetupConnectionUseCase MsUseCase { get; }
    /// <summary>
    /// Selected Printer Name
    /// </summary>
    public String TargetClsPrinterName { get; private set; }
    /// <summary>
    /// Selected Printer Serial Number
    /// </summary>
    public String TargetClsSerialNum { get; private set; }
    /// <summary>
    /// Selected SSID's name
    /// </summary>
    public String TargetSsidName { get; private set; }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="objectArgs">xaml's parameter</param>
    public WirelessRouterCheckViewModel(object[] objectArgs) :
        base(objectArgs, ExitButtonState.EnabledInvokeConfirmExit, ViewModelLogInfo.GetSrcFilePathFromThisMethodInSrcPath(ViewModelLogInfo.GetThisMethod()))
    {
      // Every command below reads its state through this use case, so it must be extracted before
      // any command is registered.
      MsUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

      // Register Commands
      this.ContinueCommand = base.RegisterCommand(new Action(
     () =>
     {
       // A null TargetPrinter counts as not a CLS printer, so the screen falls through to normal
       // navigation.
       if (MsUseCase.TargetPrinter?.IsDetectedAsClsPrinter ?? false)
       {
         // This passes unless IsClsSuccess is exactly false, and only while the induction check
         // reports Executable.
         if (MsUseCase.TargetPrinter.IsClsSuccess != false &&
         MsUseCase.IsInductionToCLSAfterSelectIF() == AppCLSInductionResult.Executable)
         {
           // The lambda reads ShowPopupCommand when it runs, not when it is built, so registering
           // that command further down is enough. Returning here keeps the wizard on this screen
           // while the popup is open.
           this.ShowPopupCommand.Execute();
           return;
         }
       }
       // PreNextProcessForContinue runs before the move, and its array result is handed to the
       // navigation logic.
       base.GoToNext(this.PreNextProcessForContinue, null, base.OnPreNextCancelToken);
     }
     ),
      nameof(ContinueCommand), ViewCommandType.Navigate);

      this.OtherConnectIFCommand = base.RegisterCommand(new Action(
        () =>
        {
          // The pre-next result is a boxed bool that says whether a target printer exists.
          base.GoToNext(this.PreNextProcessForOtherConnectIF, null, base.OnPreNextCancelToken);
        }
      ),
      nameof(OtherConnectIFCommand), ViewCommandType.Navigate
    );

      // Registered as an inner command, so only ContinueCommand invokes it, and never directly
      // from a view button.
      this.ShowPopupCommand = base.RegisterInnerCommand(new Action(() =>
      {
        // Expend Wi-Fi Printer Name and SSID name
        var printerTemp = MsUseCase.TargetPrinter;
        // These are captured at the moment the popup opens, so the popup shows the printer as it
        // is now. A null printer leaves both values null.
        TargetClsPrinterName = printerTemp?.DeviceID;
        TargetClsSerialNum = printerTemp?.SerialNumberForView;
        // A real SSID is shown only with exactly one connected Wi-Fi adapter. For example, with 2
        // adapters, or with 1 adapter but no recorded access point, NoItemString is shown.
        if (MsUseCase.CountConnectedWifiNic == 1)
        {
          TargetSsidName = MsUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString;
        }
        else
        {
          TargetSsidName = ViewModelConstants.NoItemString;
        }

        // The three Target properties are all set before this call, so the popup can read them.
        this.ShowPopupDialog(PopupType.ClSConfirmConnectContinueSetup);
      }),
      nameof(ShowPopupCommand), ViewCommandType.Popup);

      this.OpenWebManualInPopupCommand = base.RegisterCommand(new Action(() =>
      {
        // The page key matches the popup type name, so the popup opens its own manual page.
        MsUseCase.OpenWebViaBrowser("ClSConfirmConnectContinueSetup");
      }),
      nameof(OpenWebManualInPopupCommand), ViewCommandType.OpenWeb);

      this.ConnectCommand = base.RegisterCommand(new Action(() =>
      {
        // This is a plain GoToNext with no pre-next step, unlike the screen-level buttons.
        base.GoToNext();
      }),
      nameof(ConnectCommand), ViewCommandType.Navigate);

      this.OtherConnectIFInPopupCommand = base.RegisterCommand(new Action(() =>
      {
        // The body is the same as ConnectCommand's: a plain GoToNext with no pre-next result.
        base.GoToNext();
      }),
      nameof(OtherConnectIFInPopupCommand), ViewCommandType.Navigate);
    }

    /// <summary>
    /// Properties of Buttons.
    /// </summary>
    public CommandExecutor ContinueCommand { get; set; }
    public CommandExecutor OtherConnectIFCommand { get; set; }
    public CommandExecutor ShowPopupCommand { get; set; }
    public CommandExecutor OpenWebManualInPopupCommand { get; set; }
    public CommandExecutor ConnectCommand { get; set; }
    public CommandExecutor OtherConnectIFInPopupCommand { get; set; }

    /// <summary>
    /// In WirelessRouterCheck, check if it need to move to other CLS Introduction.
    /// </summary>
    /// <returns></returns>
    public object PreNextProcessForContinue()
    {
      // result[0] : AppCLSInductionResult, result[1]:IsDeniedLocationService, result[2]:IsAdminAccount
      return new object[] { this.MsUseCase.IsInductionToCLSAfterSelectIF(), this.MsUseCase.IsDeniedLocationService(), this.MsUseCase.IsAdminAccount() };
    }

    /// <summary>
    ///  In WirelessRouterCheck, check if printer is selected or not
    /// </summary>
    /// <returns></returns>
    public object PreNextProcessForOtherConnectIF()
    {
      // The result is true exactly when the use case holds a target printer, and false when
      // TargetPrinter is null.
      bool isPrinterDetected = false;
      if (this.MsUseCase.TargetPrinter != null) isPrinterDetected = true;           
      return isPrinterDetected;
    }


  }
}
