/*
 * Concrete ESP install screen. It reuses the base class's use case and auto-navigation, and only
 * supplies a startup step that runs the installation.
 */
using System.Diagnostics.CodeAnalysis;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// ESP用インストール画面ViewModel
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "analysis disable once InvalidXmlDocComment")]
    public class EspInstallViewModel : EspInstallViewModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">画面引数</param>
        public EspInstallViewModel(object[] objectArgs) : base(objectArgs)
        {
            // The result stays Success once InstallESP returns; an exception from it propagates
            // out of the delegate.
            StartupProcess = () =>
            {
                MsUseCase.InstallESP();
                return ViewProcessResult.Success;
            };
        }
    }
}
