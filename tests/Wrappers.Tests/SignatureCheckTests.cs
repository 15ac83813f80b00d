using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Selnevel.EP.Setup.Service.Services;
using Selnevel.IJ.ESetup.AppModel.ESetupAppModels;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Net.Cnwhdl;
using Xunit;

namespace Wrappers.Tests
{
    /// <summary>
    /// The ESP package of the common download (J9) and the signature check before its installer
    /// runs (J13): EPApplicationDLProcessService over CnwhdlWrapper, ESetupXMLCheckHandler on this
    /// machine's OS, and ESetupFileCertCheckHandler over the wintrust/crypt32 stand-in.
    /// </summary>
    public class SignatureCheckTests
    {
        private const string EspXmlUrl = "https://downloads.example/rmds/ij/ijs/app/lesp.xml";

        [Fact]
        public void TheDownloadedEspInstallerIsTrustedOnlyWhenSelnevelSignedIt()
        {
            using (var world = new StandInWorld())
            {
                var service = new EPApplicationDLProcessService(new object[] { new CnwhdlWrapper() });
                PropertyChangedEventHandler usecaseEvents = null;
                service.Initialize(new ESetupXMLCheckHandler(), null, new ESetupGetApplicationUniqueInfoHandler(), ref usecaseEvents);
                string xml = world.PathOf("LESP.xml");
                string zip = world.PathOf("LESP.exe");

                Assert.True(service.ExecuteObtainFile(EspXmlUrl, xml, new ProxyInfo()));
                Assert.True(service.ApplicationXMLParse(xml, out var appXml));
                Assert.True(service.GetAppModuleDLInfo(appXml, out string url, out _));
                Assert.True(service.ExecuteObtainFile(url, zip, new ProxyInfo()));
                string setup = Path.Combine(service.ExecuteApplicationUnZip(zip), @"64bit\Installer\Setup.exe");
                var installers = new[] { setup };

                Assert.False(ESetupFileCertCheckHandler.IsSelnevelCertificate(installers));

                File.WriteAllText(world.PathOf("world.txt"), "[signature]\nsha256 = " + Sha256(setup) + "\nsigner = Other Corp.\n");
                Assert.False(ESetupFileCertCheckHandler.IsSelnevelCertificate(installers));

                File.WriteAllText(world.PathOf("world.txt"), "[signature]\nsha256 = " + Sha256(setup) + "\nsigner = Selnevel Inc.\n");
                Assert.True(ESetupFileCertCheckHandler.IsSelnevelCertificate(installers));
            }
        }

        private static string Sha256(string path)
        {
            using (var sha = SHA256.Create())
            {
                return string.Concat(sha.ComputeHash(File.ReadAllBytes(path)).Select(b => b.ToString("x2")));
            }
        }
    }
}
