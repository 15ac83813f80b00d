/*
 * Handles the step that asks whether a wireless-setup key is available and turns the answer into
 * navigation. The Yes/No choice is kept in SelectedYesNo. The Next command reads it and fires one
 * of two inner commands. A separate command picks one of two connection-method paths, depending on
 * whether the connection use case already has a target printer. Every inner command ends in the
 * same GoToNext call, so the branches differ only in which registered command name runs. All
 * commands are created in the constructor, and each lambda reads the command properties when it
 * runs, not when it is created.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels {
    /// <summary>
    /// WCキー有無チェック画面ViewModelクラスです。
    /// </summary>
    public class WCKeyCheckViewModel : ESetupViewModelBase {
        private IsWCKeyExist selectedYesNo;

#region public property

        /// <summary>
        /// 次へボタン
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary>
        /// WCキー有りフロー 内部遷移用
        /// </summary>
        public CommandExecutor InnerGotoWCYesCommand { get; set; }

        /// <summary>
        /// WCキー無しフロー 内部遷移用
        /// </summary>
        public CommandExecutor InnerGotoWCNoCommand { get; set; }

        /// <summary>
        /// WCキー無しの場合に、もう一度フローを探索するボタン
        /// </summary>
        public CommandExecutor OtherConnectIFCommand { get; set; }

        /// <summary>
        /// WCキー無し時、接続方法を選択3
        /// </summary>
        public CommandExecutor InnerSelectIFForUniqueProductsCommand { get; set; }

        /// <summary>
        /// WCキー無し時、接続方法を選択1
        /// </summary>
        public CommandExecutor InnerSelectIFForCommonProductsCommand { get; set; }

#endregion

#region public property

        /// <summary>
        ///  YES/NOを指定する
        /// </summary>
        /// <value><c>SelectedYesNo</c> 値を取得します。</value>
        public IsWCKeyExist SelectedYesNo {
            // IsWCKeyExist.Empty is the fallback handed to GetViewStateProperty. While the value
            // is Empty, the Next command's switch matches no case and does nothing, so Next has no
            // effect until Yes or No is chosen.
            get { return GetViewStateProperty(ref this.selectedYesNo, IsWCKeyExist.Empty); }
            set { SetViewStateProperty(ref this.selectedYesNo, value); }
        }

#endregion

#region protected property

        /// <summary>
        /// Connection use case taken from the base class at construction. OtherConnectIFCommand
        /// only checks whether its TargetPrinter is null.
        /// </summary>
        protected IESetupConnectionUseCase MsUseCase { get; }

#endregion

        /// <summary>
        /// クラス　初期化
        /// </summary>
        /// <param name="objectArgs">ゼロ配列</param>
        public WCKeyCheckViewModel(object[] objectArgs) : base(objectArgs, ExitButtonState.SetupCancel) {
            // The property is get-only, so it can only be set here, and it must be in place before
            // OtherConnectIFCommand can run.
            this.MsUseCase = base.ExtractAppUseCase<IESetupConnectionUseCase>();
            {
                // Next dispatches on the current answer: Yes runs InnerGotoWCYesCommand, No runs
                // InnerGotoWCNoCommand, and any other value, such as Empty, falls through. The
                // inner commands are assigned further down, which works because this lambda reads
                // the properties only when Next executes.
                this.NextButtonCommand = this.RegisterCommand(() => {
                                                                  switch (this.SelectedYesNo) {
                                                                  case IsWCKeyExist.Yes:
                                                                      this.InnerGotoWCYesCommand.Execute();
                                                                      break;
                                                                  case IsWCKeyExist.No:
                                                                      this.InnerGotoWCNoCommand.Execute();
                                                                      break;
                                                                  }
                                                              },
                                                              "NextButtonCommand",
                                                              ViewCommandType.UniqueDL_Cancel);
            }
            {
                // The Yes and No inner commands both just call GoToNext; they differ only in the
                // name each is registered under.
                this.InnerGotoWCYesCommand = this.RegisterInnerCommand(() => {
                                                                           base.GoToNext();
                                                                       },
                                                                       "InnerGotoWCYesCommand",
                                                                       ViewCommandType.UniqueDL_Cancel);
            }
            {
                this.InnerGotoWCNoCommand = this.RegisterInnerCommand(() => {
                                                                          base.GoToNext();
                                                                      },
                                                                      "InnerGotoWCNoCommand",
                                                                      ViewCommandType.UniqueDL_Cancel);
            }
            {
                // Chooses the connection-method path by whether a target printer is known. If
                // MsUseCase.TargetPrinter is null, InnerSelectIFForCommonProductsCommand runs;
                // otherwise InnerSelectIFForUniqueProductsCommand runs. Both are assigned below,
                // and both are read only when this command executes.
                this.OtherConnectIFCommand = this.RegisterCommand(() => {
                                                                      if (this.MsUseCase.TargetPrinter == null) {
                                                                          this.InnerSelectIFForCommonProductsCommand.Execute();
                                                                      } else {
                                                                          this.InnerSelectIFForUniqueProductsCommand.Execute();
                                                                      }
                                                                  },
                                                                  "OtherConnectIFCommand",
                                                                  ViewCommandType.UniqueDL_Cancel);
            }
            {
                this.InnerSelectIFForUniqueProductsCommand = this.RegisterInnerCommand(() => {
                                                                                           base.GoToNext();
                                                                                       },
                                                                                       "InnerSelectIFForUniqueProductsCommand",
                                                                                       ViewCommandType.UniqueDL_Cancel);
            }
            {
                this.InnerSelectIFForCommonProductsCommand = this.RegisterInnerCommand(() => {
                                                                                           base.GoToNext();
                                                                                       },
                                                                                       "InnerSelectIFForCommonProductsCommand",
                                                                                       ViewCommandType.UniqueDL_Cancel);
            }
        }

    }
}
