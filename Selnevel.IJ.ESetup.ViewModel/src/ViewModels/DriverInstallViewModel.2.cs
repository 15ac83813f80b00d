/*
 * Runs driver installation behind a progress screen. The startup process starts the install on a
 * worker thread and advances the progress display for a wait time chosen by Windows version. It
 * then blocks until the install ends. An NG result sets isPopupNeeded, and OnNavigatedAsync reads
 * that flag to show the confirm popup instead of moving on automatically.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public sealed class DriverInstallViewModel : DriverInstallViewModelBase
    {
        #region Fields
        /// <summary>
        /// Set only by the startup process on an NG result. It is read after navigation to choose
        /// between the confirm popup and auto navigation.
        /// </summary>
        private bool isPopupNeeded;
        private PrinterCategory isPrinterCategory;

        #endregion


        public DriverInstallViewModel(object[] objectArgs) : base(objectArgs)
        {
            IsPrinterCategory = MsUseCase.PrinterCategory;
            this.StartupProcess = (() =>
            {
                var processResult = ViewProcessResult.Undefined;

                // IsFinishedInstall is cleared before the install call and set after it, so it
                // marks the span in which the install is running.
                Task task = Task.Run(() =>
                {
                    IsFinishedInstall = false;

                    processResult = MsUseCase.InstallDriver();

                    IsFinishedInstall = true;
                });

                // Windows 7 has its own progress wait time; every other version uses the Windows
                // 8-and-later setting.
                if (this.IsRunningOnWin7())
                {
                    CountupProgress(ViewModelSettings.WaitTimeForDriverInstallProgressForWin7);
                }
                else
                {
                    CountupProgress(ViewModelSettings.WaitTimeForDriverInstallProgressForWin8Later);
                }

                // Waiting here makes processResult final before it is checked and returned.
                task.Wait();

                if (processResult == ViewProcessResult.NG)
                {
                    isPopupNeeded = true;
                }
                return processResult;
            });
        }

        public PrinterCategory IsPrinterCategory
        {
            get
            {
                return this.isPrinterCategory;
            }

            set
            {
                this.SetViewStateProperty(ref this.isPrinterCategory, value);
            }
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

        private bool IsRunningOnWin7()
        {
            // Windows 7 reports version 6.1, so this returns true for it; versions such as 6.2 or
            // 10.0 return false.
            if ((Environment.OSVersion.Version.Major == 6) && (Environment.OSVersion.Version.Minor == 1))
            {
                return true;
            }
            return false;
        }
    }
}
