using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// SelectPdlViewModel
    /// </summary>
    public class SelectPdlViewModel
        : ESetupViewModelBase
    {
        #region private variables
        /// <summary>
        /// Whether NextButton is enable
        /// </summary>
        private bool isNextButtonEnabled;

        /// <summary>
        /// Whether ErrorMessage is displayed
        /// </summary>
        private bool isShowErrorMessage;
        #endregion

        #region properties
        /// <summary>
        /// BackToTopCommand
        /// </summary>
        public CommandExecutor BackToTopCommand { get; set; }

        /// <summary>
        /// CloseWindowCommand
        /// </summary>
        public CommandExecutor CloseWindowCommand { get; set; }

        /// <summary>
        /// NextButtonCommand
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary>
        /// ShowErrorPopupCommand
        /// show InstallError dialog
        /// </summary>
        internal CommandExecutor ShowErrorPopupCommand { get; set; }

        /// <summary>
        /// Whether NextButton is enable
        /// </summary>
        public bool NextButtonEnabled
        {
            get
            {
                return this.isNextButtonEnabled;
            }

            set
            {
                this.SetViewStateProperty<bool>(ref this.isNextButtonEnabled, value);
            }
        }

        /// <summary>
        /// Next model display data
        /// </summary>
        public ObservableCollection<DriverInfo> Drivers { get; internal set; }
            = new ObservableCollection<DriverInfo>();

        /// <summary>
        /// UseCase
        /// </summary>
        protected IESetupDriverSetupUseCase MsUseCase { get; }
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectPdlViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">The commone initial data</param>
        public SelectPdlViewModel(object[] objectArgs)
            : base(objectArgs, ExitButtonState.WebManual)
        {
            // Substance
            this.MsUseCase = this.ExtractAppUseCase<IESetupDriverSetupUseCase>();

            // ShowErrorPopupCommand
            this.ShowErrorPopupCommand = this.RegisterCommand(
                () =>
                {
                    this.ShowPopupDialog(PopupType.InstallError);
                },
                nameof(this.ShowErrorPopupCommand),
                ViewCommandType.Inner);

            // NextButtonCommand
            this.NextButtonCommand = this.RegisterCommand(
                () =>
                {
                    // save user config
                    var lstPdlType =
                         this.Drivers.Where(d => d.Selected == true)
                         .Select(d => d.Pdl)
                         .ToList();

                    // The selected PDL list is copied into an array of the same length; if nothing
                    // is selected the array is empty.
                    PdlType[] temp = new PdlType[lstPdlType.Count];
                    lstPdlType.CopyTo(temp);
                    // Order follows the Drivers list, which keeps the order returned by
                    // GetSupportPdl.
                    this.MsUseCase.SetSelectPdl(temp);

                    // Forward page
                    this.InnerGotoNextCommand.Execute();
                },
                nameof(this.NextButtonCommand),
                ViewCommandType.NextStep);

            // BackToTopCommand
            this.BackToTopCommand = this.RegisterCommand(
                () =>
                {
                    // Cancel task
                    // Global execution
                    this.MsUseCase.TerminateInstaller();

                    // The installer is terminated before leaving so no task keeps running behind
                    // the top page.
                    this.BackToTop();
                },
                "BackToTopCommand",
                ViewCommandType.Finish);

            // CloseWindowCommand
            this.CloseWindowCommand = this.RegisterCommand(
                () =>
                { 
                    // Cancel task
                    // Global execution
                    this.MsUseCase.TerminateInstaller();

                    this.CloseWindow();
                },
                "CloseWindowCommand",
                ViewCommandType.NextStep);

            // StartupProcess
            this.StartupProcess = () =>
            {
                // when result is not OK, show error message
                if (this.isShowErrorMessage)
                {
                    // An error found while the list was being built in the constructor is reported
                    // here, when startup runs, because the popup cannot be shown while the view
                    // model is still being created.
                    this.ShowErrorPopupCommand.Execute();

                    // terminate process flow
                    // ResultError will move to back view
                    return ViewProcessResult.Error;
                }

                // when result is OK, not show error message, do nothing
                return ViewProcessResult.Next;
            };

            #region List creation and data acquisition from Modeles
            try
            {
                // obtaining data from model
                PdlType[] typeObtained;
                PdlType pdlTypeDef;
                // Both out values are used only when the result is Next and at least one type is
                // returned.
                ViewProcessResult result = this.MsUseCase.GetSupportPdl(out typeObtained, out pdlTypeDef);

                // Validate the received value
                if (result == ViewProcessResult.Next
                    && typeObtained.Length > 0)
                {
                    foreach (PdlType type in typeObtained)
                    {
                        DriverInfo driver = new DriverInfo();
                        driver.Pdl = type;
                        // Only the type equal to the default starts selected; if none matches,
                        // Next starts disabled.
                        driver.Selected = (type == pdlTypeDef);

                        // register
                        driver.PropertyChanged += this.SelectPdl_PropertyChanged;

                        // add to list
                        this.Drivers.Add(driver);
                    }

                    // it's impossible that all button were disabled
                    this.isNextButtonEnabled = this.Drivers.Any(d => d.Selected == true);
                }
                else
                {
                    // A non-Next result or an empty list leaves Drivers empty and marks the error
                    // for startup.
                    this.isShowErrorMessage = true;
                }
            }
            catch (Exception)
            {
                // Any exception while reading the supported types is turned into the same error
                // popup instead of failing construction.
                this.isShowErrorMessage = true;
            }
            #endregion
        }
        #endregion

        #region event
        /// <summary>
        /// SelectPdl_PropertyChanged
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">PropertyChangedEventArgs object</param>
        /// <remarks>
        /// it's virtual , because it's override in sub view
        /// </remarks>
        protected virtual void SelectPdl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // change of selected state
            if (e?.PropertyName == nameof(DriverInfo.Selected))
            {
                // Every Selected change recomputes the state, so Next is enabled exactly while at
                // least one driver is selected.
                this.NextButtonEnabled = Drivers.Any(d => d.Selected == true);
            }
        }
        #endregion
    }

    #region driver informatinon
    /// <summary>
    /// default driver information
    /// </summary>
    public class DriverInfo
        : BindablePropertyBase
    {
        /// <summary>
        /// driver selected
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// whether select driver
        /// </summary>
        public bool Selected
        {
            get
            {
                return this.isSelected;
            }

            set
            {
                // SetProperty raises PropertyChanged, which the owning list relies on to update
                // the Next button.
                this.SetProperty<bool>(ref this.isSelected, value);
            }
        }

        /// <summary>
        /// the type of driver
        /// </summary>
        public PdlType Pdl { get; set; }
    }
    #endregion
}
