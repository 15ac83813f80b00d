/*
 * Runs AppInfoRegisterService over a CnwwapiWrapper created for an admin account inside a
 * StandInWorld. After each call the test reads firewall.txt to see the firewall rule added and
 * then removed.
 */
using System.IO;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Net.Cnwwapi;
using Selnevel.IJ.Setup.Net.Cnwwapi.Properties;
using Xunit;

namespace Wrappers.Tests
{
    /// <summary>
    /// The services the jobs call, through CnwwapiWrapper and its stand-in: the firewall rule (J8).
    /// </summary>
    public class CnwwapiServiceTests
    {
        /// <summary>
        /// The wrapper gets the admin account type as its only argument.
        /// </summary>
        private static object[] Wrappers() => new object[] { new CnwwapiWrapper(new object[] { LoginUserAccountType.Admin }) };

        [Fact]
        public void TheFirewallRuleIsAddedAtWelcomeAndRemovedAtTheEnd()
        {
            // The world is disposed when the using block ends.
            using (var world = new StandInWorld())
            {
                var service = new AppInfoRegisterService(Wrappers());

                Assert.True(service.RegistFirewallUnblock("/usr/bin/ESetup.exe", "Master Setup"));
                // The rule appears as the name, a tab, then the program path.
                Assert.Contains("Master Setup\t/usr/bin/ESetup.exe", File.ReadAllText(world.PathOf("firewall.txt")));

                Assert.True(service.UnregistFirewallUnblock("/usr/bin/ESetup.exe", "Master Setup"));
                // After removal the name appears nowhere in the file, so the whole rule line is
                // gone.
                Assert.DoesNotContain("Master Setup", File.ReadAllText(world.PathOf("firewall.txt")));
            }
        }
    }
}
