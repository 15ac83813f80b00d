/*
 * Base for ESP install screens. It fetches the preparation use case once into a get-only property
 * for subclasses, then advances automatically after navigation. Because the caller path is
 * forwarded, a derived constructor's file path reaches the base.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// ESP用インストール画面ViewModel基底
    /// </summary>
    public abstract class EspInstallViewModelBase : ESetupViewModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">画面引数</param>
        /// <param name="caller">呼出元のパス</param>
        public EspInstallViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null) : base(objectArgs,
            SkipBackState.Skip, caller)
        {
            this.MsUseCase = ExtractAppUseCase<IESetupMyPreparationUseCase>();
        }

        /// <summary>
        /// ESUseCaseのプロパティ
        /// </summary>
        protected IESetupMyPreparationUseCase MsUseCase { get; }

        /// <summary>
        /// OnNavigatedAsync
        /// </summary>
        /// <returns>遷移完了通知</returns>
        public override async Task OnNavigatedAsync()
        {
            // Awaited first so base navigation handling finishes before auto-navigation fires;
            // after ConfigureAwait(false), Execute may run off the captured context.
            await base.OnNavigatedAsync().ConfigureAwait(false);
            AutoNavigateCommand.Execute();
        }
    }
}
