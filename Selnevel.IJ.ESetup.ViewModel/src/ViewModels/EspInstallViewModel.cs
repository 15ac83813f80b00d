/*
 * Step 1 automatic setup screen. The startup process installs ESP through the base's MsUseCase.
 * The navigation handler then either shows the certificate error popup or moves on automatically.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>接続ガイドStep １「自動で設定」を管理するクラス</summary>
    public class EspInstallViewModel : EspInstallViewModelBase
    {
        /// <summary>
        /// This carries the install outcome from the startup process to OnNavigatedAsync. It is set
        /// only for ESPInstallResult.CertError.
        /// </summary>
        private bool isCertError;

        #region コンストラクタ・初期化処理

        public EspInstallViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            this.StartupProcess = () =>
            {
                var result = this.MsUseCase.InstallESP();

                if(result == ESPInstallResult.CertError)
                {
                    this.isCertError = true;
                }
                // Success is returned for every install result, so a certificate error reaches the
                // user through the popup rather than through the process result.
                return ViewProcessResult.Success;
            };
        }

        #endregion

        #region ILifeCycle

        /// <inheritdoc/>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            if(this.isCertError)
            {
                this.ShowCertErrorConfirmPopupCommand.Execute();
            }
            else
            {
                // ページ遷移後に自動で遷移
                this.AutoNavigateCommand.Execute();
            }
        }
        #endregion
    }
}
