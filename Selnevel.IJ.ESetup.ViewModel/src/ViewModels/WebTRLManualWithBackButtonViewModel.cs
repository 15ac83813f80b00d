/*
 * Runs a manual screen that opens its web page on startup, lets the user reopen it, and before
 * moving on reports whether a target printer has been chosen. The class name is the page key for
 * both browser calls.
 */
using System;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
  public class WebTRLManualWithBackButtonViewModel : ESetupViewModelBase
  {

    private readonly IESetupConnectionUseCase esUseCase;

    public WebTRLManualWithBackButtonViewModel(object[] objectArgs)
      : base(objectArgs, ExitButtonState.EnabledInvokeConfirmExit, ViewModelLogInfo.GetSrcFilePathFromThisMethodInSrcPath(ViewModelLogInfo.GetThisMethod()))
    {
      this.esUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();
      this.StartupProcess = new Func<object>(() =>
      {
        esUseCase.OpenWebViaBrowser(nameof(WebTRLManualWithBackButtonViewModel));
        // The startup step always succeeds, and it does not depend on the browser call's outcome.
        return true;
      });

      this.OpenWebManualCommand = base.RegisterCommand(new Action(() =>
      {
        esUseCase.OpenWebViaBrowser(nameof(WebTRLManualWithBackButtonViewModel));
      }),
      nameof(OpenWebManualCommand), ViewCommandType.OpenWeb);

      this.PreNextProcess = new Func<object>(() =>
      {
        // The pre-next result is true only when the connection use case has a target printer.
        return esUseCase.TargetPrinter != null;
      });
    }

    public CommandExecutor OpenWebManualCommand { get; set; }
  }
}
