/*
 * Runs the wired-connection manual screen. It opens its browser page on startup and on request,
 * keyed by the class name. Before the move to the next screen, it returns whether the connection
 * use case already holds a target printer.
 */
using System;
using System.Windows;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Path = System.IO.Path;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
  public class WebTRLWiredViewModel : ESetupViewModelBase
  {
    private readonly IESetupConnectionUseCase esUseCase;

    public WebTRLWiredViewModel(object[] objectArgs)
      : base(objectArgs, ExitButtonState.EnabledInvokeConfirmExit, ViewModelLogInfo.GetSrcFilePathFromThisMethodInSrcPath(ViewModelLogInfo.GetThisMethod()))
    {
      this.esUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();
      this.StartupProcess = new Func<object>(() =>
      {
        esUseCase.OpenWebViaBrowser(nameof(WebTRLWiredViewModel));
        // The startup step reports success regardless of what the browser call does.
        return true;
      });

      this.OpenWebManualCommand = base.RegisterCommand(new Action(() =>
      {
        esUseCase.OpenWebViaBrowser(nameof(WebTRLWiredViewModel));
      }),
      nameof(OpenWebManualCommand), ViewCommandType.OpenWeb);

      this.PreNextProcess = new Func<object>(() =>
      {
        // Later navigation can use this bool to tell a chosen printer from none.
        return esUseCase.TargetPrinter != null;
      });
    }

    public CommandExecutor OpenWebManualCommand { get; set; }
  }
}
