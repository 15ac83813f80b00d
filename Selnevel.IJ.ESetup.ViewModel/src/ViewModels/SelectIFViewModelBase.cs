/*
 * Base class for screens where the user picks a network interface. Its state is the selected
 * interface, which defaults to ConnectIF.Empty. The wireless and wired inner commands both move on
 * through the abstract PreNextProcessForSelectNWIF, which derived classes implement, and the move
 * can be cancelled with the pre-next token. It also offers a popup, its close command, and a web
 * manual keyed by the derived screen's file name.
 */
using System.IO;
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>インタフェース選択画面のViewModelの基底クラス</summary>
    public abstract class SelectIFViewModelBase : ESetupViewModelBase
    {
        /// <summary>インタフェース処理ユースケース</summary>
        protected IESetupConnectionUseCase MsUseCase { get; }

        /// <summary>選択されたインタフェース</summary>
        private ConnectIF selectedIF;

        /// <summary>引数の初期化を行う<see cref="SelectIFViewModelBase" />クラスの新しいインスタンスを初期化</summary>
        /// <param name="objectArgs">UC間やWindowで渡す引数</param>
        /// <param name="caller">呼び出し元</param>
        public SelectIFViewModelBase(object[] objectArgs, [CallerFilePath]string caller = null)
            : base(objectArgs, ExitButtonState.Show, caller)
        {
            // The interface commands below call into the use case only when they run, not at
            // construction.
            this.MsUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            this.ShowPopupCommand = this.RegisterInnerCommand(
                () =>
                {
                    // The popup type shown here is fixed for every derived screen.
                    this.ShowPopupDialog(PopupType.NicDiable);
                },
                nameof(this.ShowPopupCommand),
                ViewCommandType.ShowDialog);

            this.ClosePopupCommand = this.RegisterCommand(
                () =>
                {
                    this.HidePopupDialog();
                },
                nameof(this.ClosePopupCommand),
                ViewCommandType.CloseDialog);

            this.SelectWifiIfInnerCommand = this.RegisterInnerCommand(
                () =>
                {
                    // The derived class's PreNextProcessForSelectNWIF runs before the move to the
                    // next screen, and OnPreNextCancelToken can cancel that move.
                    this.GoToNext(this.PreNextProcessForSelectNWIF, null, this.OnPreNextCancelToken);
                },
                nameof(this.SelectWifiIfInnerCommand),
                ViewCommandType.Normal);

            this.SelectWiredIfInnerCommand = this.RegisterInnerCommand(
                () =>
                {
                    // The wired command runs the same pre-next process as the wireless one;
                    // derived code can tell them apart through SelectedIF.
                    this.GoToNext(this.PreNextProcessForSelectNWIF, null, this.OnPreNextCancelToken);
                },
                nameof(this.SelectWiredIfInnerCommand),
                ViewCommandType.Normal);

            this.OpenWebManualCommand = this.RegisterCommand(
                () =>
                {
                    // Because of CallerFilePath, the derived class's source file name, without its
                    // extension, is the manual key.
                    this.MsUseCase.OpenWebViaBrowser(Path.GetFileNameWithoutExtension(caller));
                },
                nameof(this.OpenWebManualCommand),
                ViewCommandType.OpenWebManual);
        }

        #region プロパティ

        /// <summary>現在選択されているインタフェース</summary>
        public ConnectIF SelectedIF
        {
            get
            {
                // Until the user chooses, the selection reads as ConnectIF.Empty.
                return this.GetViewStateProperty(ref this.selectedIF, ConnectIF.Empty);
            }

            set
            {
                this.SetViewStateProperty(ref this.selectedIF, value);
            }
        }

        /// <summary>「次へ」ボタンのコマンド</summary>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary>無線インタフェース選択のコマンド</summary>
        public CommandExecutor SelectWifiIfInnerCommand { get; set; }

        /// <summary>有線インタフェース選択のコマンド</summary> 
        public CommandExecutor SelectWiredIfInnerCommand { get; set; }

        /// <summary>ポップアップ表示のコマンド</summary> 
        public CommandExecutor ShowPopupCommand { get; set; }

        /// <summary>Webマニュアル表示のコマンド</summary>
        public CommandExecutor OpenWebManualCommand { get; set; }

        /// <summary>
        /// Closes the popup opened by ShowPopupCommand.
        /// </summary>
        public CommandExecutor ClosePopupCommand { get; set; }
        #endregion プロパティ

        #region メソッド

        /// <summary>インタフェース選択後に行われる中間の処理</summary>
        /// <returns>コマンドの実行に必要な情報</returns>
        public abstract object PreNextProcessForSelectNWIF();

        #endregion メソッド
    }
}
