using System.IO;
using System.Linq;
using System.Net;
using Selnevel.EP.Setup.Core.Factories;
using Selnevel.EP.Setup.Core.Services;
using Selnevel.EP.Setup.Net.Cnwiimm;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.ESetup.AppModel.ESetupObjects;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Net.Cnwidsd;
using Selnevel.IJ.Setup.Net.Cnwidsd.Properties;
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
            if (package != null)
            {
                Directory.CreateDirectory(driverFolder);
                File.WriteAllText(Path.Combine(driverFolder, "package.txt"), package);
            }

            var installer = EPInstallerFactory.CreateDrvInstallerInfo();
            installer.ExePath = driverFolder;
            return installer;
        }

        private static IESelectDriverInfo Selection(bool showPdlDialog, string driverFolder)
        {
            var selection = new EPSelectDriverInfo(showPdlDialog) { DriverPath = driverFolder };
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

                Assert.False(service.InstallDriver(Installer(driver, null), printer));

                var installer = Installer(driver, "model = LX-7000 series\nqueue = Selnevel LX-7000 series\nreboot = 1\n");
                Assert.True(service.InstallDriver(installer, printer));
                Assert.True(service.AfterInstallDriver(installer, printer));
                service.TerminateInstallDriver();

                Assert.Equal("USB001", File.ReadAllText(world.PathOf(Path.Combine("queues", "Selnevel LX-7000 series", "port"))));
                var result = StorageFactory.GetSharedInstance<IDrvInstaller>().ListAllAsReadOnly().Last();
                Assert.Equal("Selnevel LX-7000 series", result.PrinterName);
                Assert.True(result.IsNeedReboot);
            }
        }

        [Fact]
        public void TheNetworkPrintersQueueGetsThePrintLanguagesPackageAndPrinterShare()
        {
            using (var world = new StandInWorld("[printer]\nmodel = LX-7000 series\nserial = NET0000001\nip = 192.0.2.40\nmac = 001122334440\npdl = 1\npdl = 3\n"))
            {
                string driver = world.PathOf("Driver");
                var installer = Installer(driver, "model = LX-7000 series\nqueue = Selnevel LX-7000 series\npdl = 1\npdl = 3\npdl = 6\ndefault_pdl = 6\n");
                var selection = Selection(true, driver);
                IPrinter printer = new SnmpLanSearchService(new object[] { new CnwidsdWrapper(new object[] { PrinterSearchType.EPOnly }) })
                    .SearchInfraPrinterByIp(IPAddress.Parse("192.0.2.40"));
                StorageFactory.GetSharedInstance<IPrinter>().Add(printer);
                var service = new EPDriverSetupService(new object[] { new EPCnwiimmWrapper() });

                Assert.NotNull(service.CreateDrvInstallerInfo());
                Assert.Equal(new[] { 1, 3 }, selection.PackagePdlList);
                Assert.Equal(1, selection.PackageDefaultPdl);

                // The app model's merge hands the shared languages on to the install.
                foreach (var pdl in selection.PackagePdlList)
                {
                    selection.SelectedPdlList.Add(pdl);
                }

                Assert.True(service.InstallDriver(installer, printer));
                service.TerminateInstallDriver();

                string queue = world.PathOf(Path.Combine("queues", "Selnevel LX-7000 series"));
                Assert.Equal("IP_192.0.2.40", File.ReadAllText(Path.Combine(queue, "port")));
                Assert.Equal("1\n3\n", File.ReadAllText(Path.Combine(queue, "pdl")));
            }
        }
    }
}
