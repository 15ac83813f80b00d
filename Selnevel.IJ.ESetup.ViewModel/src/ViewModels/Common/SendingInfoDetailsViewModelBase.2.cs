/*
 * Agreement screen with three individual checkboxes (EULA, service, analysis) and an "all"
 * checkbox that is kept in step with them. Setting All pushes its value to each box. Each
 * individual setter, when its value really changes, calls ControlEachCheckBox, which ticks All
 * once all three are true. When one box is unticked, it clears All and then restores the three
 * values that were saved beforehand. Next saves the service and analysis agreements and moves on.
 */
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using SE = Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common
{
    /// <summary>
    /// 送信情報の詳細表示のベースViewModelです。
    /// </summary>
    public abstract class SendingInfoDetailsViewModelBase : EulaViewModel
    {
        /// <summary>
        /// All four boxes start unticked.
        /// </summary>
        private bool? isCheckedAll = false;
        private bool? isCheckedEULAAgree = false;
        private bool? isCheckedServiceAgree = false;
        private bool? isCheckedAnalysisAgree = false;

        public SendingInfoDetailsViewModelBase(object[] objectArgs)
            : base(objectArgs)
        {
            NextButtonCommand = RegisterCommand(() =>
            {
                // Only the service and analysis values are passed on; GetValueOrDefault turns an
                // unset (null) box into false.
                this.EsUseCase.SaveSendingInformationAgreement(
                    this.IsCheckedServiceAgree.GetValueOrDefault(),
                    this.IsCheckedAnalysisAgree.GetValueOrDefault());

                // Next.
                base.GoToNext();
            }, nameof(NextButtonCommand), ViewCommandType.Nextable);

            // EULAポップアップ表示命令。
            ShowPopupEULACommand = RegisterCommand(() =>
            {
                this.ShowPopupDialog(SE.PopupType.CommonEULA);
            }, nameof(ShowPopupEULACommand), ViewCommandType.AsSubModal);

            // ポップアップ非表示。
            ClosePopupCommand = RegisterCommand(() =>
            {
                this.HidePopupDialog();
            }, nameof(ClosePopupCommand), ViewCommandType.AsSubModalClose);
        }

        /// <summary>
        /// 次へボタンのコマンドです。
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary>
        /// EULAを表示するコマンドです。
        /// </summary>
        public CommandExecutor ShowPopupEULACommand { get; set; }

        /// <summary>
        /// ポップアップを閉じるコマンドです。
        /// </summary>
        public CommandExecutor ClosePopupCommand { get; set; }

        /// <summary>
        /// プライバシーポリシーを表示するコマンドです。
        /// </summary>
        public CommandExecutor OpenPrivacyPolicyCommand { get; set; }

        /// <summary>
        /// サービスの強調情報詳細を表示するコマンドです。
        /// </summary>
        public CommandExecutor OpenDetailServiceCommand { get; set; }

        /// <summary>
        /// PIXMAクラウドリンクの強調情報詳細を表示するコマンドです。
        /// </summary>
        public CommandExecutor OpenDetailAnalysisCommand { get; set; }

        #region プロパティ

        /// <summary>
        /// すべてのチェック済み状態のgetを行うプロパティです。
        /// </summary>
        public bool? IsCheckedAll
        {
            // Unlike the individual setters, this setter has no equality guard, so every
            // assignment pushes a value to all three boxes.
            set
            {
                SetViewStateProperty(ref isCheckedAll, value);

                // チェックがついたら
                if (value.HasValue && value.Value)
                {
                    // 各項目が未チェック状態でも、チェック済みの状態に変更する。
                    this.IsCheckedEULAAgree = true;
                    this.IsCheckedServiceAgree = true;
                    this.IsCheckedAnalysisAgree = true;
                }
                else // チェック外れたら
                {
                    // 無条件ですべて未チェック状態へ変更する。
                    this.IsCheckedEULAAgree = false;
                    this.IsCheckedServiceAgree = false;
                    this.IsCheckedAnalysisAgree = false;
                }
            }
            get
            {
                return isCheckedAll;
            }
        }

        /// <summary>
        /// EULAのチェック済み状態のgetを行うプロパティです。
        /// </summary>
        public bool? IsCheckedEULAAgree
        {
            set
            {
                // 前回値と異なるなら
                if (this.IsCheckedEULAAgree != value)
                {
                    // ViewModelに通知する。
                    SetViewStateProperty(ref isCheckedEULAAgree, value);

                    // 個別のチェック状態把握
                    ControlEachCheckBox(value);
                }
            }
            get
            {
                return isCheckedEULAAgree;
            }
        }

        /// <summary>
        /// 送信強調のチェック済み状態のgetを行うプロパティです。
        /// </summary>
        public bool? IsCheckedServiceAgree
        {
            set
            {
                // 前回値と異なるなら
                if (this.IsCheckedServiceAgree != value)
                {
                    // ViewModelに通知する。
                    SetViewStateProperty(ref isCheckedServiceAgree, value);

                    // 個別のチェック状態把握
                    ControlEachCheckBox(value);
                }
            }
            get
            {
                return isCheckedServiceAgree;
            }
        }

        /// <summary>
        /// 分析強調のチェック済み状態のgetを行うプロパティです。
        /// </summary>
        public bool? IsCheckedAnalysisAgree
        {
            set
            {
                // 前回値と異なるなら
                if (this.IsCheckedAnalysisAgree != value)
                {
                    // ViewModelに通知する。
                    SetViewStateProperty(ref isCheckedAnalysisAgree, value);

                    // 個別のチェック状態把握
                    ControlEachCheckBox(value);
                }
            }
            get
            {
                return isCheckedAnalysisAgree;
            }
        }
        #endregion

        /// <summary>
        /// Brings the All box in line after one individual box changes. Null is treated like
        /// unticked.
        /// </summary>
        private void ControlEachCheckBox(bool? isChecked)
        {
            // 個別のチェックボックスをチェック状態にした時
            if (isChecked is true)
            {
                // すべての制御項目がチェック状態になっていたら
                if (this.IsCheckedEULAAgree is true
                    && this.IsCheckedServiceAgree is true
                    && this.IsCheckedAnalysisAgree is true)
                {
                    // すべてのチェックも、チェック状態にする。
                    this.IsCheckedAll = true;
                }
            }
            // 個別のチェックボックスをチェック外しにした時
            else
            {
                // A snapshot taken before clearing All, because the All setter overwrites all
                // three boxes with false.
                var eulaAgree = this.IsCheckedEULAAgree;
                var serviceAgree = this.IsCheckedServiceAgree;
                var analysisAgree = this.IsCheckedAnalysisAgree;

                // For example, starting from all true, unticking service leaves EULA true, service
                // false, analysis true and All false. The boxes pass through false here and get
                // their values back in the lines below.
                this.IsCheckedAll = false;

                this.IsCheckedEULAAgree = eulaAgree;
                this.IsCheckedServiceAgree = serviceAgree;
                this.IsCheckedAnalysisAgree = analysisAgree;
            }
        }
    }
}
