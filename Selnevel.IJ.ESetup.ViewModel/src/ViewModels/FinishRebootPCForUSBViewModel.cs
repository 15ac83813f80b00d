/*
 * Runs the finish screen for a USB setup that needs a reboot. The remote-UI shortcut option is
 * hidden, and both buttons create only the desktop shortcut. Restart Now then reboots, and Later
 * just closes the window.
 */
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using System;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
  public class FinishRebootPCForUSBViewModel : FinishViewModelBase
  {    
    public FinishRebootPCForUSBViewModel(object[] objectArgs)
        : base(objectArgs,ViewModelLogInfo.GetSrcFilePathFromThisMethodInSrcPath(ViewModelLogInfo.GetThisMethod()))
    {
      // No need to create ShortCut for RUI as no network connection with PC
      this.IsShowCreateRUIShortcut = false;

      // Register Commands

      this.RestartNowCommand = base.RegisterCommand(new Action(
        () =>
        {
          this.CreateDesktopShortcut();
          // The desktop shortcut is created first, so it exists after the restart.
          this.CloseWindowAndReboot();
        }
      ),
      nameof(RestartNowCommand), ViewCommandType.Reboot);

      this.LaterCommand = base.RegisterCommand(new Action(
      () =>
      {
        // Later skips the reboot but still creates the desktop shortcut.
        this.CreateDesktopShortcut();
        this.CloseWindow();
      }
    ),
     nameof(LaterCommand), ViewCommandType.Finish);
    }
    public CommandExecutor RestartNowCommand { get; set; }
    public CommandExecutor LaterCommand { get; set; }
  }
}
