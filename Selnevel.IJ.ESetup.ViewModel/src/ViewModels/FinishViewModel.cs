/*
 * Backs the setup wizard's finish page: its one registered command creates a desktop shortcut and
 * then closes the window.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public class FinishViewModel : FinishViewModelBase
    {
        public FinishViewModel(object[] objectArgs) : base(objectArgs)
        {
            FinishCommand = RegisterCommand(() =>
            {
                // The shortcut step runs first, so it finishes before the window is asked to
                // close.
                CreateDesktopShortcut();
                CloseWindow();
            }, "FinishCommand", ViewCommandType.Finish);

        }
        public CommandExecutor FinishCommand { get; set; }
    }
}
