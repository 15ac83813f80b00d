using System;
using Selnevel.EP.Setup.Core.Services;
using Selnevel.IJ.Setup.Core.Properties;
using Xunit;

namespace Services.Tests
{
    /// <summary>
    /// The password check of the cableless setup (J26) before the access point's settings are
    /// sent to the printer: the rule follows the access point's authentication.
    /// </summary>
    public class EPCablelessSetupServiceTests
    {
        [Fact]
        public void PasswordRulesFollowTheAuthenticationOfTheAccessPoint()
        {
            var service = new EPCablelessSetupService(new object[0]);
            string hex64 = new string('a', 63) + "0";

            // WPA/WPA2 personal and the WPA2/WPA3 mix: 8 to 63 characters, or 64 hex digits.
            Assert.False(service.CheckPasswordFormat(ApPassAuthentication.Wpa2Psk, "1234567"));
            Assert.True(service.CheckPasswordFormat(ApPassAuthentication.WpaWpa2mixPsk, "12345678"));
            Assert.True(service.CheckPasswordFormat(ApPassAuthentication.Wpa2Wpa3mixPsk, hex64));
            Assert.False(service.CheckPasswordFormat(ApPassAuthentication.Wpa2Psk, new string('g', 64)));

            // WPA3 personal (SAE): 1 to 127 characters.
            Assert.True(service.CheckPasswordFormat(ApPassAuthentication.Wpa3Sae, "1"));
            Assert.True(service.CheckPasswordFormat(ApPassAuthentication.Wpa3Sae, new string('g', 127)));
            Assert.False(service.CheckPasswordFormat(ApPassAuthentication.Wpa3Sae, new string('g', 128)));

            // An access point without a passphrase has no password to check.
            Assert.Throws<ArgumentException>(() => service.CheckPasswordFormat(ApPassAuthentication.None, "12345678"));
        }
    }
}
