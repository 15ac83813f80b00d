/*
 * Base for network printer search screens. It takes the connection use case for subclasses and
 * starts auto-navigation as soon as the screen has been navigated to. The actual search work runs
 * in subclass code through MsConnectionUseCase; this class only ensures the screen moves on by
 * itself once the base navigation handling has completed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using SE = Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common
{
    /// <summary>
    /// ネットワークプリンターを検索する画面のViewModelの基底クラスです。
    /// </summary>
    public class SearchNetworkPrinterViewModelBase : ESetupViewModelBase
    {
        public SearchNetworkPrinterViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null)
            : base(objectArgs, SkipBackState.SkipOnce, caller)
        {
            MsConnectionUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();
        }

        /// <summary>
        /// モデルの接続処理を取得します。
        /// </summary>
        protected IESetupConnectionUseCase MsConnectionUseCase { get; }

        /// <summary>
        /// ナビゲート開始時の処理を呼び出します。
        /// </summary>
        /// <returns>処理結果</returns>
        public override async Task OnNavigatedAsync()
        {
            // The base navigation handling completes first, and auto-navigation is triggered only
            // afterwards.
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // 自動ナビゲートを起動する。
            this.AutoNavigateCommand.Execute();
        }
    }
}
