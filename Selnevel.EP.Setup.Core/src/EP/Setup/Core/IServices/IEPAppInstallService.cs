/*
 * Contract for installing ESP from an application installer record and for creating empty records.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

namespace Selnevel.EP.Setup.Core.IServices
{
    public interface IEPAppInstallService
    {
        bool InstallESP(IAppInstaller installer, bool agreeIntallPESP );
        IAppInstaller CreateAppInstallerInfo();
    }
}
