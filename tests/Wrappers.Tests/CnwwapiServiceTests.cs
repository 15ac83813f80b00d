using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Net.Cnwwapi;
using Selnevel.IJ.Setup.Net.Cnwwapi.Properties;
using Xunit;

namespace Wrappers.Tests
{
    /// <summary>
    /// The services the jobs call, through CnwwapiWrapper and its stand-in: the consent registry
    /// (J11), the firewall rule (J8), the help links (J36), the default printer and the test page
    /// (J34).
    /// </summary>
    public class CnwwapiServiceTests
    {
        private const string Queue = "Selnevel LX-7000 series";

        private static object[] Wrappers() => new object[] { new CnwwapiWrapper(new object[] { LoginUserAccountType.Admin }) };

        [Fact]
        public void TheConsentIsSavedWhereWindowsProgramsReadTheRegistry()
        {
            using (new StandInWorld())
            {
                var service = new AppInfoRegisterService(Wrappers());
                try
                {
                    service.SaveSendInfoAgree("3", true, false);

                    using (var key = Registry.CurrentUser.OpenSubKey(CoreConstants.RegistryKeyForSendInfoAgree))
                    {
                        Assert.Equal(1, key.GetValue("SERVICE"));
                        Assert.Equal(0, key.GetValue("ANALYSIS"));
                    }

                    service.GetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_SERVICE, out uint agreed);
                    Assert.Equal(1u, agreed);
                }
                finally
                {
                    Registry.CurrentUser.DeleteSubKeyTree(CoreConstants.RegistryKeyForSendInfoAgree, false);
                }
            }
        }

        [Fact]
        public void TheFirewallRuleIsAddedAtWelcomeAndRemovedAtTheEnd()
        {
            using (var world = new StandInWorld())
            {
                var service = new AppInfoRegisterService(Wrappers());

                Assert.True(service.RegistFirewallUnblock("/usr/bin/ESetup.exe", "Master Setup"));
                Assert.Contains("Master Setup\t/usr/bin/ESetup.exe", File.ReadAllText(world.PathOf("firewall.txt")));

                Assert.True(service.UnregistFirewallUnblock("/usr/bin/ESetup.exe", "Master Setup"));
                Assert.DoesNotContain("Master Setup", File.ReadAllText(world.PathOf("firewall.txt")));
            }
        }

        [Fact]
        public void AHelpLinkOpensInTheDefaultBrowser()
        {
            using (var world = new StandInWorld())
            {
                const string url = "https://go.manual.example/?rid=42";

                new WebManualService(Wrappers()).OpenWebManualViaBrowser(url);

                // The browser is started without waiting for it.
                string log = world.PathOf("browser.log");
                for (int i = 0; i < 100 && !File.Exists(log); i++)
                {
                    Thread.Sleep(50);
                }

                Assert.Equal(new[] { url }, File.ReadAllLines(log));
            }
        }

        [Fact]
        public void TheNewQueueBecomesTheDefaultAndPrintsTheTestPage()
        {
            using (var world = new StandInWorld())
            {
                world.AddQueue(Queue, "USB001");
                var defaultPrinter = new DefaultPrinterService(Wrappers());
                var testPrint = new TestPrintService(Wrappers());

                Assert.True(defaultPrinter.IsLegacyDefaultPrinterMode());
                Assert.Equal(string.Empty, defaultPrinter.GetDefaultPrinter());
                defaultPrinter.SetAsDefaultPrinter(Queue);
                Assert.Equal(Queue, defaultPrinter.GetDefaultPrinter());

                Assert.True(testPrint.SendTestPrintData(Queue));
                Assert.False(testPrint.SendTestPrintData("Selnevel LX-5000 series"));
                Assert.Single(Directory.GetFiles(world.PathOf(Path.Combine("queues", Queue)), "job-*"));
            }
        }
    }
}
