using System.Collections.Generic;
using System.Linq;
using System.Net;
using Selnevel.EP.Setup.Core.Services;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Net.Cnmpu3;
using Selnevel.IJ.Setup.Net.Cnwidsd;
using Selnevel.IJ.Setup.Net.Cnwidsd.Properties;
using Selnevel.IJ.Setup.Net.Cnwiius;
using Selnevel.IJ.Setup.Net.Cnwwapi;
using Xunit;

namespace Wrappers.Tests
{
    /// <summary>
    /// The printer searches of the connection job (J19, J20, J21): the LAN search through
    /// SnmpLanSearchService and CnwidsdWrapper, the USB search through EPUsbSearchService,
    /// CnwiiusWrapper, CnwwapiWrapper and Cnmpu3Wrapper, over the stand-in world's printers.
    /// </summary>
    public class PrinterSearchTests
    {
        [Fact]
        public void TheLanSearchFindsThePrintersOnThePcsNetwork()
        {
            using (new StandInWorld(
                "[adapter]\nindex = 2\ntype = wired\nconnected = 1\nssid = HomeNet\n\n" +
                "[printer]\nmodel = LX-7000 series\nserial = WIRED00001\nip = 192.0.2.10\nmac = 001122334401\nconnection = wired\n\n" +
                "[printer]\nmodel = LX-7000 series\nserial = WIFI000002\nip = 192.0.2.11\nmac = 001122334402\nconnection = infra\nssid = HomeNet\n\n" +
                "[printer]\nmodel = LX-7000 series\nserial = AWAY000003\nip = 192.0.2.12\nmac = 001122334403\nconnection = infra\nssid = Neighbour\n"))
            {
                var found = new List<string>();
                var service = new SnmpLanSearchService(new object[] { new CnwidsdWrapper(new object[] { PrinterSearchType.EPOnly }) })
                {
                    SearchCallBackAction = p => found.Add(p.SerialNumber),
                };

                Assert.True(service.SearchInfraPrintersAsync().Result);
                Assert.Equal(new[] { "WIFI000002", "WIRED00001" }, found.OrderBy(s => s));
                Assert.Equal("WIFI000002", service.SearchInfraPrinterByIp(IPAddress.Parse("192.0.2.11"))?.SerialNumber);
                Assert.Null(service.SearchInfraPrinterByIp(IPAddress.Parse("192.0.2.12")));
            }
        }

        [Fact]
        public void TheUsbSearchReadsTheDeviceIdOfTheMakersPrinterOnItsPort()
        {
            using (new StandInWorld(
                "[printer]\nmodel = LX-7000 series\nserial = USB0000001\nusb_port = USB001\n" +
                "device_id = MFG:Selnevel;CMD:LIPSLX;MDL:LX-7000 series;CLS:PRINTER;\n"))
            {
                var found = new List<IUsbPrinter>();
                var service = new EPUsbSearchService(new object[] { new CnwiiusWrapper(), new Cnmpu3Wrapper(), new CnwwapiWrapper(new object[0]) })
                {
                    SearchCallBackAction = p => found.Add((IUsbPrinter)p),
                };

                Assert.True(service.SearchUsbPrinters());
                var printer = Assert.Single(found);
                Assert.Equal("USB001", printer.PortName);
                Assert.Equal("LX-7000 series", printer.DeviceID);
            }
        }

        [Fact]
        public void TheUsbSearchEndsWhenNoPrinterOfTheMakerIsPlugged()
        {
            using (new StandInWorld("[printer]\nmodel = Other 1\nusb_port = USB001\ndevice_id = MFG:Other;MDL:Other 1;\n"))
            {
                var service = new EPUsbSearchService(new object[] { new CnwiiusWrapper(), new Cnmpu3Wrapper(), new CnwwapiWrapper(new object[0]) })
                {
                    SearchCallBackAction = p => Assert.Fail("no printer of the maker is plugged"),
                };

                Assert.False(service.SearchUsbPrinters());
            }
        }
    }
}
