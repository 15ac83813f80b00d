namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// アドオン準備の処理の投影インターフェースです。
    /// </summary>
    public interface IESetupAddonPreparationUseCase
    {
        /// <summary>
        /// デスクトップショートカットを作成します。
        /// </summary>
        void CreateDesktopShortcut();

        /// <summary>
        /// RUIデスクトップショートカットを作成します。
        /// </summary>
        void CreateRUIDesktopShortcut();

        /// <summary>
        /// RUIデスクトップショートカットが作成対象かのチェックを行います。
        /// </summary>
        bool IsAvailableCreateRUIShortcutSetting();

        /// <summary>
        /// RUIのウェブサイトを開きます。
        /// </summary>
        void OpenRUIWebsite();

        /// <summary>
        /// PC再起動が必要かを取得します
        /// </summary>
        bool IsNeedReboot();
    }
}
