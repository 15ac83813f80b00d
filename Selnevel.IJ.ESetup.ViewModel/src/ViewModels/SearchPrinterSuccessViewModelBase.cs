/*
 * Base class for screens that list the printers found by a search. The constructor takes the
 * detected printers from the connection use case, drops unsupported ones, and registers the exit,
 * popup, web manual and "other printer" commands. The selected printer defaults to the first
 * listed one. IgnorePrinters hands printers back to the use case to be excluded, either all of
 * them or all but the selection.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>プリンターの検出が完了した画面のViewModelの基底クラス</summary>
    public abstract class SearchPrinterSuccessViewModelBase : ESetupViewModelBase
    {
        /// <summary>ユースケース</summary>
        protected IESetupConnectionUseCase MsUseCase { get; }

        /// <summary>リストに表示するプリンター</summary> 
        public ObservableCollection<IESetupPrinter> ListedPrinters { get; internal set; } = new ObservableCollection<IESetupPrinter>();

        /// <summary>選択されたアイテム</summary>
        private IESetupPrinter selectedPrinter;

        /// <summary>
        /// Because of CallerFilePath, the derived class's base(...) call fills caller with that
        /// class's source path. Its file name becomes the key for the web manual.
        /// </summary>
        public SearchPrinterSuccessViewModelBase(object[] objectArgs, [CallerFilePath]string caller = null) 
            : base(objectArgs, ExitButtonState.Show, caller)
        {
            this.MsUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            this.ExitSetupCommand = this.RegisterCommand(
                () =>
                {
                    // The use case's exit action runs before the window closes.
                    this.MsUseCase.ErrorExitAction();
                    this.CloseWindow();
                },
                nameof(this.ExitSetupCommand),
                ViewCommandType.Exit);

            this.ClosePopupCommand = this.RegisterCommand(
                () =>
                {
                    this.HidePopupDialog();
                },
                nameof(this.ClosePopupCommand),
                ViewCommandType.CloseDialog); 

            // When the use case is null, ?. yields null and the list keeps its empty initial
            // collection. Otherwise only printers not flagged IsUnsupported are listed, as a copy
            // taken once at construction.
            var supportedPrinters = this.MsUseCase?.DetectedAllPrinters.ToList().FindAll(mp => !mp.IsUnsupported);
            if (supportedPrinters != null)
            {
                this.ListedPrinters = new ObservableCollection<IESetupPrinter>(supportedPrinters);
            }

            this.OtherPrinterCommand = this.RegisterCommand(
                () =>
                {
                    // Passing true excludes every listed printer, the selected one included,
                    // before moving on.
                    this.IgnorePrinters(true);
                    this.GoToNext();
                },
                nameof(this.OtherPrinterCommand),
                ViewCommandType.Normal);

            this.OpenWebManualCommand = this.RegisterCommand(
                () =>
                {
                    // For example, a derived class in SomeScreenViewModel.cs opens the manual
                    // keyed "SomeScreenViewModel".
                    this.MsUseCase.OpenWebViaBrowser(Path.GetFileNameWithoutExtension(caller));
                },
                nameof(this.OpenWebManualCommand),
                ViewCommandType.OpenWebManual);

            this.ShowPopupCommand = this.RegisterInnerCommand(
                () =>
                {
                    this.ShowPopupDialog(PopupType.CompositeExistsError);
                },
                nameof(this.ShowPopupCommand),
                ViewCommandType.ShowDialog);
        }

        #region プロパティ

        /// <summary>プロパティ:選択されたアイテム</summary>
        public IESetupPrinter SelectedPrinter
        {
            get
            {
                // When nothing has been chosen, the first listed printer is the selection, or null
                // if the list is empty.
                return this.GetViewStateProperty(ref this.selectedPrinter, this.ListedPrinters?.FirstOrDefault());
            }

            set
            {
                this.SetViewStateProperty(ref this.selectedPrinter, value);
            }
        }

        /// <summary>「次へ」ボタンのコマンド</summary>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary>「その他のプリンター」ボタンのコマンド</summary>
        public CommandExecutor OtherPrinterCommand { get; set; }

        /// <summary>Webマニュアルを開くボタンのコマンド</summary>
        public CommandExecutor OpenWebManualCommand { get; set; }

        /// <summary>ポップアップ表示を行うコマンド</summary>
        public CommandExecutor ShowPopupCommand { get; set; }

        public CommandExecutor ExitSetupCommand { get; set; }

        /// <summary>ポップアップ非表示のコマンド</summary>
        public CommandExecutor ClosePopupCommand { get; set; }

        /// <summary>ULURU判定</summary>
        public bool IsUluruLaunch => ViewModelSettings.IsUluruLaunch;

        #endregion プロパティ

        #region メソッド

        /// <summary>選択中の以外のプリンターを除外する</summary>
        /// <param name="isContainedSelectedPrinter">選択中のプリンターを含むかどうか</param>
        protected void IgnorePrinters(bool isContainedSelectedPrinter)
        {
            // With false, every printer except the selected one is excluded. For example, with A,
            // B and C listed and B selected, A and C are excluded. Because the operands are
            // interface types, != compares references.
            foreach (IESetupPrinter item in this.ListedPrinters)
            {
                if (isContainedSelectedPrinter || item != this.SelectedPrinter)
                {
                    this.MsUseCase.SetIgnorePrinters(item);
                }
            }
        }

        #endregion メソッド
    }
}
