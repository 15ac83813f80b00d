/*
 * Runs the post-install step behind a progress screen. The startup process runs AfterInstallDriver
 * and then TerminateInstaller on a worker thread, while progress counts up for a fixed wait time.
 * It then waits for the worker. An NG result sets isPopupNeeded, so OnNavigatedAsync shows the
 * confirm popup instead of auto navigating.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public class QueueCreatingViewModel : DriverInstallViewModelBase
    {
        #region Fields
        private bool isPopupNeeded;

        #endregion

        public QueueCreatingViewModel(object[] objectArgs) : base(objectArgs)
        {
            this.StartupProcess = (() =>
            {
                // Starts as NG, so the result stays NG unless AfterInstallDriver returns something
                // else.
                var processResult = ViewProcessResult.NG;

                Task task = Task.Run(() =>
                {
                    IsFinishedInstall = false;

                    processResult = MsUseCase.AfterInstallDriver();
                    // TerminateInstaller runs after AfterInstallDriver whatever that call
                    // returned.
                    MsUseCase.TerminateInstaller();

                    IsFinishedInstall = true;
                });

                CountupProgress(ViewModelSettings.WaitTimeForQueueCreatingProgress);
                
                // Blocks until the worker ends, so processResult is final before the check.
                task.Wait();

                if (processResult == ViewProcessResult.NG)
                {
                    isPopupNeeded = true;
                }
                return processResult;
            });
        }

        #region Override Methods

        /// <summary>
        /// This method shows the pop-up by ShowCofirmPopupCommand.
        /// </summary>
        /// <returns>Navigate task</returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            if (isPopupNeeded)
            {
                ShowCofirmPopupCommand.Execute();
            }
            else
            {
                AutoNavigateCommand.Execute();
            }
        }
        #endregion Override Methods

    }
}
