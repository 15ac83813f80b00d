/*
 * Final screen after USB setup when a restart is needed. It hides the remote UI shortcut option
 * and offers rebooting now or closing without a reboot.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public class FinishRebootPCForUSBViewModel : FinishViewModelBase
    {
        #region Constructors
        public FinishRebootPCForUSBViewModel(object[] objectArgs) : base(objectArgs)
        {
            this.IsShowCreateRUIShortcut = false;

            // Both commands create only the desktop shortcut; they differ in whether the window
            // closes with a reboot.
            this.RestartNowCommand = RegisterCommand(() =>
            {
                CreateDesktopShortcut();
                CloseWindowAndReboot();
            }, nameof(RestartNowCommand), ViewCommandType.RestartNow);

            this.LaterCommand = RegisterCommand(() =>
            {
                CreateDesktopShortcut();
                CloseWindow();
            }, nameof(LaterCommand), ViewCommandType.Finish);
        }
        #endregion

        #region Commands

        public CommandExecutor RestartNowCommand { get; set; }

        public CommandExecutor LaterCommand { get; set; }

        #endregion Commands
    }
}
