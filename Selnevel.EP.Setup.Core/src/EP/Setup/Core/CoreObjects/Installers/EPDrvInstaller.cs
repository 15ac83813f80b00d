/*
 * Holds the inputs and outcome of one driver install: IDs, path, language, printer name and mode
 * type, plus the success and reboot flags. AppID and ExePath start empty, but PrinterName starts
 * null and LangID starts at zero.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.EP.Setup.Core.CoreObjects.Installers
{
    internal class EPDrvInstaller : IDrvInstaller
    {
        #region Properties
        public string AppID { get; set; } = string.Empty;

        public string ExePath { get; set; } = string.Empty;

        public bool IsSuccess { get; set; } = false;

        public bool IsNeedReboot { get; set; } = false;

        public bool IsGASendAgree { get; set; }
        public uint LangID { get; set; }

        public string PrinterName { get; set; }
        public CnwiimmModeType ModeType { get; set; }
        #endregion

        #region Static methods
        /// <summary>
        /// EPInstallerFactory's driver method forwards here.
        /// </summary>
        internal static IDrvInstaller CreateDrvInstallerInfo()
        {
            return new EPDrvInstaller();
        }
        #endregion
    }
}
