/*
 * Base for printer selection screens that hold the connection use case and move on by themselves:
 * once the base navigation work finishes, the automatic navigation command runs at once. It always
 * passes SkipBackState.AlwaysSkip and the caller's file path to the base class.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common {

    /// <summary>
    /// ローカル/リモート該当機種選択画面ViewModelクラスです
    /// </summary>
    public class SearchNetworkPrinterViewModelBase : ESetupViewModelBase {
        #region protected property

        protected IESetupConnectionUseCase MsConnectionUseCase { get; }

        #endregion protected property

        /// <summary>
        /// クラス　初期化
        /// </summary>
        /// <param name="objectArgs">ゼロ配列</param>
        public SearchNetworkPrinterViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null) : base(objectArgs, SkipBackState.AlwaysSkip, caller) {
            this.MsConnectionUseCase = base.ExtractAppUseCase<IESetupConnectionUseCase>();
        }

        /// <summary>
        /// 画面遷移先準備処理
        /// </summary>
        public override async Task OnNavigatedAsync() {
            // ConfigureAwait(false) does not return the continuation to the captured context, so
            // the auto-navigate call may run on a pool thread.
            await base.OnNavigatedAsync().ConfigureAwait(false);
            this.AutoNavigateCommand.Execute();
        }
    }
}
