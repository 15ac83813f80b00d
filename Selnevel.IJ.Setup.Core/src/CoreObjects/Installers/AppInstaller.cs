/*
 * Holds the input and outcome of one application install: ID, path, device, region and residence
 * strings defaulting to empty, language IDs, and success and reboot flags.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Installers
{
    internal class AppInstaller : IAppInstaller
    {
        public string AppID { get; set; } = string.Empty;

        public string ExePath { get; set; } = string.Empty;

        public string DeviceName { get; set; } = string.Empty;

        public string DeviceID { get; set; } = string.Empty;

        public string Region { get; set; } = string.Empty;

        public string Residence { get; set; } = string.Empty;

        /// <summary>
        /// Primary and sub language IDs are kept as separate values; both are zero until set.
        /// </summary>
        public uint PrimaryLangID { get; set; }

        public uint SubLangID { get; set; }

        public bool IsSuccess { get; set; }

        public bool IsNeedReboot { get; set; }

        /// <summary>
        /// Returns a fresh default instance typed as the interface.
        /// </summary>
        internal static IAppInstaller CreateAppInstallerInfo()
        {
            return new AppInstaller();
        }
    }
}
