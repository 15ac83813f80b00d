/*
 * Runs the finish screen for a network setup that needs a reboot. Both buttons create the desktop
 * and remote-UI shortcuts first. Restart Now then closes the window and reboots. Later opens the
 * remote UI and closes the window without a reboot.
 */
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using System;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
  public class FinishRebootPCForNWViewModel : FinishViewModelBase
  {
    public FinishRebootPCForNWViewModel(object[] objectArgs)
        : base(objectArgs, ViewModelLogInfo.GetSrcFilePathFromThisMethodInSrcPath(ViewModelLogInfo.GetThisMethod()))
    {
      // Register Commands

      this.RestartNowCommand = base.RegisterCommand(new Action(
        () =>
        {
          this.CreateDesktopShortcut();
          this.CreateRUIShortcut();
          // The shortcuts are created before this call, so they exist before the machine restarts.
          this.CloseWindowAndReboot();

        }
      ),
      nameof(RestartNowCommand), ViewCommandType.Reboot);

      // In NWSetup, it does not need to set Printer Driver indentity because it is not executed USB detection.
      this.LaterCommand = base.RegisterCommand(new Action(
      () =>
      {
        this.CreateDesktopShortcut();
        this.CreateRUIShortcut();
        // The remote UI opens only on the Later path, since Restart Now ends the session.
        this.OpenRemoteUI();
        this.CloseWindow();
      }
    ),
     nameof(LaterCommand), ViewCommandType.Finish);
    }
    public CommandExecutor RestartNowCommand { get; set; }
    public CommandExecutor LaterCommand { get; set; }
  }
}
