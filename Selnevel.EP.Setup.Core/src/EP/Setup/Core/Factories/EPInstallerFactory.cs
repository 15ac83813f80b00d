/*
 * Public entry points for getting installer objects from outside the assembly, since the installer
 * classes are internal. Each method forwards to the matching class's static creator and returns
 * the object through its interface.
 */
using Selnevel.EP.Setup.Core.CoreObjects.Installers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

namespace Selnevel.EP.Setup.Core.Factories
{
    public static class EPInstallerFactory
    {
        public static IAppInstaller CreateAppInstallerInfo()
            => EPAppInstaller.CreateAppInstallerInfo();

        public static IInstaller CreateInstallerInfo(IInstaller installer)
            => EPInstaller.CreateInstallerInfo(installer);

        public static IDrvInstaller CreateDrvInstallerInfo()
            => EPDrvInstaller.CreateDrvInstallerInfo();
    }
}
