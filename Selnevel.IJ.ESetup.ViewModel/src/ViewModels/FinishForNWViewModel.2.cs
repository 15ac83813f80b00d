/*
 * Final screen after network setup. Finish creates the desktop and remote UI shortcuts, opens the
 * remote UI, then closes the window.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public class FinishForNWViewModel : FinishViewModelBase
    {
        #region Constructors
        public FinishForNWViewModel(object[] objectArgs) : base(objectArgs)
        {
            // The window closes last, so the shortcut and remote UI steps run before it.
            this.FinishCommand = RegisterCommand(() =>
            {
                CreateDesktopShortcut();
                CreateRUIShortcut();
                OpenRemoteUI();
                CloseWindow();
            }, nameof(FinishCommand), ViewCommandType.Finish);
        }
        #endregion

        #region Commands

        public CommandExecutor FinishCommand { get; set; }

        #endregion Commands

    }
}
