/*
 * Holds the inputs and outcome of one application install: identifiers, path, device, region,
 * residence and language IDs go in, and IsSuccess and IsNeedReboot start false for the installer
 * to set. Outside this assembly, instances come through EPInstallerFactory, which forwards to the
 * static creator below.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

namespace Selnevel.EP.Setup.Core.CoreObjects.Installers
{
    internal class EPAppInstaller : IAppInstaller
    {
        #region Properties
        public string AppID { get; set; } = string.Empty;

        public string ExePath { get; set; } = string.Empty;

        public string DeviceName { get; set; } = string.Empty;

        public string DeviceID { get; set; } = string.Empty;

        public string Region { get; set; } = string.Empty;

        public string Residence { get; set; } = string.Empty;

        public uint PrimaryLangID { get; set; } = 0;

        public uint SubLangID { get; set; } = 0;

        public bool IsSuccess { get; set; } = false;

        public bool IsNeedReboot { get; set; } = false;
        #endregion

        #region Static methods
        /// <summary>
        /// Returns a fresh instance with every string empty and every number and flag at zero or
        /// false, so no values carry over between runs.
        /// </summary>
        internal static IAppInstaller CreateAppInstallerInfo()
        {
            return new EPAppInstaller();
        }
        #endregion
    }
}
