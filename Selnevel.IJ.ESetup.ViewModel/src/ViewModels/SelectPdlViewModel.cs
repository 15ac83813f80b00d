/*
 * Lets the user pick which print-language drivers to install. The constructor asks the driver
 * setup use case for the supported language list and the language matching the model. It wraps
 * each entry in a DriverInfo whose Selected changes are watched, which keeps the Next button's
 * enabled state current. If that lookup fails, the constructor records a flag, and the startup
 * process later turns the flag into an error popup. Next passes the chosen languages back to the
 * use case; Back and Close stop the installer before leaving.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using ViewProcessResult = Selnevel.IJ.Common.ViewModel.Properties.ViewProcessResult;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels {
    public class SelectPdlViewModel : ESetupViewModelBase {
        private bool isNextButtonEnabled;
        private bool isShowErrorMessage;

        /// <summary>
        /// One entry per supported print language, in the order the use case returns them. It is
        /// filled only in the constructor, and its order is the order of the array passed to
        /// SetSelectPdl.
        /// </summary>
        public ObservableCollection<DriverInfo> Drivers { get; internal set; } = new ObservableCollection<DriverInfo>();

        /// <summary>
        /// 前の画面へ戻る
        /// </summary>
        public CommandExecutor BackToTopCommand { get; set; }

        public CommandExecutor CloseWindowCommand { get; set; }

        /// <summary>
        /// 次へボタン
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }

        internal CommandExecutor ShowErrorPopupCommand { get; set; }

        public SelectPdlViewModel(object[] objectArgs) : base(objectArgs, ExitButtonState.SetupCancel) {
            this.MsUseCase = base.ExtractAppUseCase<IESetupDriverSetupUseCase>();

            this.ShowErrorPopupCommand = base.RegisterCommand(() => {
                                                                  this.ShowPopupDialog(ViewModelSettings.IsUluruLaunch ? PopupType.UluruInstallError : PopupType.InstallError);
                                                              },
                                                              "ShowErrorPopupCommand",
                                                              ViewCommandType.PopupOk);

            this.NextButtonCommand = this.RegisterCommand(() => {
                                                              // Takes every selected entry, hidden ones included,
                                                              // so a hidden fax entry is always part of the
                                                              // selection. The list is then copied into a PdlType
                                                              // array for SetSelectPdl.
                                                              var selectedDrivers = this.Drivers.Where(d => d.Selected).Select(d => d.Pdl).ToList();
                                                              var drvs = new PdlType[selectedDrivers.Count];
                                                              selectedDrivers.CopyTo(drvs);
                                                              this.MsUseCase.SetSelectPdl(drvs);
                                                              this.InnerGotoNextCommand.Execute();
                                                          },
                                                          "NextButtonCommand",
                                                          ViewCommandType.ExternalService);

            // Back and Close both call TerminateInstaller before leaving the screen; Close also
            // runs ErrorExitAction before the window closes.
            this.BackToTopCommand = this.RegisterCommand(() => {
                                                             this.MsUseCase.TerminateInstaller();
                                                             base.BackToTop();
                                                         },
                                                         "BackToTopCommand",
                                                         ViewCommandType.BackToTop);

            this.CloseWindowCommand = this.RegisterCommand(() => {
                                                               this.MsUseCase.TerminateInstaller();
                                                               this.MsUseCase.ErrorExitAction();
                                                               base.CloseWindow();
                                                           },
                                                           "CloseWindowCommand",
                                                           ViewCommandType.ExternalService);

            // Registered before the list is loaded, but it reads isShowErrorMessage only when it
            // runs. A failure recorded further down in the constructor therefore still shows the
            // popup and reports Error.
            this.StartupProcess = () => {
                                      if (isShowErrorMessage) {
                                          ShowErrorPopupCommand.Execute();
                                          return ViewProcessResult.Error;
                                      }
                                      return ViewProcessResult.Normal;
                                  };


            try {
                PdlType[] supportPdlList;
                PdlType pdlTypeForModel;
                // A non-Normal result leaves Drivers empty and Next disabled. That result, or any
                // exception during loading, sets the flag checked by the startup process.
                if (this.MsUseCase.UpdateSupportPdlList(out supportPdlList, out pdlTypeForModel) != ViewProcessResult.Normal) {
                    this.isShowErrorMessage = true;
                } else {
                    foreach (var pdlType in supportPdlList) {
                        var info = new DriverInfo();
                        info.Pdl = pdlType;
                        // Fax entries are hidden but always selected. Every other entry is shown
                        // and starts selected only if it equals the model's language. For example,
                        // if the supported types are the model's own language and PDL_FAX, both
                        // start selected but only the first is visible.
                        info.IsShow = pdlType != PdlType.PDL_FAX ? true: false; 
                        info.Selected = info.IsShow ? pdlType == pdlTypeForModel ? true : false : true;
                        // Each entry is subscribed before it is added, so every user toggle of
                        // Selected re-evaluates NextButtonEnabled.
                        info.PropertyChanged += this.SelectPdl_PropertyChanged;
                        this.Drivers.Add(info);
                    }

                    // Only visible entries count, so the always-selected hidden fax entry cannot
                    // enable Next by itself. The field is written directly while the object is
                    // still being built.
                    this.isNextButtonEnabled = this.Drivers.Where(d => d.IsShow).Any(d => d.Selected);
                }
            }
            catch (Exception) {
                isShowErrorMessage = true;
            }
        }

        public bool NextButtonEnabled {
            get => isNextButtonEnabled;
            set => SetViewStateProperty(ref isNextButtonEnabled, value);
        }

        protected virtual void SelectPdl_PropertyChanged(object sender,PropertyChangedEventArgs e) {

            // A null event argument is tolerated, and only changes to Selected affect the button.
            if (e?.PropertyName == nameof(DriverInfo.Selected)) {
                NextButtonEnabled = Drivers.Where(d => d.IsShow).Any(d => d.Selected);
            }
        }

#region protected property

        protected IESetupDriverSetupUseCase MsUseCase { get; }

#endregion
    }

    /// <summary>
    /// Row item for one print language. Only Selected raises change notification; Pdl and IsShow
    /// are set once, when the row is built.
    /// </summary>
    public class DriverInfo:BindablePropertyBase {
        private bool isSelected;
        public bool Selected {
            get => isSelected;
            set => SetProperty(ref isSelected,value);
        }

        public PdlType Pdl { get; set; }
        public bool IsShow { get; set; }
    }
}
