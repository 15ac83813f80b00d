using System.Collections.Generic;
using System.Linq;
using Selnevel.EP.Setup.Core.Properties;
using Selnevel.EP.Setup.Core.Services;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Net.Cnwidif;
using Selnevel.IJ.Setup.Net.Cnwidsd;
using Selnevel.IJ.Setup.Net.Cnwidsd.Properties;
using Selnevel.IJ.Setup.Net.Cnwidss;
using Selnevel.IJ.Setup.Net.Cnwwapi;
using Xunit;

namespace Wrappers.Tests
{
    /// <summary>
    /// The cableless setup of the connection job (J26) through EPCablelessSetupService and the
    /// cnwidif, cnwidss and cnwwapi wrappers over the stand-ins: the PC's Wi-Fi finds the printer's
    /// setup access point, joins it, has the printer search the access points it sees, sends it
    /// the home network and its password, and goes back home, where the LAN search finds it.
    /// </summary>
    public class CablelessSetupTests
    {
        private const string World =
            "[adapter]\nindex = 5\nname = Wi-Fi\ntype = wireless\nconnected = 1\nssid = HomeNet\nmac = AABBCC000005\n\n" +
            "[ap]\nssid = HomeNet\nbssid = 102030405060\nchannel = 6\nauth = wpa2-psk\npassword = correct horse\n\n" +
            "[printer]\nmodel = LX-7000 series\nserial = CLS0012345\nmac = 001122334488\ncls = 1\ncls_ssid = Selnevel_ep_12345_LX-7000 series\n";

        /// <summary>
        /// The SSID the maker's printers give their setup access point.
        /// </summary>
        private sealed class ClsConstants : IEPCoreConstants
        {
            public string ClsSsid => "Selnevel_ep_";
        }

        [Fact]
        public void ThePrinterSentTheHomeNetworkIsFoundThereByTheLanSearch()
        {
            using (new StandInWorld(World))
            {
                EPCoreConstants.Constants = new ClsConstants();
                var nics = new List<INic>();
                var printers = new List<IPrinter>();
                var aps = new List<IAccessPoint>();
                var apsOfPrinter = new List<IAccessPoint>();
                var service = new EPCablelessSetupService(new object[] { new CnwidifWrapper(), new CnwidssWrapper(), new CnwwapiWrapper(new object[0]) })
                {
                    GetNicInfoCallBackAction = n => nics.Add(n),
                    SearchClsCallBackAction = p => printers.Add(p),
                    SearchApCallBackAction = a => aps.Add(a),
                    SearchApByPrinterCallBackAction = a => apsOfPrinter.Add(a),
                };

                Assert.True(service.SearchClsAndAps());
                var printer = (IClsPrinter)Assert.Single(printers);
                var home = Assert.Single(aps);
                Assert.True(service.InitializeCls(nics.First(n => n.NicType == NicType.Wifi), home, printer));
                Assert.True(service.ConnectApToCLSPrinter());
                Assert.True(service.ConnectClsPrinter());
                Assert.True(service.FullApSearch());
                home.EnteredPassword = "correct horse";
                Assert.Equal(CLSProcessResult.SendApInfoSuccess, service.SendInfraInfoToPrinter(home, Assert.Single(apsOfPrinter)));
                Assert.Equal(CLSDisconnectResult.ReconnectApSuccess, service.DisconnectClsAndReconnectAp());

                var found = new List<string>();
                var search = new SnmpLanSearchService(new object[] { new CnwidsdWrapper(new object[] { PrinterSearchType.EPOnly }) })
                {
                    SearchCallBackAction = p => found.Add(p.SerialNumber),
                };
                Assert.True(search.SearchWifiInfraPrintersAsync().Result);
                Assert.Equal(new[] { "CLS0012345" }, found);
            }
        }

        [Fact]
        public void ThePcJoinsAnAccessPointOnlyWithItsPassword()
        {
            using (new StandInWorld(World))
            {
                var cnwidif = new CnwidifWrapper();

                Assert.Equal(CnwidifError.CNWIDIF_ERROR_CODE_OTHER, cnwidif.ConnectAp(5, "HomeNet", null, "wrong horse", true));
                Assert.Equal(CnwidifError.CNWIDIF_ERROR_CODE_SUCCESS, cnwidif.ConnectAp(5, "HomeNet", null, "correct horse", true));
            }
        }
    }
}
