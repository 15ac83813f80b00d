/*
 * Builds access points from the PC's scan plus an optional stored profile, and from the printer's
 * own search result, and checks the security and band the factory derives. With a stored profile,
 * the security comes from the profile's authentication code. Without one it is Empty rather than
 * None, so "no profile" and "open network" stay apart. From the printer's list, the factory makes
 * only access points the setup can join.
 */
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.Properties;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// What the cableless setup makes of the access points it sees: the security it asks a
    /// password for, the band it checks against the printer, and which ones it offers at all.
    /// </summary>
    public class AccessPointTests
    {
        /// <summary>
        /// Codes not in the mapping, such as 8 or 99, give Unknown rather than failing.
        /// </summary>
        [Theory]
        [InlineData(4, ApPassAuthentication.WpaPsk)]
        [InlineData(7, ApPassAuthentication.Wpa2Psk)]
        [InlineData(8, ApPassAuthentication.Unknown)]
        [InlineData(9, ApPassAuthentication.Wpa3Sae)]
        [InlineData(0, ApPassAuthentication.None)]
        [InlineData(99, ApPassAuthentication.Unknown)]
        public void Security_ComesFromTheStoredProfile(int dot11Authentication, ApPassAuthentication expected)
        {
            // The last two arguments are left null; only the scan and the profile take part here.
            var ap = AccessPointFactory.CreateAccessPoint(
                new ScannedAp { SsidStr = "HomeWifi" }, new StoredProfile { Dot11Authentication = dot11Authentication }, null, null);

            Assert.True(ap.ExistProfile);
            Assert.Equal(expected, ap.Authentication);
        }

        [Fact]
        public void Security_WithoutProfile_IsNotKnown()
        {
            var ap = AccessPointFactory.CreateAccessPoint(new ScannedAp { SsidStr = "HomeWifi" }, null, null, null);

            Assert.False(ap.ExistProfile);
            Assert.Equal(ApPassAuthentication.Empty, ap.Authentication);
        }

        /// <summary>
        /// Channel 14 counts as 2.4 GHz and 36 as 5 GHz, while 20 falls in neither and gives Empty.
        /// </summary>
        [Theory]
        [InlineData(14u, WifiFrequencyBand._24GHz)]
        [InlineData(36u, WifiFrequencyBand._5GHz)]
        [InlineData(20u, WifiFrequencyBand.Empty)]
        public void Band_FollowsTheChannel(uint channel, WifiFrequencyBand expected)
        {
            var ap = AccessPointFactory.CreateAccessPoint(new ScannedAp { SsidStr = "HomeWifi", Channel = channel }, null, null, null);

            Assert.Equal(expected, ap.Frequency);
        }

        [Theory]
        [InlineData(ApPassAuthentication.Open, false)]
        [InlineData(ApPassAuthentication.Wpa2Psk, true)]
        public void PrinterSearch_OffersOnlyAccessPointsTheSetupCanJoin(ApPassAuthentication authentication, bool offered)
        {
            // The enum value is passed as the raw integer the printer reports; an Open network
            // gives null, meaning the access point is not offered.
            var ap = AccessPointFactory.CreateAccessPoint(new PrinterSeenAp { Dot11APSearchResultAuthentication = (int)authentication });

            Assert.Equal(offered, ap != null);
            Assert.Equal(offered ? authentication : (ApPassAuthentication?)null, ap?.Authentication);
        }
    }
}
