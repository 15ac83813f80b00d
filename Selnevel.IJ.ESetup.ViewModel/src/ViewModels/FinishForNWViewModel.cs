/*
 * Runs the finish screen for a network setup without a reboot. Finish creates the desktop and
 * remote-UI shortcuts, opens the remote UI, then closes the window.
 */
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using System;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public class FinishForNWViewModel : FinishViewModelBase
  {
    public FinishForNWViewModel(object[] objectArgs)
        : base(objectArgs, ViewModelLogInfo.GetSrcFilePathFromThisMethodInSrcPath(ViewModelLogInfo.GetThisMethod()))
    {
      // Register Commands

      //In NWSetup, it does not need to set Printer Driver indentity because it is not executed USB detection.
      this.FinishCommand = base.RegisterCommand(new Action(
      () =>
      {
        this.CreateDesktopShortcut();
        this.CreateRUIShortcut();
        // Both shortcuts are created before the remote UI opens and before the window closes.
        this.OpenRemoteUI();
        this.CloseWindow();
      }
    ),
     nameof(FinishCommand), ViewCommandType.Finish);
    }
    public CommandExecutor FinishCommand { get; set; }
  }
}
