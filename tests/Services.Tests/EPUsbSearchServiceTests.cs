/*
 * Builds the search over three answered wrappers and checks two outcomes. The device query returns
 * a chosen number of devices and succeeds only when asked for "Selnevel". Port enumeration lists
 * LPT1 and USB001. The device-ID read succeeds only after the port has been set to USB001. With no
 * device the search fails before the ports are enumerated. With one device a single printer is
 * reported, named by the model in its ID string.
 */
using System;
using System.Collections.Generic;
using Selnevel.EP.Setup.Core.Services;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Xunit;

namespace Services.Tests
{
    /// <summary>
    /// The USB search of the connection flow (J16, J24): the device query decides whether the
    /// USB ports are read, and each port's IEEE-1284 device ID names the printer.
    /// </summary>
    public class EPUsbSearchServiceTests
    {
        /// <summary>
        /// The number controls how many devices the query puts in its result list; the out argument
        /// exposes the port wrapper's record of calls.
        /// </summary>
        private static EPUsbSearchService Service(int selnevelDevicesOnBus, out Fake<ICnwwapiWrapper> cnwwapi)
        {
            var device = Fake<ICnwiiusConnectDeviceInfo>.Create(new Dictionary<string, Func<object[], object>>());
            var cnwiius = Fake<ICnwiiusWrapper>.Create(new Dictionary<string, Func<object[], object>>
            {
                ["QueryDeviceList"] = a =>
                {
                    // Fills the query's out list with the same device object repeated the
                    // requested number of times, e.g. 0 gives an empty list.
                    var devices = new List<ICnwiiusConnectDeviceInfo>();
                    for (int i = 0; i < selnevelDevicesOnBus; i++)
                    {
                        devices.Add(device);
                    }

                    a[2] = devices;
                    // Fails for any vendor string other than "Selnevel", so the service must pass
                    // exactly that name as the second argument.
                    return (string)a[1] == "Selnevel" ? CnwiiusError.CNWIIUS_ERROR_SUCCESS : CnwiiusError.CNWIIUS_ERROR_FATAL;
                },
            });
            var wapi = Fake<ICnwwapiWrapper>.Create(new Dictionary<string, Func<object[], object>>
            {
                ["CnwwapiEnumPorts"] = a =>
                {
                    // Two ports, so the search has one port that answers and one that doesn't.
                    a[0] = new List<string> { "LPT1", "USB001" };
                    return true;
                },
            }, out cnwwapi);
            // Shared by the two closures below: Pu3SetPortName stores the port and Pu3GetDeviceID
            // reads it, so a device ID only succeeds when the port is set before the read.
            string portOfPu3 = null;
            var cnmpu3 = Fake<ICnmpu3Wrapper>.Create(new Dictionary<string, Func<object[], object>>
            {
                ["Pu3Open"] = a => new IntPtr(7),
                ["Pu3SetUrl"] = a => Cnmpu3Error.CNMPU3_ERR_SUCCESS,
                ["Pu3SetPortName"] = a =>
                {
                    portOfPu3 = (string)a[1];
                    return Cnmpu3Error.CNMPU3_ERR_SUCCESS;
                },
                ["Pu3GetDeviceID"] = a =>
                {
                    // Every port gets the same ID string, but LPT1 returns NOCONTENT, so only
                    // USB001 can produce a printer.
                    a[1] = "MFG:Selnevel;CMD:ESCPL2;MDL:PX-M5041F;CLS:PRINTER;";
                    return portOfPu3 == "USB001" ? Cnmpu3Error.CNMPU3_ERR_SUCCESS : Cnmpu3Error.CNMPU3_ERR_NOCONTENT;
                },
            });
            return new EPUsbSearchService(new object[] { cnwiius, wapi, cnmpu3 });
        }

        [Fact]
        public void WithNoSelnevelDeviceOnTheBusTheSearchEndsBeforeReadingPorts()
        {
            var service = Service(0, out var cnwwapi);
            // Reporting any printer throws, so this test fails if the search calls back at all.
            service.SearchCallBackAction = p => throw new InvalidOperationException("no printer expected");

            Assert.False(service.SearchUsbPrinters());
            // Calls records every method name invoked on the port wrapper, so the missing name
            // shows that the ports were never enumerated.
            Assert.DoesNotContain("CnwwapiEnumPorts", cnwwapi.Calls);
        }

        [Fact]
        public void APrinterAnsweringOnAUsbPortIsReportedWithItsModelName()
        {
            var found = new List<IPrinter>();
            var service = Service(1, out _);
            service.SearchCallBackAction = found.Add;

            Assert.True(service.SearchUsbPrinters());

            var printer = Assert.Single(found);
            // The DeviceID is the MDL value taken from the ID string, not the whole string.
            Assert.Equal("PX-M5041F", printer.DeviceID);
            // The port is the one that answered, USB001, not LPT1, which was listed first.
            Assert.Equal("USB001", ((IUsbPrinter)printer).PortName);
        }
    }
}
