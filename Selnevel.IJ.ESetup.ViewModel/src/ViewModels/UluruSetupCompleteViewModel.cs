/*
 * Runs the final setup-complete screen that can offer a default-printer choice and then closes the
 * wizard. The constructor reads the current default driver and the list of installed drivers from
 * the driver-setup use case for the view to bind to. When Next is pressed, the chosen driver and
 * the default-printer flag are written back, but only if the option is shown. Reboot and shortcut
 * flags come from the add-on use case and are recorded through CreateJsonForSuccess before the
 * window closes.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System;
using System.Collections.ObjectModel;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
  public class UluruSetupCompleteViewModel : ESetupViewModelBase
  {
    /// <summary>
    /// These are backing fields for the view-state properties below.
    /// </summary>
    private bool isDefaultPrinter = false;
    private bool isShowDefaultPrinter = false;
    private String defaultPrinterDriver;

    public UluruSetupCompleteViewModel(object[] objectArgs) :
        base(objectArgs, ViewModelLogInfo.GetSrcFilePathFromThisMethodInSrcPath(ViewModelLogInfo.GetThisMethod()))
    {
      this.MsUseCase = this.ExtractAppUseCase<IESetupDriverSetupUseCase>();
      this.MsUseCase_addon = this.ExtractAppUseCase<IESetupAddonPreparationUseCase>();
      // The use case's current default driver is the starting value, so if the user picks nothing,
      // Next writes that same driver back.
      this.defaultPrinterDriver = MsUseCase.DefaultPrinterDriver;
      // Get installed driver name
      InstalledDrivers = new ObservableCollection<String>();
      var tmpDrivers = MsUseCase.GetInstalledPrinterDrivers();
      // A null or empty array leaves the collection empty rather than throwing.
      if ((tmpDrivers != null) && (tmpDrivers.Length > 0))
      {
        foreach (var d in tmpDrivers)
        {
          InstalledDrivers.Add(d);
        }
      }

      this.NextButtonCommand = base.RegisterCommand(new Action(
        () =>
        {
          // The use case is only updated when the default-printer option is visible. Otherwise the
          // user's choices on this screen are not applied.
          if (IsShowDefaultPrinter)
          {
            MsUseCase.DefaultPrinterDriver = defaultPrinterDriver;
            MsUseCase.SetPrinterIconAsDefault(isSetInstalledIconAsDefault: IsDefaultPrinter);
          }

          bool isNeedReboot = this.MsUseCase_addon.IsNeedReboot();
          bool isAvailableCreateShortcut = this.MsUseCase_addon.IsAvailableCreateRUIShortcutSetting();
          // The driver is passed whether or not the option was shown, so the success record always
          // names a driver, which may be the original one.
          MsUseCase.CreateJsonForSuccess(
              isNeedReboot: isNeedReboot,
              isNetWork: isAvailableCreateShortcut,
              defaultPrt: this.defaultPrinterDriver);

          // The window closes only after the success record is written.
          base.CloseWindow();
        }
      ),
      nameof(NextButtonCommand), ViewCommandType.Finish
    );
    }

    public string DefaultPrinterDriver
    {
      get { return this.defaultPrinterDriver; }
      set { base.SetViewStateProperty(ref this.defaultPrinterDriver, value, this.GetPropertyName()); }
    }
    public Boolean IsDefaultPrinter
    {
      // The getter passes the use case's checked-by-default setting to GetViewStateProperty along
      // with the backing field.
      get { return base.GetViewStateProperty(ref this.isDefaultPrinter, MsUseCase.IsCheckedDefaultPrinterSetting(), this.GetPropertyName()); }
      set { base.SetViewStateProperty(ref this.isDefaultPrinter, value, this.GetPropertyName()); }
    }

    public Boolean IsShowDefaultPrinter
    {
      // This is read-only. Its value comes from the use case's availability check through
      // GetViewStateProperty, and it gates the write-back in NextButtonCommand.
      get { return base.GetViewStateProperty(ref this.isShowDefaultPrinter, MsUseCase.IsAvailableDefaultPrinterSetting(), this.GetPropertyName()); }
    }
    public ObservableCollection<String> InstalledDrivers { get; internal set; }

    public CommandExecutor NextButtonCommand { get; set; }
    protected IESetupDriverSetupUseCase MsUseCase { get; }
    protected IESetupAddonPreparationUseCase MsUseCase_addon { get; }

  }
}
