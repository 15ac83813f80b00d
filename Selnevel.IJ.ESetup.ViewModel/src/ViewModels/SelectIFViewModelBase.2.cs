using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.ModelMappers;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System.IO;
using System.Runtime.CompilerServices;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// This class is the base for SelectIF.
    /// </summary>
    public abstract class SelectIFViewModelBase : ESetupViewModelBase
    {
        #region private variables
        private ConnectIF selectedIF;
        #endregion

        #region ctor
        /// <summary>
        /// Initialize new instance of SelectIFViewModelBase
        /// </summary>
        /// <param name="objectArgs">array of objects</param>
        /// <param name="caller">The file path.</param>
        public SelectIFViewModelBase(object[] objectArgs, [CallerFilePath]string caller = null) : base(objectArgs, ExitButtonState.CommonExit, caller)
        {
            MsUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();

            ShowPopupCommand = RegisterInnerCommand(() =>
            {
                // The popup shown here is the one for a disabled NIC.
                ShowPopupDialog(PopupType.NicDiable);
            }, nameof(ShowPopupCommand), ViewCommandType.InnerPopup);

            ClosePopupCommand = RegisterCommand(() =>
            {
                HidePopupDialog();
            }, nameof(ClosePopupCommand), ViewCommandType.ClosePopup);

            SelectWifiIfInnerCommand = RegisterInnerCommand(() =>
            {
                // Do some calculation
                GoToNext(preNext: PreNextProcessForSelectNWIF, cancelToken: OnPreNextCancelToken);
            }, nameof(SelectWifiIfInnerCommand), ViewCommandType.Ui);

            SelectWiredIfInnerCommand = RegisterInnerCommand(() =>
            {
                // Do some calculation
                GoToNext(preNext: PreNextProcessForSelectNWIF, cancelToken: OnPreNextCancelToken);
            }, nameof(SelectWiredIfInnerCommand), ViewCommandType.Ui);

            // OpenWebManual CommandExecutor
            OpenWebManualCommand = RegisterCommand(() =>
            {
                // The manual page key is the calling source file's name without its extension, so
                // each derived page opens its own page.
                MsUseCase.OpenWebViaBrowser(Path.GetFileNameWithoutExtension(caller));
            }, nameof(OpenWebManualCommand), ViewCommandType.OpenLinkUrl);
        }
        #endregion

        #region properties
        /// <summary>
        /// Getter ESetupConnectionUseCase
        /// </summary>
        protected IESetupConnectionUseCase MsUseCase { get; }

        /// <summary>
        /// Gets or sets selectedIF
        /// </summary>
        public ConnectIF SelectedIF
        {
            get
            {
                // ConnectIF.Empty is the value when no choice has been stored, meaning no
                // interface has been selected yet.
                return GetViewStateProperty(ref selectedIF, ConnectIF.Empty);
            }
            set
            {
                SetViewStateProperty(ref selectedIF, value);
            }
        }

        /// <summary>
        /// Gets or sets CommandExecutor for NextButton
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary>
        /// InnerCommandExecutor for select WifiIf
        /// </summary>
        public CommandExecutor SelectWifiIfInnerCommand { get; set; }

        /// <summary>
        /// InnerCommandExecutor for select WiredIf
        /// </summary>
        public CommandExecutor SelectWiredIfInnerCommand { get; set; }

        /// <summary>
        /// Gets or sets ShowPopupCommand for show popup
        /// </summary>
        public CommandExecutor ShowPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets CommandExecutor for OpenWebManual
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }

        /// <summary>
        /// Gets or sets ClosePopupCommand for close PopupDialog
        /// </summary>
        public CommandExecutor ClosePopupCommand { get; set; }

        /// <summary>
        /// The PreNextProcessForSelectNWIF.
        /// </summary>
        /// <returns>object object</returns>
        public abstract object PreNextProcessForSelectNWIF();
        #endregion
    }
}
