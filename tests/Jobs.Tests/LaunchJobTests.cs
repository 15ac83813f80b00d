using System;
using System.Collections.Generic;
using System.IO;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.ESetup.AppModel.ESetupAppModels;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// Start-up and close housekeeping (J7): what Main registers before the app runs and runs
    /// in its finally block.
    /// </summary>
    public class LaunchJobTests
    {
        [Fact]
        public void AtExitTheCloseProcessesRunInTheOrderRegisteredAndClearTheDownloads()
        {
            using (var job = new Job())
            {
                // The app model's download folder (AppConstants gives the same), in the job's %APPDATA%.
                string modules = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Selnevel", "ESETUP4", "APP_MODULE");
                string package = Path.Combine(modules, "E001", "E001.exe");
                Directory.CreateDirectory(Path.GetDirectoryName(package));
                File.WriteAllText(package, "package");
                var ran = new List<string>();

                // As Main registers them before the app runs, then NormalMode its view models' cleanup.
                ESetupCloseProcesses.RegisterCloseProcess();
                AppCloseProcessor.RegistProcess(() => ran.Add(File.Exists(package) ? "cleanup with the downloads" : "cleanup"));
                AppCloseProcessor.Execute();
                AppCloseProcessor.Execute();

                Assert.Equal(new[] { "cleanup" }, ran);
                Assert.False(Directory.Exists(modules));
            }
        }

        [Fact]
        public void ACloseProcessThatFailsLeavesTheNextToRun()
        {
            var ran = new List<string>();
            AppCloseProcessor.RegistProcess(() => throw new IOException("locked"));
            AppCloseProcessor.RegistProcess(() => ran.Add("cleanup"));

            AppCloseProcessor.Execute();

            Assert.Equal(new[] { "cleanup" }, ran);
        }
    }
}
