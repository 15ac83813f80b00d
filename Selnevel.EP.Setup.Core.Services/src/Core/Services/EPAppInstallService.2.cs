/*
 * Runs the ESP setup program to install or remove the ESP application, then records the outcome in
 * the shared IInstaller storage. InstallESP first checks that Setup.exe exists in the installer's
 * ExePath folder, and for an install also Setup.msi. It builds the command-line arguments, runs
 * and waits for the process through ExecuteEspCommandLine, then writes an installer record built
 * by EPInstallerFactory, either replacing the "LESP" entry or adding one. Once the process has
 * been started, the record is written whether or not the process succeeded.
 */
using Selnevel.EP.Setup.Core.CoreObjects.EspAppInfos.Updaters;
using Selnevel.EP.Setup.Core.CoreObjects.Installers.Updaters;
using Selnevel.EP.Setup.Core.Factories;
using Selnevel.EP.Setup.Core.Properties;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Core.Constants;
using Selnevel.IJ.Common.Utility;
using Selnevel.EP.Setup.Core.CoreObjects.XMLInfos.Updaters;
using Selnevel.EP.Setup.Core.Updaters;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.EP.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Common.Core.StandardConstants;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Common.Core.Constants.Paths;
using Selnevel.EP.Setup.Core.IUpdaters;
using Selnevel.IJ.Setup.Core.IXmlLoaders;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;

namespace Selnevel.EP.Setup.Core.Services
{
    public class EPAppInstallService : ServiceBase, IEPAppInstallService
    {
        #region Private Fields

        /// <summary>
        /// Install arguments; {0} receives the full, quoted Setup.msi path, so a folder D gives "
        /// /PAT:E /i:"D\Setup.msi"".
        /// </summary>
        private readonly string installArguments = " /PAT:E /i:\"{0}\"";

        private readonly string unInstallArguments = " /x";

        private readonly string setupExe = "Setup.exe";

        private readonly string setupMsi = "Setup.msi";

        /// <summary>
        /// Picks which stored installer record to overwrite: the one whose AppID is "LESP".
        /// </summary>
        private readonly Func<IInstaller, bool> isESPAppID = value => value.AppID == "LESP";

        #endregion Private Fields

        #region Public Constructors

        public EPAppInstallService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        public bool InstallESP(IAppInstaller installer, bool agreeIntallPESP)
        {
            // 引数チェック
            if (installer == null)
            {
                throw new ArgumentNullException(nameof(installer));
            }

            // ExePath is used as a folder here, and Setup.exe is joined onto it.
            var setupExePath = Path.Combine(installer.ExePath, this.setupExe);
            if (!this.IsExistFile(setupExePath))
            {
                return false;
            }

            string execOption;

            // ESPインストールをする
            if (agreeIntallPESP)
            {
                var setupMsiPath = Path.Combine(installer.ExePath, this.setupMsi);
                if (!this.IsExistFile(setupMsiPath))
                {
                    return false;
                }
                // InvariantCulture keeps the argument text independent of the user's locale.
                execOption = string.Format(CultureInfo.InvariantCulture, this.installArguments, setupMsiPath);
            }
            else
            {
                // Without consent no Setup.msi is needed; the same Setup.exe runs with only the
                // removal switch.
                execOption = this.unInstallArguments;
            }

            int exitCode;

            // ESPインストールを実行する
            var isInstalled = this.ExecuteEspCommandLine(setupExePath, execOption, out exitCode, CnwwapiDefine.ProcessTimeoutInfinite);

            // The record is built and stored even when the process failed, and its IsNeedReboot is
            // always cleared.
            var espInstaller = this.CreateInstallerInfo(installer);
            espInstaller.IsNeedReboot = false;

            // 上書きに失敗した場合、追加する
            if (!StorageFactory.GetSharedInstance<IInstaller>().Update(isESPAppID, espInstaller))
            {
                // When Update reports that it did not overwrite a matching LESP record, a new
                // record is appended instead.
                StorageFactory.GetSharedInstance<IInstaller>().Add(espInstaller);
            }

            // The result reflects only the process outcome, not the storage write.
            return isInstalled;
        }

        public IAppInstaller CreateAppInstallerInfo()
        {
            return EPInstallerFactory.CreateAppInstallerInfo();
        }
        #endregion Public Methods

        #region Private Methods
        private bool IsExistFile(string path)
        {
            if (File.Exists(path))
            {
                return true;
            }

            return false;
        }

        private bool ExecuteEspCommandLine(string fileName, string arguments, out int exitCode, uint timeout)
        {
            // The process starts hidden, and the using block disposes the Process object after its
            // exit code has been read.
            using (var process = Process.Start(new ProcessStartInfo() { Verb = "RunAs", FileName = fileName, Arguments = arguments, CreateNoWindow = true, UseShellExecute = false }))
            {
                // タイムアウト時定
                var isFinish = process.WaitForExit((int)timeout);

                exitCode = process.ExitCode;

                // Success needs both that the process finished within the timeout and that its
                // exit code is 0.
                return (isFinish == true && exitCode == 0);
            }
        }

        private IInstaller CreateInstallerInfo(IInstaller installer)
        {
            return EPInstallerFactory.CreateInstallerInfo(installer);
        }

        #endregion Private Methods
    }
}
