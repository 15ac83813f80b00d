/*
 * Builds an install record from another installer, copying only its ID and executable path; the
 * success and reboot flags start false.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Installers
{
    internal class Installer : IInstaller
    {
        /// <summary>
        /// Reads the argument's properties directly, so a null installer throws here.
        /// </summary>
        public Installer(IInstaller installer)
        {
            this.AppID = installer.AppID;
            this.ExePath = installer.ExePath;
        }

        public string AppID { get; set; }

        public string ExePath { get; set; }

        public bool IsSuccess { get; set; }

        public bool IsNeedReboot { get; set; }

        /// <summary>
        /// Wraps the copy constructor and returns the result typed as the interface.
        /// </summary>
        internal static IInstaller CreateInstallerInfo(IInstaller installer)
        {
            return new Installer(installer);
        }
    }
}
