/*
 * Replaces the startup step with one that calls the use case's InstallESP with false and then
 * reports the view process as completed, without checking any outcome of the install.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    ///  ESP同意しない場合の ViewModel クラス.
    /// </summary>
    public class EspInstallDisagreeViewModel : EspInstallViewModelBase
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="objectArgs">パラメータ.</param>
        public EspInstallDisagreeViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            this.StartupProcess = () =>
            {
                this.MsUseCase.InstallESP(false);

                return ViewProcessResult.Completed;
            };
        }
    }
}
