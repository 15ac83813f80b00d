/*
 * Contract for post-install extras: desktop shortcuts, the RUI shortcut and website, and whether a
 * reboot notice must be shown.
 */
namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    public interface IESetupAddonPreparationUseCase
    {
        /// <summary>
        /// デスクトップにショートカット作成
        /// </summary>
        void CreateDesktopShortcut();

        /// <summary>
        /// RUIのデスクトップにショートカット作成
        /// </summary>
        void CreateRUIDesktopShortcut();
        /// <summary>
        /// Reports whether the RUI shortcut option is available.
        /// </summary>
        bool IsAvailableCreateRUIShortcutSetting();
        void OpenRUIWebsite();

        /// <summary>
        /// 再起動通知を表示が必要か確認
        /// </summary>
        /// <returns>再起動通知を表示が必要か</returns>
        bool IsNeedReboot();
    }
}
