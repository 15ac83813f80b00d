/*
 * Checks PrinterFactory. Network finds become Wi-Fi, wired or direct printers by their connect
 * mode, a cableless printer is read from the serial and model parts of a setup SSID, and USB
 * printers need a name and a port. IsSamePrinter is then checked between network finds, where the
 * whole serial must match. It is also checked between a cableless printer and a network find,
 * where the last five serial characters and the model without spaces must match.
 */
using System;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// The kind of printer the searches make of what they find, and when two finds are the same
    /// printer (the search lists and the reconnection after a cableless setup rest on it).
    /// </summary>
    public class PrinterTests
    {
        public PrinterTests()
        {
            TestConstants.Install();
        }

        /// <summary>
        /// Defaults to connect mode 5, a Wi-Fi infrastructure printer, and a fixed address, so each
        /// test sets only what it varies.
        /// </summary>
        private static IPrinter Network(string model, string serial, int connectMode = 5, string ip = "192.0.2.10")
            => PrinterFactory.CreateInfraPrinter(new FoundPrinter { ModelName = model, SerialNumberStr = serial, CurrentConnectMode = connectMode, IpAddressStr = ip });

        private static IPrinter Cableless(string ssid)
            => PrinterFactory.CreateClsPrinter(AccessPointFactory.CreateAccessPoint(new ScannedAp { SsidStr = ssid }, null, null, null));

        /// <summary>
        /// Mode 4 and an empty model give no printer.
        /// </summary>
        [Theory]
        [InlineData("TS8300", 5, typeof(IWifiInfraPrinter))]
        [InlineData("TS8300", 3, typeof(IWiredInfraPrinter))]
        [InlineData("TS8300", 6, typeof(IDirectPrinter))]
        [InlineData("TS8300", 4, null)]
        [InlineData("", 5, null)]
        public void NetworkPrinter_KindFollowsTheConnectMode(string model, int connectMode, Type expected)
        {
            var printer = Network(model, "AB1234567", connectMode);

            if (expected == null)
            {
                Assert.Null(printer);
            }
            else
            {
                Assert.IsAssignableFrom(expected, printer);
            }
        }

        /// <summary>
        /// The model is everything after the serial part, with underscores and spaces kept. The
        /// part Setup gives an empty last five, while an empty serial part or a non-setup SSID
        /// gives no cableless printer.
        /// </summary>
        [Theory]
        [InlineData("Selnevel_ep_34567_TS8300", "TS8300", "34567")]
        [InlineData("Selnevel_ep_Setup_TS_83 00", "TS_83 00", "")]
        [InlineData("HomeWifi", null, null)]
        [InlineData("Selnevel_ep__TS8300", null, null)]
        public void CablelessPrinter_IsReadFromTheSetupSsid(string ssid, string deviceID, string last5)
        {
            var printer = Cableless(ssid) as IClsPrinter;

            Assert.Equal(deviceID, printer?.DeviceID);
            Assert.Equal(last5, printer?.Last5ofSerial);
        }

        [Fact]
        public void SamePrinter_AcrossKindsByLastFiveOfSerial_WithinNetworkByWholeSerial()
        {
            var cableless = Cableless("Selnevel_ep_34567_TS 8300");

            // Once the cableless printer joins the Wi-Fi, the search finds it as an infrastructure
            // printer; the model is compared without spaces.
            Assert.True(cableless.IsSamePrinter(Network("TS8300", "AB1234567")));
            // Same model, but the serial ends in 99999, not 34567.
            Assert.False(cableless.IsSamePrinter(Network("TS8300", "AB1299999")));
            // The serial matches but the model differs.
            Assert.False(cableless.IsSamePrinter(Network("TS8400", "AB1234567")));
            // Wired and Wi-Fi finds with the same whole serial are one printer.
            Assert.True(Network("TS8300", "AB1234567", 3).IsSamePrinter(Network("TS8300", "AB1234567", 5)));
            // Same last five characters but a different whole serial, so these two network finds
            // differ.
            Assert.False(Network("TS8300", "AB1234567").IsSamePrinter(Network("TS8300", "XY1234567")));
        }

        [Fact]
        public void UsbPrinter_NeedsNameAndPort()
        {
            // The serial may be empty; the name and the port may not.
            Assert.NotNull(PrinterFactory.CreateUsbPrinter("TS8300 series", string.Empty, "USB001"));
            Assert.Null(PrinterFactory.CreateUsbPrinter("TS8300 series", "AB1234567", string.Empty));
            Assert.Null(PrinterFactory.CreateUsbPrinter(null, "AB1234567", "USB001"));
        }
    }
}
