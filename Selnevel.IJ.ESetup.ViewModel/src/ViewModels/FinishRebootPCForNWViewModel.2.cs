/*
 * Final screen after network setup when a restart is needed. Restart Now creates both shortcuts
 * and closes the window with a reboot. Later creates them, opens the remote UI and just closes.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public class FinishRebootPCForNWViewModel : FinishViewModelBase
    {
        #region Constructors
        public FinishRebootPCForNWViewModel(object[] objectArgs) : base(objectArgs)
        {
            this.RestartNowCommand = RegisterCommand(() =>
            {
                CreateDesktopShortcut();
                CreateRUIShortcut();
                CloseWindowAndReboot();
            }, nameof(RestartNowCommand), ViewCommandType.RestartNow);

            // Unlike Restart Now, Later also opens the remote UI, and it is registered as a Finish
            // command.
            this.LaterCommand = RegisterCommand(() =>
            {
                CreateDesktopShortcut();
                CreateRUIShortcut();
                OpenRemoteUI();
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
