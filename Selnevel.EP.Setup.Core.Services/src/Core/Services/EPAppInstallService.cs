using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.ESetup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.EP.Setup.Core.IServices;
using Selnevel.EP.Setup.Core.Factories;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Selnevel.EP.Setup.Core.Services
{
    /// <summary>
    /// EP Application install Service
    /// </summary>
    public class EPAppInstallService : ServiceBase, IEPAppInstallService
    {
        private readonly string installArguments = " /PAT:E /i:\"{0}\"";
        private readonly string unInstallArguments = " /x";
        private readonly string setupMsi = "Setup.msi";

        private readonly Func<IInstaller, bool> isESPAppID = value => value.AppID == "LESP";

        /// <summary>
        /// Initializes a new instance of the <see cref="EPAppInstallService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">dll wrapper list</param>
        public EPAppInstallService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
        }

        /// <summary>
        /// Install the specified installer.
        /// </summary>
        /// <param name="installer">Installer Object</param>
        /// <param name="agreeIntallPESP">Agree install PESP or not</param>
        /// <returns>True if success, otherwise false.</returns>
        public bool InstallESP(IAppInstaller installer, bool agreeIntallPESP)
        {
            if (installer == null)
            {
                throw new ArgumentNullException(nameof(installer));
            }

            // Check exe file from XML file exist flag.
            if (!this.IsExistFile(installer.ExePath))
            {
                return false;
            }

            string arguments = string.Empty;
            if (agreeIntallPESP)
            {
                // Install ESP App
                // Make Setup.msi Path -> Sample :  Longname\Setup.exe Shortname\Setup.exe => Longname\Setup.msi Shortname\Setup.msi
                string setupMsiPath = Path.Combine(Path.GetDirectoryName(installer.ExePath), this.setupMsi);

                // Setup.msi not exist Check.
                if (!this.IsExistFile(setupMsiPath))
                {
                    return false;
                }
                
                arguments = string.Format(System.Globalization.CultureInfo.InvariantCulture, this.installArguments, setupMsiPath);
            }
            else
            {
                // UnInstall ESP App
                arguments = this.unInstallArguments;
            }

            int exitCode;
            bool exeResult = this.ExecuteEspCommandLine(installer.ExePath, arguments, out exitCode, CnwwapiDefine.ProcessTimeoutInfinite);

            // Update Installer.xml Storage
            var installerInfo = this.CreateInstallerInfo(installer);

            installerInfo.IsNeedReboot = false;

            if (!StorageFactory.GetSharedInstance<IInstaller>().Update(this.isESPAppID, installerInfo))
            {
                StorageFactory.GetSharedInstance<IInstaller>().Add(installerInfo);
            }

            return exeResult;
        }

        /// <summary>
        /// Create A installer info.
        /// </summary>
        /// <returns>Installer Object</returns>
        public IAppInstaller CreateAppInstallerInfo()
        {
            return EPInstallerFactory.CreateAppInstallerInfo();
        }

        /// <summary>
        /// Determines is exist file.
        /// </summary>
        /// <param name="path">path</param>
        /// <returns>True if success, otherwise false.</returns>
        private bool IsExistFile(string path)
        {
            if (File.Exists(path))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Execute Esp command line
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <param name="arguments">arguments</param>
        /// <param name="exitCode">exit code</param>
        /// <param name="timeout">timeout value</param>
        /// <returns>True if success, otherwise false.</returns>
        private bool ExecuteEspCommandLine(string fileName, string arguments, out int exitCode, uint timeout)
        {
            using (Process process = Process.Start(new ProcessStartInfo()
            {
                Verb = "RunAs",
                FileName = fileName,
                Arguments = arguments,
                CreateNoWindow = true,
                UseShellExecute = true
            }))
            {
                var exited = process.WaitForExit((int)timeout);
                exitCode = process.ExitCode;
                return exited && exitCode == 0;
            }
        }

        /// <summary>
        /// Creates the installer info.
        /// </summary>
        /// <param name="installer">installer object</param>
        /// <returns>Installer Object</returns>
        private IInstaller CreateInstallerInfo(IInstaller installer)
        {
            return EPInstallerFactory.CreateInstallerInfo(installer);
        }
    }
}
