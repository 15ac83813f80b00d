/*
 * Checks that EPDriverSetupService, given an EPCnwiimmWrapper, refuses to install a driver while
 * the driver folder has no package.txt, and succeeds once the package is written. The Installer
 * helper writes package.txt and builds the installer info. The Selection helper makes the shared
 * IESelectDriverInfo storage hold one selection pointing at the same folder. The test registers
 * the selection before calling the service, then runs InstallDriver, AfterInstallDriver and
 * TerminateInstallDriver in that order. It reads the result from both the world folder and the
 * shared IDrvInstaller storage.
 */
using System.IO;
using System.Linq;
using Selnevel.EP.Setup.Core.Factories;
using Selnevel.EP.Setup.Core.Services;
using Selnevel.EP.Setup.Net.Cnwiimm;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.ESetup.AppModel.ESetupObjects;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Xunit;

namespace Wrappers.Tests
{
    /// <summary>
    /// The driver install of the driver setup job (J28, J29) through EPDriverSetupService and
    /// EPCnwiimmWrapper, loaded through the kernel32 stand-in, over the epcnwiimm stand-in: the
    /// downloaded package installs the driver and creates the printer's queue on its port.
    /// </summary>
    public class DriverInstallTests
    {
        private static IDrvInstaller Installer(string driverFolder, string package)
        {
            // A null package writes nothing and does not even create the folder, so the install
            // sees no package.txt.
            if (package != null)
            {
                Directory.CreateDirectory(driverFolder);
                File.WriteAllText(Path.Combine(driverFolder, "package.txt"), package);
            }

            var installer = EPInstallerFactory.CreateDrvInstallerInfo();
            // ExePath is set to the folder itself, the same folder the selection's DriverPath
            // names.
            installer.ExePath = driverFolder;
            return installer;
        }

        private static IESelectDriverInfo Selection(bool showPdlDialog, string driverFolder)
        {
            var selection = new EPSelectDriverInfo(showPdlDialog) { DriverPath = driverFolder };
            // Clearing before adding leaves exactly one selection in the process-wide storage,
            // whatever earlier tests stored there.
            StorageFactory.GetSharedInstance<IESelectDriverInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<IESelectDriverInfo>().Add(selection);
            return selection;
        }

        [Fact]
        public void TheUsbPrintersQueueIsCreatedOnItsPortOnceThePackageIsThere()
        {
            using (var world = new StandInWorld("[printer]\nmodel = LX-7000 series\nusb_port = USB001\n"))
            {
                string driver = world.PathOf("Driver");
                Selection(false, driver);
                var printer = EPPrinterFactory.CreateUsbPrinter("LX-7000 series", "LX-7000 series", "USB001");
                var service = new EPDriverSetupService(new object[] { new EPCnwiimmWrapper() });

                // At this point world.PathOf("Driver") has never been created, so the install must
                // report failure.
                Assert.False(service.InstallDriver(Installer(driver, null), printer));

                // The queue name and reboot flag written here are what the last three assertions
                // expect to find again.
                var installer = Installer(driver, "model = LX-7000 series\nqueue = Selnevel LX-7000 series\nreboot = 1\n");
                Assert.True(service.InstallDriver(installer, printer));
                Assert.True(service.AfterInstallDriver(installer, printer));
                service.TerminateInstallDriver();

                // USB001 is the port from both world.txt and the printer object, written into the
                // queue's port file.
                Assert.Equal("USB001", File.ReadAllText(world.PathOf(Path.Combine("queues", "Selnevel LX-7000 series", "port"))));
                // Last() takes the newest entry of the shared storage, the one this install added.
                var result = StorageFactory.GetSharedInstance<IDrvInstaller>().ListAllAsReadOnly().Last();
                Assert.Equal("Selnevel LX-7000 series", result.PrinterName);
                Assert.True(result.IsNeedReboot);
            }
        }
    }
}
