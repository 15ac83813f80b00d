using Selnevel.IJ.Setup.Core.CoreObjects.Installers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

namespace Selnevel.IJ.Setup.Core.Factories
{
    /// <summary>
    /// インストーラのインスタンス作成クラス
    /// </summary>
    internal static class InstallerFactory
    {
        #region メソッド

        /// <summary>
        /// インストール情報のオブジェクトを作成する。
        /// </summary>
        /// <returns>インストール情報のオブジェクト</returns>
        internal static IAppInstaller CreateAppInstallerInfo() => AppInstaller.CreateAppInstallerInfo();

        /// <summary>
        /// インストーラのオブジェクトを作成する。
        /// </summary>
        /// <returns>Installerオブジェクト</returns>
        internal static IInstaller CreateInstallerInfo(IInstaller installer)
                => Installer.CreateInstallerInfo(installer);
        #endregion //メソッド
    }
}
