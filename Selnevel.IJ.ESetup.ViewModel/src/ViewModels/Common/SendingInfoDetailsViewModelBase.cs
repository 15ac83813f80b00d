/*
 * Drives the consent screen, which has an all-agree checkbox and three individual checkboxes for
 * the EULA, service and analysis consents, and keeps them in sync through setters that call each
 * other. Setting the all box pushes its state to every individual box. Each individual setter
 * calls ControlEachCheckBox, which ticks the all box once all three are true, or clears it and
 * then restores the individual values. The Next command saves the service and analysis choices
 * through EsUseCase and moves on, and two other commands open and close the EULA popup.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common
{
    public abstract class SendingInfoDetailsViewModelBase : EulaViewModel
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objectArgs">object arguments</param>
        public SendingInfoDetailsViewModelBase(object[] objectArgs)
            : base(objectArgs)
        {
            // initilize command
            NextButtonCommand = RegisterCommand(() =>
            {
                // A null checkbox state is saved as not agreed, and the EULA box is not among the
                // values passed.
                EsUseCase.SaveSendingInformationAgreement(IsCheckedServiceAgree ?? false, IsCheckedAnalysisAgree ?? false);
                GoToNext();

            }, nameof(NextButtonCommand), ViewCommandType.Normal);

            this.ShowPopupEULACommand = RegisterCommand(() =>
            {
                ShowPopupDialog(PopupType.CommonEULA);

            }, nameof(ShowPopupEULACommand), ViewCommandType.Popup);

            this.ClosePopupCommand = RegisterCommand(() =>
            {
                HidePopupDialog();

            }, nameof(ClosePopupCommand), ViewCommandType.ClosePopup);


        }

        /// <summary>
        /// gets or sets NextButtonCommand
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }

        public CommandExecutor ShowPopupEULACommand { get; set; }

        public CommandExecutor ClosePopupCommand { get; set; }

        public CommandExecutor OpenPrivacyPolicyCommand { get; set; }

        public CommandExecutor OpenDetailServiceCommand { get; set; }

        public CommandExecutor OpenDetailAnalysisCommand { get; set; }

        #region 表示

        private bool? isCheckedAll = false;
        /// <summary>
        /// This setter has no equality guard, so every assignment rewrites all three individual
        /// boxes, including the assignments ControlEachCheckBox makes; null is treated like false
        /// and clears them.
        /// </summary>
        public bool? IsCheckedAll
        {
            get => isCheckedAll;
            set
            {
                this.SetViewStateProperty(ref isCheckedAll, value);
                if (value.HasValue && value.Value)
                {
                    this.IsCheckedEULAAgree = true;
                    this.IsCheckedServiceAgree = true;
                    this.IsCheckedAnalysisAgree = true;
                }
                else
                {
                    this.IsCheckedEULAAgree = false;
                    this.IsCheckedServiceAgree = false;
                    this.IsCheckedAnalysisAgree = false;
                }
            }
        }

        private bool? isCheckedEULAAgree = false;
        public bool? IsCheckedEULAAgree
        {
            get => isCheckedEULAAgree;
            set
            {
                // This guard ends the chain of setter calls: without it, the assignments made by
                // IsCheckedAll and ControlEachCheckBox would keep calling each other once the
                // values line up.
                if (IsCheckedEULAAgree == value)
                    return;

                this.SetViewStateProperty(ref isCheckedEULAAgree, value);
                ControlEachCheckBox(value);
            }
        }

        private bool? isCheckedServiceAgree = false;
        public bool? IsCheckedServiceAgree
        {
            get => isCheckedServiceAgree;
            set
            {
                if (IsCheckedServiceAgree == value)
                    return;

                this.SetViewStateProperty(ref isCheckedServiceAgree, value);
                ControlEachCheckBox(value);
            }
        }

        private bool? isCheckedAnalysisAgree = false;
        public bool? IsCheckedAnalysisAgree
        {
            get => isCheckedAnalysisAgree;
            set
            {
                if (IsCheckedAnalysisAgree == value)
                    return;

                this.SetViewStateProperty(ref isCheckedAnalysisAgree, value);
                ControlEachCheckBox(value);
            }
        }

        /// <summary>
        /// Example: with all three checked, unchecking Service captures EULA true, Service false
        /// and Analysis true. It then clears the all box, which clears all three through nested
        /// calls, and restores the captured values, so only Service and the all box end up
        /// unchecked.
        /// </summary>
        private void ControlEachCheckBox(bool? isChecked)
        {

            // IsCheckedAll is set only when all three boxes are true, and a box that is null
            // counts as unchecked.
            if (isChecked.HasValue && isChecked.Value)
            {

                if (IsCheckedEULAAgree.HasValue && IsCheckedEULAAgree.Value)
                {
                    if (IsCheckedServiceAgree.HasValue && IsCheckedServiceAgree.Value)
                    {
                        if (IsCheckedAnalysisAgree.HasValue && IsCheckedAnalysisAgree.Value)
                        {
                            this.IsCheckedAll = true;
                        }
                    }
                }

            }
            else
            {
                // The values are captured first because clearing IsCheckedAll wipes every
                // individual box.
                var eulaChecked = this.IsCheckedEULAAgree;
                var serviceChecked = this.IsCheckedServiceAgree;
                var analysisChecked = this.IsCheckedAnalysisAgree;
                this.IsCheckedAll = false;
                // 保持したい
                this.IsCheckedEULAAgree = eulaChecked;
                this.IsCheckedServiceAgree = serviceChecked;
                this.IsCheckedAnalysisAgree = analysisChecked;
            }
        }

        #endregion
    }
}
