/*
 * Runs a printer search against the IP address held in the connection use case's IP search info,
 * then picks one outcome to present when the screen is reached. The outcome is an
 * unsupported-device popup, a composite-count popup, automatic navigation onward, or the
 * search-failure popup. The startup process records its findings in three private flags, and
 * OnNavigatedAsync reads them afterwards, so those flags must be set before navigation completes.
 * If they were never set, all stay false and the failure popup is shown. The other commands open
 * help pages in the browser, repeat this step, or close the window.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// 手動検索(IPｱﾄﾞﾚｽ指定)結果表示ｽﾃｰｼﾞのViewModel
    /// </summary>
    public class SearchPrinterWithIPAddressViewModel : ESetupViewModelBase
    {
        //
        // 機能概説： ViewModelクラスの初期化を行います。
        // 補足： -
        // 
        // 機能ID : -
        // 
        // 
        // </summary>
        // <param name="objectArgs">遷移元から渡されるパラメータ</param>
        public SearchPrinterWithIPAddressViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skippable)
        {
            this.esUseCase = this.ExtractAppUseCase<IESetupConnectionUseCase>();
            // The IP search info is captured once here and reused by every run of the startup
            // process.
            this.msIPSearch = this.esUseCase.IPSearchInfo;
            this.StartupProcess = () =>
            {
                // Only a Success result marks the search as successful; any other result leaves
                // isSearchSuccess false, which leads OnNavigatedAsync to the failure popup unless
                // the unsupported flag is set.
                var result = this.esUseCase.SearchTargetPrinterByIpAddress(this.msIPSearch);
                if (result == ViewProcessResult.Success)
                {
                    this.isSearchSuccess = true;
                    // The composite check runs only after a successful search, so the composite
                    // popup can never be chosen for a failed search.
                    this.isPopupNeeded_composite = this.esUseCase.IsBlockProductExisted();
                }

                // Computed whatever the search result was, so a single unsupported printer among
                // the detected ones raises the unsupported popup whether the search failed or
                // succeeded.
                this.isPopupNeeded_unsupport = this.esUseCase.DetectedAllPrinters.ToList().Exists(mp => mp.IsUnsupported);

                return result;
            };

            this.OpenWebManualSearchWithIPFailCommand = this.RegisterCommand(() =>
            {
                this.esUseCase.OpenWebViaBrowser("SearchWithIPFail");
            }, "OpenWebManualSearchWithIPFailCommand", ViewCommandType.Web);

            this.OpenWebManualSearchWithIPFailUnsupportDeviceCommand = this.RegisterCommand(() =>
            {
                this.esUseCase.OpenWebViaBrowser("SearchWithIPFail_UnsupportDevice");
            }, "OpenWebManualSearchWithIPFailUnsupportDeviceCommand", ViewCommandType.Web);

            this.SearchAgainCommand = this.RegisterCommand(() =>
            {
                // ﾎﾞﾀﾝのみﾘﾛｰﾄﾞするためにここが存在します
                this.GoToNext();
            }, nameof(this.SearchAgainCommand));

            // ﾎﾟｯﾌﾟ表示用ｺﾏﾝﾄﾞ
            this.ShowPopupCommand = this.RegisterInnerCommand(() =>
            {
                this.ShowPopupDialog(PopupType.SearchWithIPFail);
            }, nameof(this.ShowPopupCommand));

            this.ShowPopupCommandUnsupported = this.RegisterInnerCommand(() =>
            {
                this.ShowPopupDialog(PopupType.SearchWithIPFail_UnsupportDevice);
            }, nameof(this.ShowPopupCommandUnsupported));

            this.ShowPopupCommandCompositeExist = this.RegisterInnerCommand(() =>
            {
                this.ShowPopupDialog(PopupType.IPSearchCompositeExistsError);
            }, nameof(this.ShowPopupCommandCompositeExist));

            // ここでは実質Backと一緒になる。ただし必要な操作が発生した場合に備えて別コマンドとしている。
            this.ExitSetupCommand = this.RegisterCommand(() =>
            {
                this.CloseWindow();
            }, nameof(this.ExitSetupCommand), ViewCommandType.Exit);
        }

        public CommandExecutor ShowPopupCommand
        {
            get;
            set;
        }

        public CommandExecutor ShowPopupCommandUnsupported
        {
            get;
            set;
        }

        public CommandExecutor OpenWebManualSearchWithIPFailCommand // [SBFR20] 相談窓口表示ﾎﾞﾀﾝ
        {
            get;
            set;
        }

        public CommandExecutor OpenWebManualSearchWithIPFailUnsupportDeviceCommand // [SUD07] 相談窓口表示ﾎﾞﾀﾝ
        {
            get;
            set;
        }

        public CommandExecutor SearchAgainCommand
        {
            get;
            set;
        }

        public ObservableCollection<IESetupPrinter> SearchededPrinters { get; internal set; }
                                                                                        = new ObservableCollection<IESetupPrinter>();

        public CommandExecutor ShowPopupCommandCompositeExist
        {
            get;
            set;
        }

        public CommandExecutor ExitSetupCommand
        {
            get;
            set;
        }

        /// <summary>
        /// 遷移後コール ﾒｿｯﾄﾞ
        /// </summary>
        public override async Task OnNavigatedAsync()
        {
            // Because of ConfigureAwait(false), the popup and navigation commands below may run
            // outside the caller's synchronization context.
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // Checks run in a fixed priority: unsupported, then composite, then success, then
            // failure. For example, a successful search that found both a block product and an
            // unsupported printer shows only the unsupported popup.
            if (this.isPopupNeeded_unsupport)
            {
                // 非対応機種が検出されている場合ここでENDする(他の場合はすでにﾎﾟｯﾌﾟされているので明示的にENDする)

                this.ShowPopupCommandUnsupported.Execute();
                return;
            }
            else if (this.isPopupNeeded_composite)
            {
                // 結合台数超過だと後で分かった場合はここへ来る可能性がある

                // ｴﾗｰ画面にはいるとすべて終わりなので何も登録しない
                this.ShowPopupCommandCompositeExist.Execute();
                // Returning here skips automatic navigation even though the search itself reported
                // Success.
                return;
            }
            else if (this.isSearchSuccess)
            {
                // 自動画面遷移実行！
                this.AutoNavigateCommand.Execute();
            }
            else
            {
                // Reached when the search did not succeed and no unsupported printer was detected.
                this.ShowPopupCommand.Execute();
            }
        }

        /// <summary>
        /// 接続UseCase
        /// </summary>
        private readonly IESetupConnectionUseCase esUseCase;

        /// <summary>
        /// IP探索情報
        /// </summary>
        private readonly IESetupIPSearchInfo msIPSearch;

        /// <summary>
        /// 探索に成功したかどうか
        /// </summary>
        private bool isSearchSuccess;

        /// <summary>
        /// 非対応機種が検出されたかどうか
        /// </summary>
        private bool isPopupNeeded_unsupport;

        /// <summary>
        /// IP探索完了後に見つかったﾌﾟﾘﾝﾀ(かつ一致した奴)の結合台数がおかしい場合
        /// </summary>
        private bool isPopupNeeded_composite;
    }
}
