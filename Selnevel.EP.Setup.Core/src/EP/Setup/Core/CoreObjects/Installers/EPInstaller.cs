/*
 * Copies the identity of an existing installer into a new record for another run. The constructor
 * takes AppID and ExePath from the given installer, and the success and reboot flags start false.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

namespace Selnevel.EP.Setup.Core.CoreObjects.Installers
{
    internal class EPInstaller : IInstaller
    {
        #region Constructors
        /// <summary>
        /// A null installer throws NullReferenceException, because both properties are read without
        /// a check.
        /// </summary>
        public EPInstaller(IInstaller installer)
        {
            AppID = installer.AppID;
            ExePath = installer.ExePath;
        }
        #endregion

        #region Properties
        public string AppID { get; set; }

        public string ExePath { get; set; }

        public bool IsSuccess { get; set; } = false;

        public bool IsNeedReboot { get; set; } = false;
        #endregion

        #region Static methods
        internal static IInstaller CreateInstallerInfo(IInstaller installer)
        {
            return new EPInstaller(installer);
        }
        #endregion
    }
}
