/*
 * Runs a manual screen that opens its web page on startup and again on request, using the class
 * name as the page key. Before the move to the next screen, it reports whether a target printer
 * has been selected.
 */
using System;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
  public class WebTRLManualViewModel : ESetupViewModelBase
  { 
    private readonly IESetupConnectionUseCase esUseCase;

    protected bool DefaulBackButtonVisibility { get; set; } = false;

    public WebTRLManualViewModel(object[] objectArgs)
      : base(objectArgs, ExitButtonState.EnabledInvokeConfirmExit, ViewModelLogInfo.GetSrcFilePathFromThisMethodInSrcPath(ViewModelLogInfo.GetThisMethod()))
    {
      this.esUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();
      this.StartupProcess = new Func<object>(() =>
      {
        esUseCase.OpenWebViaBrowser(nameof(WebTRLManualViewModel));
        // The startup result is always true, so the page opening never blocks the screen.
        return true;
      });

      this.OpenWebManualCommand = base.RegisterCommand(new Action(() =>
      {
        esUseCase.OpenWebViaBrowser(nameof(WebTRLManualViewModel));
      }),
      nameof(OpenWebManualCommand), ViewCommandType.OpenWeb);

      this.PreNextProcess = new Func<object>(() =>
      {
        // This is a boxed bool: true when TargetPrinter is set, and false when it is null.
        return esUseCase.TargetPrinter != null;
      });
    }

    public CommandExecutor OpenWebManualCommand { get; set; }
  }
}
