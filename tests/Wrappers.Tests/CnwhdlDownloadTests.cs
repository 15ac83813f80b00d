using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using Selnevel.IJ.ESetup.AppModel.ESetupAppModels;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Net.Cnwhdl;
using Selnevel.IJ.Setup.Net.Cnwwapi;
using Selnevel.IJ.Setup.Net.Cnwwapi.Properties;
using Xunit;

namespace Wrappers.Tests
{
    /// <summary>
    /// Downloads of the jobs (J9, J10, J18, J30) through LatestProcessService, the download
    /// handler and CnwhdlWrapper, from the stand-in download server.
    /// </summary>
    public class CnwhdlDownloadTests
    {
        private const string CommonLatestUrl = "https://downloads.example/rmds/ij/ijs/cd/commonapplist_2/msu/win/0/cd_comp.xml";

        private const string EspPackageUrl = "https://downloads.example/rmds/ij/ijs/app/pkg/LESP.zip";

        private static LatestProcessService Service(params object[] wrappers)
        {
            var service = new LatestProcessService(wrappers);
            PropertyChangedEventHandler usecaseEvents = null;
            service.Initialize(null, null, new ESetupGetApplicationUniqueInfoHandler(), ref usecaseEvents);
            return service;
        }

        [Fact]
        public void TheCommonLatestListIsDownloadedAndParsed()
        {
            using (var world = new StandInWorld())
            {
                var service = Service(new CnwhdlWrapper());
                string path = world.PathOf("Latest.xml");

                Assert.Equal(DownloadResult.Success, service.ObtainFile(CommonLatestUrl, path, new ProxyInfo()));
                Assert.True(service.LatestXMLParse(path, out var latest));
                Assert.Contains(latest.AppInfoList, app => app.AppID == "LESP");
                Assert.True(service.AlreadyDownloadSize > 0);
            }
        }

        [Fact]
        public void AProxyAskingForCredentialsGetsWhatTheUserTypesWhichIsKeptForNextTime()
        {
            using (var world = new StandInWorld(
                "[proxy]\nuser = alice\npassword = s3cret\n\n[proxy_dialog]\nuser = alice\npassword = s3cret\nsave = 1\n"))
            {
                var service = Service(new CnwhdlWrapper(), new CnwwapiWrapper(new object[] { LoginUserAccountType.Admin }));
                string path = world.PathOf("Latest.xml");
                IProxyInfo typed = new ProxyInfo();
                bool isSave = false;

                Assert.Equal(DownloadResult.ProxyError, service.ObtainFile(CommonLatestUrl, path, new ProxyInfo()));
                Assert.True(service.GetProxyInfoFromUI(ref typed, ref isSave));
                Assert.True(isSave);
                Assert.Equal(DownloadResult.Success, service.ObtainFile(CommonLatestUrl, path, typed));

                service.SetProxyInfoToOS(typed);
                IProxyInfo stored = new ProxyInfo();
                service.GetProxyInfoFromOS(ref stored);
                Assert.Equal(("alice", "s3cret"), (stored.Identification, stored.Password));
            }
        }

        [Fact]
        public async Task CancelingStopsADownloadOnASlowLine()
        {
            using (var world = new StandInWorld("[network]\nbytes_per_second = 1000\n"))
            {
                var service = Service(new CnwhdlWrapper());
                string path = world.PathOf("LESP.exe");

                var download = Task.Run(() => service.ObtainFile(EspPackageUrl, path, new ProxyInfo()));
                await Task.Delay(500);
                service.IsCanceling = true;

                Assert.Equal(DownloadResult.Cancel, await download);
                Assert.False(File.Exists(path));
            }
        }
    }
}
