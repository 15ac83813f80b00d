using System.Collections.ObjectModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// SetupCompleteViewModel
    /// </summary>
    public class SetupCompleteViewModel
        : ESetupViewModelBase
    {
        #region variables
        /// <summary>
        /// Selected default prnter check box
        /// </summary>
        private bool isDefaultPrinter;

        /// <summary>
        /// Check whether to show defulat printer choice 
        /// </summary>
        private bool isShowDefaultPrinter;

        /// <summary>
        /// Check whether to show ShowShowTestPrint button
        /// </summary>
        private bool isShowTestPrint;

        /// <summary>
        /// Check printer category 
        /// </summary>
        private PrinterCategory isPrinterCategory;

        /// <summary>
        /// default printer driver name
        /// </summary>
        private string defaultPrinterDriver;
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SetupCompleteViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">array of object information</param>
        public SetupCompleteViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            this.MsUseCase = this.ExtractAppUseCase<IESetupDriverSetupUseCase>();
            this.MsUseCase_addon = this.ExtractAppUseCase<IESetupAddonPreparationUseCase>();

            // get obtain from model
            this.IsPrinterCategory = this.MsUseCase.PrinterCategory;
            // The field is written directly, without the view-state setter, since this is the
            // initial value taken from the use case.
            this.defaultPrinterDriver = this.MsUseCase.DefaultPrinterDriver;

            // obtain driver information of installed
            this.InstalledDrivers = new ObservableCollection<string>();
            var sDrivers = this.MsUseCase.GetInstalledPrinterDrivers();

            // A null or empty driver array leaves InstalledDrivers empty.
            if (sDrivers?.Length > 0)
            {
                // register
                foreach (var sDriver in sDrivers)
                {
                    this.InstalledDrivers.Add(sDriver);
                }
            }

            // TestPrintCommand
            this.TestPrintCommand = this.RegisterCommand(
                () =>
                {
                    this.MsUseCase.SendTestPrint();
                    // A confirmation box is shown after sending, regardless of the send result.
                    this.ShowMessageBoxCommand.Execute();
                },
                nameof(this.TestPrintCommand),
                ViewCommandType.NextStep);

            // PreNextProcess
            this.PreNextProcess = () =>
            {
                // the setting of default printer driver 
                if (this.IsShowDefaultPrinter == true)
                {
                    // SetDefaultPrinterDriver

                    this.MsUseCase.DefaultPrinterDriver = this.defaultPrinterDriver;
                    // The default driver and the icon choice are written back only when the
                    // default-printer option was offered.
                    this.MsUseCase.SetPrinterIconAsDefault(this.IsDefaultPrinter);
                }

                // Check whether to Reboot at the end of the installation
                bool isReboot = this.MsUseCase_addon.IsNeedReboot();

                // Check if you can create an RUI shortcut at the end of installation
                bool isDisplayCreateRUIShortcut =
                    this.MsUseCase_addon.IsAvailableCreateRUIShortcutSetting();

                // The next view receives the reboot flag first and the RUI shortcut flag second;
                // the order must match what it reads.
                return new object[] { isReboot, isDisplayCreateRUIShortcut };
            };

            // ShowMessageBoxCommand
            this.ShowMessageBoxCommand = this.RegisterInnerCommand(
                () =>
                {
                    // SendTestPrintData
                    this.ShowMessageBox(MessageBoxType.SendTestPrintData);
                },
            nameof(this.ShowMessageBoxCommand),
            ViewCommandType.Inner);
        }
        #endregion

        #region properties
        /// <summary>
        /// TestPrint button command 
        /// </summary>
        public CommandExecutor TestPrintCommand { get; set; }

        /// <summary>
        /// Default printer driver name
        /// </summary>
        public string DefaultPrinterDriver
        {
            get
            {
                return this.defaultPrinterDriver;
            }

            set
            {
                this.SetViewStateProperty<string>(ref this.defaultPrinterDriver, value);
            }
        }

        /// <summary>
        /// Selected default prnter check box
        /// </summary>
        public bool IsDefaultPrinter
        {
            get
            {
                // Until the user changes it, the checkbox shows the use case's stored default.
                return this.GetViewStateProperty<bool>(
                    ref this.isDefaultPrinter,
                    this.MsUseCase.IsCheckedDefaultPrinterSetting());
            }

            set
            {
                this.SetViewStateProperty<bool>(ref this.isDefaultPrinter, value);
            }
        }

        /// <summary>
        /// Whether to show default printer choice
        /// </summary>
        public bool IsShowDefaultPrinter
        {
            get
            {
                return this.GetViewStateProperty<bool>(
                    ref this.isShowDefaultPrinter,
                    this.MsUseCase.IsAvailableDefaultPrinterSetting());
            }
        }

        /// <summary>
        /// Check whether to show the TestPrint button
        /// </summary>
        public bool IsShowTestPrint
        {
            get
            {
                return this.GetViewStateProperty<bool>(
                                       ref this.isShowTestPrint,
                                       this.MsUseCase.IsAvailableTestPrint());
            }
        }

        /// <summary>
        /// Printer category
        /// </summary>
        public PrinterCategory IsPrinterCategory
        {
            get
            {
                return this.isPrinterCategory;
            }

            set
            {
                // switch Normal and Unique brand
                this.SetViewStateProperty<PrinterCategory>(ref this.isPrinterCategory, value);
            }
        }

        /// <summary>
        /// Installed driver list
        /// </summary>
        public ObservableCollection<string> InstalledDrivers { get; internal set; }

        /// <summary>
        /// ShowMessageBoxCommand
        /// </summary>
        internal CommandExecutor ShowMessageBoxCommand { get; set; }

        /// <summary>
        /// UseCase
        /// </summary>
        protected IESetupDriverSetupUseCase MsUseCase { get; }

        /// <summary>
        /// addon preparation use case
        /// </summary>
        protected IESetupAddonPreparationUseCase MsUseCase_addon {get;}
        #endregion
    }
}
