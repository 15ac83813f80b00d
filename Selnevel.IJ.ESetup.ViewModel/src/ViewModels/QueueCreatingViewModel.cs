/*
 * Runs the step that finishes driver installation and creates the queue on a background task,
 * while the base class counts up a progress display on the calling thread. After the screen is
 * shown, it either opens a confirmation popup or moves on automatically. StartupProcess passes
 * this choice to OnNavigatedAsync through isPopupNeeded.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using System.Threading.Tasks;
using C = Selnevel.IJ.ESetup.ViewModel.Properties.ViewModelSettings;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// Queue Creating View
    /// </summary>
    public class QueueCreatingViewModel : DriverInstallViewModelBase
    {
        /// <summary>
        /// Set in StartupProcess only when the result equals ErrorResult; read in OnNavigatedAsync.
        /// </summary>
        private bool isPopupNeeded = false;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objectArgs">object args</param>
        public QueueCreatingViewModel(object[] objectArgs) : base(objectArgs)
        {
            StartupProcess = () =>
            {
                // Starts as ErrorResult and is overwritten only if AfterInstallDriver returns.
                ViewProcessResult result = ErrorResult;
                Task processTask = Task.Run(() =>
                            {
                                // IsFinishedInstall stays false while AfterInstallDriver and
                                // TerminateInstaller run, and turns true once both return.
                                IsFinishedInstall = false;
                                result = MsUseCase.AfterInstallDriver();
                                MsUseCase.TerminateInstaller();
                                IsFinishedInstall = true;
                            });

                CountupProgress(C.WaitTimeForQueueCreatingProgress);

                // Waiting here makes result final before it is compared.
                processTask.Wait();
                if (result == ErrorResult)
                {
                    isPopupNeeded = true;
                }
                return result;
            };
        }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            if (isPopupNeeded)
            {
                // The error path asks the user to confirm instead of moving on.
                ShowConfirmPopupCommand.Execute();
            }
            else
            {
                AutoNavigateCommand.Execute();
            }
        }
    }
}
