/*
 * Checks the EP printer factory. It builds a cableless printer from a setup SSID and the supported
 * model list, replacing the model read from the SSID with a supported name that begins with it.
 * That printer is then compared with printers found on the network, and two USB printers are
 * compared with each other.
 */
using System.Collections.Generic;
using Selnevel.EP.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// The EP printers the cableless and USB searches make: the model read from a setup SSID is
    /// widened to the supported model it begins, and finds are matched as the EP rules say.
    /// </summary>
    public class EPPrinterTests
    {
        /// <summary>
        /// "TS 5300" holds a space, so a model read as TS5300 does not begin it and stays as read.
        /// </summary>
        private static readonly List<string> Supported = new List<string> { "TS8300 series", "TS 5300" };

        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every test.
        /// </summary>
        public EPPrinterTests()
        {
            TestConstants.Install();
        }

        private static IPrinter Cableless(string ssid, List<string> supported)
            => EPPrinterFactory.CreateClsPrinter(AccessPointFactory.CreateAccessPoint(new ScannedAp { SsidStr = ssid }, null, null, null), supported);

        /// <summary>
        /// TS83 begins "TS8300 series" and is widened to it; TS5300 and G600 begin no supported
        /// name and are kept as read.
        /// </summary>
        [Theory]
        [InlineData("Selnevel_ep_34567_TS83", "TS8300 series")]
        [InlineData("Selnevel_ep_34567_TS5300", "TS5300")]
        [InlineData("Selnevel_ep_34567_G600", "G600")]
        public void CablelessPrinter_ModelIsWidenedToTheSupportedOne(string ssid, string deviceID)
        {
            Assert.Equal(deviceID, Cableless(ssid, Supported).DeviceID);
        }

        [Fact]
        public void CablelessPrinter_WithoutSupportedList_IsNotMade()
        {
            // Without a supported list, no cableless printer is made at all.
            Assert.Null(Cableless("Selnevel_ep_34567_TS83", null));
        }

        [Fact]
        public void CablelessPrinter_IsNeverTheSameAsAnIPv6Find()
        {
            var cableless = Cableless("Selnevel_ep_34567_TS8300", Supported);
            var found = new FoundPrinter { ModelName = "TS8300 series", SerialNumberStr = "AB1234567", CurrentConnectMode = 5 };

            // The find's serial ends in the SSID's 34567 and its model matches the widened one, so
            // at the default IPv4 address it is the same printer.
            Assert.True(cableless.IsSamePrinter(PrinterFactory.CreateInfraPrinter(found)));
            found.IpAddressStr = "2001:db8::10";
            // Only the address changed, to IPv6, and that alone makes the finds differ.
            Assert.False(cableless.IsSamePrinter(PrinterFactory.CreateInfraPrinter(found)));
        }

        [Fact]
        public void UsbPrinterWithoutSerial_IsToldApartByItsPort()
        {
            // With no serial, an empty and a null serial count the same and the port decides.
            var onPort1 = EPPrinterFactory.CreateUsbPrinter("TS8300 series", string.Empty, "USB001");

            Assert.True(onPort1.IsSamePrinter(EPPrinterFactory.CreateUsbPrinter("TS8300 series", null, "USB001")));
            Assert.False(onPort1.IsSamePrinter(EPPrinterFactory.CreateUsbPrinter("TS8300 series", string.Empty, "USB002")));
        }
    }
}
