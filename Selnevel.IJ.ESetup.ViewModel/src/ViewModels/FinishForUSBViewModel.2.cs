/*
 * Final screen after USB setup. The remote UI shortcut option is hidden, and Finish only creates
 * the desktop shortcut and closes the window.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public class FinishForUSBViewModel : FinishViewModelBase
    {
        #region Constructors
        public FinishForUSBViewModel(object[] objectArgs) : base(objectArgs)
        {
            // Set before the command is registered; this flow offers no remote UI shortcut.
            this.IsShowCreateRUIShortcut = false;
            this.FinishCommand = RegisterCommand(() =>
            {
                CreateDesktopShortcut();
                CloseWindow();
            }, nameof(FinishCommand), ViewCommandType.Finish);
        }
        #endregion

        #region Commands

        public CommandExecutor FinishCommand { get; set; }

        #endregion Commands
    }
}
