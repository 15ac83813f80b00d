/*
 * Runs the finish screen for a USB setup without a reboot. The remote-UI shortcut option is
 * hidden, and Finish creates only the desktop shortcut before closing.
 */
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using System;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public class FinishForUSBViewModel : FinishViewModelBase
  {
    public FinishForUSBViewModel(object[] objectArgs)
        : base(objectArgs,ViewModelLogInfo.GetSrcFilePathFromThisMethodInSrcPath(ViewModelLogInfo.GetThisMethod()))
    {
      // Hiding this option keeps a USB-only finish from offering the remote-UI shortcut.
      this.IsShowCreateRUIShortcut = false;

      // Register Commands
      this.FinishCommand = base.RegisterCommand(new Action(
      () =>
      {
        this.CreateDesktopShortcut();
        this.CloseWindow();
      }
    ),
     nameof(FinishCommand), ViewCommandType.Finish);
    }
    public CommandExecutor FinishCommand { get; set; }
  }
}
