/*
 * Base for pages that lead into network troubleshooting. It blocks moving forward while no target
 * printer is set, offers a command back to the top page, and offers a guide popup. Confirming the
 * guide records the usage flag, opens the guide in a browser and closes the window.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.ModelMappers;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System.Runtime.CompilerServices;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// This class is the base for InductionToTRL.
    /// </summary>
    public abstract class InductionToTRLViewModelBase : ESetupViewModelBase
    {
        #region properties
        /// <summary>
        /// Flag of push TroubleShoot
        /// </summary>
        public IUsageInfo IsPushTroubleShoot { get; } = new UsageInfo(false, nameof(IsPushTroubleShoot));
        #endregion

        #region ctor
        /// <summary>
        /// Initialize new instance of InductionToTRLViewModelBase
        /// </summary>
        /// <param name="objectArgs">array of objects</param>
        /// <param name="caller">The file path.</param>
        public InductionToTRLViewModelBase(object[] objectArgs, [CallerFilePath]string caller = null) : base(objectArgs, ExitButtonState.CommonExit, caller)
        {
            // Derived pages reach the connection use case through MsUseCase; PreNextProcess and
            // the troubleshooting command use it without a null check.
            MsUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();

            PreNextProcess = () =>
            {
                // Moving forward is allowed only once the connection use case has a target
                // printer.
                return MsUseCase.TargetPrinter != null ? true : false;
            };

            BackToTopCommand = RegisterCommand(() =>
            {
                BackToTop();
            }, nameof(BackToTopCommand), ViewCommandType.Navigate);

            ShowMessageBoxCommand = RegisterCommand(() =>
            {
                // Only an Ok answer continues; any other answer leaves the page as it is.
                if ((MessageBoxReturnType)ShowMessageBox(MessageBoxType.NetworkTroubleShootGuide) == MessageBoxReturnType.Ok)
                {
                    // The usage flag is set before the browser opens and the window closes.
                    IsPushTroubleShoot?.UpdateByValue(true);
                    MsUseCase.OpenWebViaBrowser(nameof(MessageBoxType.NetworkTroubleShootGuide));
                    // Closing the window ends the setup after the guide has been opened.
                    CloseWindow();
                }
            }, nameof(ShowMessageBoxCommand), ViewCommandType.InnerPopup);
        }
        #endregion

        #region custom api

        /// <summary>
        /// Getter ESetupConnectionUseCase
        /// </summary>
        protected IESetupConnectionUseCase MsUseCase { get; }

        /// <summary>
        /// BackToTopCommandExecutor
        /// </summary>
        public CommandExecutor BackToTopCommand { get; set; }

        /// <summary>
        /// TroubleShootCommandExecutor
        /// </summary>
        public CommandExecutor ShowMessageBoxCommand { get; set; }
        #endregion
    }
}
