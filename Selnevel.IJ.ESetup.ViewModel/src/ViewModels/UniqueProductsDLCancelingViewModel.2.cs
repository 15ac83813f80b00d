/*
 * Supplies a DLCanceling view whose behavior comes from DLCancelingViewModelBase. The constructor
 * only sets the inherited ShowCanceledPopupCommand to an Inner-type command that opens the
 * UniqueDownloadCancel popup.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// ESetup UniqueProductsDLCancelingViewModel
    /// </summary>
    public class UniqueProductsDLCancelingViewModel
        : DLCancelingViewModelBase
    {
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objectArgs">array of object information</param>
        public UniqueProductsDLCancelingViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            // ShowCanceledPopupCommand
            this.ShowCanceledPopupCommand = this.RegisterCommand(
                () =>
                {
                    // This runs only when the command is executed, not during construction. The
                    // popup type is the one thing this subclass chooses.
                    this.ShowPopupDialog(PopupType.UniqueDownloadCancel);
                },
                nameof(this.ShowCanceledPopupCommand),
                ViewCommandType.Inner);
        }
        #endregion
    }
}
