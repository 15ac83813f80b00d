/*
 * Backs the completion screen shown after driver installation. The constructor copies the printer
 * category, the default driver name and the installed driver list out of the driver setup use
 * case. The default-printer and test-print options take their fallback values from that use case.
 * A test print sends data and then shows a message box. On moving on, the default-printer choice
 * is written back when that option is offered, and the add-on use case supplies the two values
 * handed onward.
 */
using System.Collections.ObjectModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels {
    /// <summary>
    /// ドライバインストール完了画面ViewModelクラスです。
    /// </summary>
    public class SetupCompleteViewModel : ESetupViewModelBase {
        private bool isDefaultPrinter;
        private bool isShowDefaultPrinter;
        private bool isShowTestPrint;
        private PrinterCategory isPrinterCategory;
        private string defaultPrinterDriver;

#region public property

        public CommandExecutor TestPrintCommand { get; set; }

        public string DefaultPrinterDriver {
            get => defaultPrinterDriver;
            set =>SetViewStateProperty(ref defaultPrinterDriver,value);
        }

        public bool IsDefaultPrinter {
            // The use-case call is an argument to GetViewStateProperty, so it is evaluated on
            // every read. It serves as the fallback for the checkbox state.
            get => GetViewStateProperty(ref this.isDefaultPrinter, this.MsUseCase.IsCheckedDefaultPrinterSetting());
            set => SetViewStateProperty(ref this.isDefaultPrinter, value);
        }

        public bool IsShowDefaultPrinter {
            // These read-only fallbacks from the use case decide whether the default-printer and
            // test-print options are offered. IsShowDefaultPrinter also gates the write-back in
            // PreNextProcess.
            get => GetViewStateProperty(ref this.isShowDefaultPrinter, this.MsUseCase.IsAvailableDefaultPrinterSetting());
        }
        public bool IsShowTestPrint {
            get => GetViewStateProperty(ref this.isShowTestPrint, this.MsUseCase.IsAvailableTestPrint());
        }
        
        public PrinterCategory IsPrinterCategory {
            get => isPrinterCategory;
            set => SetViewStateProperty(ref this.isPrinterCategory, value);
        }

        public ObservableCollection<string> InstalledDrivers { get; internal set; }

        /// <summary>
        /// メッセージボックス表示用
        /// </summary>
        internal CommandExecutor ShowMessageBoxCommand { get; set; }

#endregion

#region protected property

        protected IESetupDriverSetupUseCase MsUseCase { get; }
        protected IESetupAddonPreparationUseCase MsUseCase_addon { get; }

#endregion protected property

        /// <summary>
        /// クラス　初期化
        /// </summary>
        /// <param name="objectArgs">ゼロ配列</param>
        public SetupCompleteViewModel(object[] objectArgs) : base(objectArgs) {
            this.MsUseCase = base.ExtractAppUseCase<IESetupDriverSetupUseCase>();
            this.MsUseCase_addon = base.ExtractAppUseCase<IESetupAddonPreparationUseCase>();
            this.IsPrinterCategory = this.MsUseCase.PrinterCategory;
            // Assigned to the field rather than the property, so no view-state setter runs during
            // construction.
            this.defaultPrinterDriver = this.MsUseCase.DefaultPrinterDriver;
            this.InstalledDrivers = new ObservableCollection<string>();
            var drivers = this.MsUseCase.GetInstalledPrinterDrivers();
            // A null or empty array leaves InstalledDrivers as an empty collection, never null.
            if (drivers != null && drivers.Length > 0) {
                foreach (var driver in drivers) {
                    this.InstalledDrivers.Add(driver);
                }
            }

            // Sends the test print first, then shows the message box. ShowMessageBoxCommand is
            // assigned later in the constructor; this lambda reads it only when a test print is
            // run.
            this.TestPrintCommand = this.RegisterCommand(() => {
                                                             this.MsUseCase.SendTestPrint();
                                                             this.ShowMessageBoxCommand.Execute();
                                                         },
                                                         "TestPrintCommand",
                                                         ViewCommandType.ExternalService);
            this.PreNextProcess = () => {
                                      // 通常プリンタの場合、デフォルトに設定
                                      if (this.IsShowDefaultPrinter) {
                                          this.MsUseCase.DefaultPrinterDriver = this.defaultPrinterDriver;
                                          this.MsUseCase.SetPrinterIconAsDefault(this.IsDefaultPrinter);
                                      }

                                     // The returned array is positional: index 0 says whether a
                                     // reboot is needed, and index 1 says whether the RUI shortcut
                                     // setting is available.
                                     var isRebootRequired = MsUseCase_addon.IsNeedReboot();
                                     var isAvailableCreateRUIShrotcut = MsUseCase_addon.IsAvailableCreateRUIShortcutSetting();
                                     return new object[] { isRebootRequired, isAvailableCreateRUIShrotcut };
                                  };
            this.ShowMessageBoxCommand = this.RegisterInnerCommand(() => {
                                                                       this.ShowMessageBox(MessageBoxType.SendTestPrintData);
                                                                   }, "ShowMessageBoxCommand" , ViewCommandType.PopupOk);
        }
    }
}
