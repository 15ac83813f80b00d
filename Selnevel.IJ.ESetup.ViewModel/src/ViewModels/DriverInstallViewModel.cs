/*
 * Runs the driver installation screen. The startup process runs a fixed order of steps: an
 * optional software install that can fail on a certificate error, install preparation, a
 * certificate check, then the driver install on a worker task while the progress bar counts up for
 * an OS-dependent time. Two flags record whether an error popup is needed and whether it is the
 * certificate one. OnNavigatedAsync reads them to show the matching popup or to auto-navigate.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using System;
using System.Threading.Tasks;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
  public sealed class DriverInstallViewModel : DriverInstallViewModelBase
  {
    /// <summary>
    /// These are written by the startup process and read only after navigation, so their values
    /// depend on the startup step having finished.
    /// </summary>
    private bool isPopupNeeded = false;
    private bool isCertError = false;

    public PrinterCategory IsPrinterCategory
    {
      get { return this.isPrinterCategory; }
      set { base.SetViewStateProperty(ref this.isPrinterCategory, value, this.GetPropertyName()); }
    }

    private PrinterCategory isPrinterCategory;

    public DriverInstallViewModel(object[] objectArgs)
        : base(objectArgs, ViewModelLogInfo.GetSrcFilePathFromThisMethodInSrcPath(ViewModelLogInfo.GetThisMethod()))
    {
      // This is read once at construction, so later changes to the use case's category are not
      // reflected.
      IsPrinterCategory = MsUseCase.PrinterCategory;

      this.StartupProcess = new Func<object>(() =>
      {
        // The software install is attempted only on an Uluru launch. Any result other than
        // CertError continues to the driver steps.
        if (ViewModelSettings.IsUluruLaunch && MsUseCase_MyPreparation.InstallESP() == ESPInstallResult.CertError)
        {
          this.isPopupNeeded = true;
          this.isCertError = true;
          return ViewProcessResult.FAIL;
        }

        var processResult = ViewProcessResult.SUCCESS;

        // Each failing step returns FAIL at once, so the later steps and the install task never
        // start.
        if (!MsUseCase.InstallDriverPrepare())
        {
          this.isPopupNeeded = true;
          processResult = ViewProcessResult.FAIL;
          return processResult;
        }

        // A missing certificate takes the certificate popup path instead of the general confirm
        // popup.
        if (!MsUseCase.IsInstallPackSelnevelCert())
        {
          this.isPopupNeeded = true;
          processResult = ViewProcessResult.FAIL;
          this.isCertError = true;
          return processResult;
        }


        // Run in Installer.
        Task processTask = Task.Run(() =>
        {
          this.IsFinishedInstall = false;
          // processResult is shared with the outer lambda, and the Wait call below makes sure this
          // assignment has happened before it is read.
          processResult = MsUseCase.InstallDriver();
          this.IsFinishedInstall = true;
        });

        // Count on progress bar
        if (this.IsRunningOnWin7())
        {
          // The progress count-up runs on this thread while the install runs on the task. The wait
          // time differs between Windows 7 and later versions.
          this.CountupProgress(ViewModelSettings.WaitTimeForDriverInstallProgressForWin7);
        }
        else
        {
          this.CountupProgress(ViewModelSettings.WaitTimeForDriverInstallProgressForWin8Later);
        }

        // All finished check.
        processTask.Wait();

        // The task has finished here, so processResult holds InstallDriver's result.
        if (processResult == ViewProcessResult.FAIL)
        {
          this.isPopupNeeded = true;
        }

        return processResult;
      });
    }

    public override async Task OnNavigatedAsync()
    {
      await base.OnNavigatedAsync().ConfigureAwait(false);
      // The certificate flag is set only together with isPopupNeeded, so it decides which popup
      // appears.
      if (this.isPopupNeeded)
      {
        // For Cert install error.
        if (isCertError)
        {
          base.ShowCertErrorConfirmPopupCommand.Execute();
        }
        else
        {
          base.ShowConfirmPopupCommand.Execute();
        }
      }
      else
      {
        base.AutoNavigateCommand.Execute();
      }
    }


    /// <summary>
    /// Method for for Windows7 check.
    /// </summary>
    /// <returns>
    /// True: Running on Windows7, Otherwise anything else.  <para /> 
    /// </returns>
    private Boolean IsRunningOnWin7()
    {
      // Version 6.1 is the kernel version reported by Windows 7, and also by Server 2008 R2.
      if ((Environment.OSVersion.Version.Major == 6) && (Environment.OSVersion.Version.Minor == 1))
      {
        return true;
      }

      return false;
    }

  }
}
