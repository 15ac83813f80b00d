/*
 * Runs the screen that opens the CLS manual page in the browser and, in the same startup step,
 * looks for the specific CLS printer, returning that search result. The manual can be reopened by
 * button, and both calls use the class name as the page key.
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
  public class WebTRLCLSViewModel : SearchCLSBackgroundViewModelBase
  {
    public WebTRLCLSViewModel(object[] objectArgs)
      : base(objectArgs, ViewModelLogInfo.GetSrcFilePathFromThisMethodInSrcPath(ViewModelLogInfo.GetThisMethod()))
    {

      this.StartupProcess = new Func<object>(() =>
      {
        MsUseCase.OpenWebViaBrowser(nameof(WebTRLCLSViewModel));
        // The detection result from the base class becomes the startup result, and the manual is
        // already open while detection runs.
        return DetectSpecificClsPrinter();
      });

      this.OpenWebManualCommand = base.RegisterCommand(new Action(() =>
      {
        MsUseCase.OpenWebViaBrowser(nameof(WebTRLCLSViewModel));
      }),
      nameof(OpenWebManualCommand), ViewCommandType.OpenWeb);


    }

    public CommandExecutor OpenWebManualCommand { get; set; }

  }
}
