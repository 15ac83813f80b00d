using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.ModelMappers;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// This class is the base for SearchPrinterSuccess.
    /// </summary>
    public abstract class SearchPrinterSuccessViewModelBase : ESetupViewModelBase
    {
        #region private variables
        private IESetupPrinter selectedPrinter;
        #endregion

        #region public api
        /// <summary>
        /// Gets or sets the Search Printer.
        /// </summary>
        public ObservableCollection<IESetupPrinter> ListedPrinters { get; internal set; } = new ObservableCollection<IESetupPrinter>();

        /// <summary>
        /// Gets or sets the selected Printer
        /// </summary>
        public IESetupPrinter SelectedPrinter
        {
            get
            {
                // When no view state is stored yet, the first listed printer is the default
                // selection, or null if the list is empty.
                return GetViewStateProperty(ref selectedPrinter, ListedPrinters?.FirstOrDefault());
            }

            set
            {
                SetViewStateProperty(ref selectedPrinter, value);
            }
        }
        #endregion

        #region ctor
        /// <summary>
        /// Initialize new instance of SearchPrinterSuccessViewModelBase
        /// </summary>
        /// <param name="objectArgs">array of objects</param>
        /// <param name="caller">The file path.</param>
        public SearchPrinterSuccessViewModelBase(object[] objectArgs, [CallerFilePath]string caller = null) :
                base(objectArgs, ExitButtonState.CommonExit, caller)
        {
            MsUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();

            // Close CommandExecutor
            ExitSetupCommand = RegisterCommand(() =>
            {
                CloseWindow();
            }, nameof(ExitSetupCommand), ViewCommandType.Exit);

            // ClosePopup CommandExecutor
            ClosePopupCommand = RegisterCommand(() =>
            {
                HidePopupDialog();
            }, nameof(ClosePopupCommand), ViewCommandType.ClosePopup);

            // Printers flagged unsupported never reach the list; a missing use case leaves the
            // empty collection created at declaration.
            List<IESetupPrinter> temp = MsUseCase?.DetectedAllPrinters.ToList().FindAll(mp => !mp.IsUnsupported);

            if (temp != null)
            {
                ListedPrinters = new ObservableCollection<IESetupPrinter>(temp);
            }

            // OtherPrinter CommandExecutor
            OtherPrinterCommand = RegisterCommand(() =>
            {
                // Passing true marks every listed printer as ignored, including the selected one,
                // before moving on to look for another printer.
                this.IgnorePrinters(true);

                // Go to next
                GoToNext();
            }, nameof(OtherPrinterCommand), ViewCommandType.Ui);

            // OpenWebManual CommandExecutor
            OpenWebManualCommand = RegisterCommand(() =>
            {
                // The page key is taken from the calling source file's name without its extension,
                // so each derived page opens its own manual page.
                MsUseCase.OpenWebViaBrowser(Path.GetFileNameWithoutExtension(caller));
            }, nameof(OpenWebManualCommand), ViewCommandType.OpenLinkUrl);

            ShowPopupCommand = RegisterInnerCommand(() =>
            {
                ShowPopupDialog(PopupType.CompositeExistsError);
            }, nameof(ShowPopupCommand), ViewCommandType.InnerPopup);
        }
        #endregion

        #region properties
        /// <summary>
        /// Getter ESetupConnectionUseCase
        /// </summary>
        protected IESetupConnectionUseCase MsUseCase { get; }

        /// <summary>
        /// Gets or sets CommandExecutor for NextButton
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets CommandExecutor for OtherPrinter
        /// </summary>
        public CommandExecutor OtherPrinterCommand { get; set; }

        /// <summary>
        /// Gets or sets CommandExecutor for OpenWebManual
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }

        /// <summary>
        /// Gets or sets ShowPopupCommand for show popup
        /// </summary>
        public CommandExecutor ShowPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets ExitSetupCommand for exit
        /// </summary>
        public CommandExecutor ExitSetupCommand { get; set; }

        /// <summary>
        /// Gets or sets ClosePopupCommand for close PopupDialog
        /// </summary>
        public CommandExecutor ClosePopupCommand { get; set; }
        #endregion

        #region Custom APIs
        /// <summary>
        /// Ignore printers
        /// </summary>
        /// <param name="isContainedSelectedPrinter">isContainedSelectedPrinter</param>
        protected void IgnorePrinters(bool isContainedSelectedPrinter)
        {
            foreach (IESetupPrinter esetupPrinter in ListedPrinters)
            {
                // With false, only the currently selected printer is left out; the comparison is
                // by reference.
                if (isContainedSelectedPrinter || esetupPrinter != SelectedPrinter)
                {
                    MsUseCase.SetIgnorePrinters(esetupPrinter);
                }
            }
        }
        #endregion
    }
}
