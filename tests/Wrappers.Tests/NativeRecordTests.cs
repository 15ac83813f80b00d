/*
 * Exercises three wrapper rules. ConvertIfInfo turns a native interface record, holding a pointer
 * to an unmanaged IPv4 array and a fixed SSID byte buffer, into managed lists and a decoded
 * string. CnwidssWrapper hands out saved Wi-Fi keys depending on the static
 * CoreConstants.Constants. CnwidsdWrapper reports an error code and a zero count for an IPv6
 * search nobody answers. Each test frees what it allocates and resets the static constants in
 * finally blocks. That way a failed assertion does not leak memory, a native instance or
 * administrator authority into later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Net.Cnwidif;
using Selnevel.IJ.Setup.Net.Cnwidsd;
using Selnevel.IJ.Setup.Net.Cnwidss;
using Xunit;

namespace Wrappers.Tests
{
    /// <summary>
    /// Rules inside the wrappers that the jobs rest on: how a native record becomes the objects
    /// the services read, which saved Wi-Fi keys are handed out, and what a failed search reports.
    /// </summary>
    public class NativeRecordTests
    {
        /// <summary>
        /// The admin test depends only on IsAdminAuth returning true; the other members return
        /// fixed values.
        /// </summary>
        private sealed class AdminConstants : ICoreConstants
        {
            public string EisFirstExeParam => string.Empty;

            public string PipeServerName => string.Empty;

            public string LogOutPath => string.Empty;

            public int TimeoutForQueryDeviceList => 3000;

            public bool IsAdminAuth => true;

            public string ClsSsid => "Selnevel_ep_";
        }

        [Fact]
        public void AnInterfaceRecordGivesEveryAddressOfItsArrayAndItsSsid()
        {
            // The SNMP job takes the host address from this list, so every record of the array
            // must be read at its place (33-byte records, one after another).
            var addresses = new[]
            {
                new CnwidifMethods.TagIpv4AddressInfo { Ipv4AddressStr = "192.0.2.50", Ipv4NetMaskAddressStr = "255.255.255.0", IsDhcpv4Enable = true },
                new CnwidifMethods.TagIpv4AddressInfo { Ipv4AddressStr = "198.51.100.7", Ipv4NetMaskAddressStr = "255.255.0.0" },
            };
            // The marshaled size of one record is the stride between consecutive records in the
            // block.
            int size = Marshal.SizeOf(typeof(CnwidifMethods.TagIpv4AddressInfo));
            // A single block holds both records and is released in the finally below.
            IntPtr array = Marshal.AllocHGlobal(size * addresses.Length);
            try
            {
                for (int i = 0; i < addresses.Length; i++)
                {
                    // fDeleteOld is false because the block is freshly allocated and holds no
                    // earlier structure to release.
                    Marshal.StructureToPtr(addresses[i], array + (i * size), false);
                }

                // The buffer is zero-filled after the text: "Café" takes 5 UTF-8 bytes, since é
                // needs two. The conversion must therefore decode UTF-8 and drop the remaining 28
                // zero bytes to yield exactly "Café".
                var ssid = new byte[33];
                Encoding.UTF8.GetBytes("Café").CopyTo(ssid, 0);
                // Ipv4AddressCount = 2 tells the converter how many records to read from the
                // pointer.
                var info = CnwidifWrapper.ConvertIfInfo(new CnwidifMethods.TagIfInfo
                {
                    IfIndex = 5,
                    MacAddressStr = "AABBCC000005",
                    IsIpv4Enable = true,
                    Ipv4AddressCount = 2,
                    Ipv4AddressList = array,
                    IsWlan = true,
                    IsConnectWlan = true,
                    ConnectSsid = ssid,
                });

                Assert.Equal(new[] { "192.0.2.50", "198.51.100.7" }, info.Ipv4AddressList.Select(a => a.Ipv4AddressStr));
                Assert.Equal(new[] { true, false }, info.Ipv4AddressList.Select(a => a.IsDhcpv4Enable));
                // No IPv6 fields are set, and the converter yields an empty list, not null.
                Assert.Empty(info.Ipv6AddressList);
                Assert.Equal("Café", info.ConnectSsidStr);
            }
            finally
            {
                // The record's pointer refers into this block, so it is freed only after the
                // assertions have run.
                Marshal.FreeHGlobal(array);
            }
        }

        [Fact]
        public void SavedWiFiKeysAreHandedOutOnlyUnderAdministratorAuthority()
        {
            using (new StandInWorld("[profile]\nssid = HomeNet\npassword = correct horse\n"))
            {
                var cnwidss = new CnwidssWrapper();
                try
                {
                    // With no constants there is no administrator authority, so the admin-only
                    // call fails and returns an empty list.
                    CoreConstants.Constants = null;
                    Assert.False(cnwidss.EnumProfileInfoForAdminOnly(out List<ICnwidssSetupProfileInfo> profiles));
                    Assert.Empty(profiles);
                    // This call still lists the profile, but with its key left null.
                    cnwidss.EnumProfileInfoWithoutPassword(out profiles);
                    Assert.Null(Assert.Single(profiles, p => p.Dot11Ssid == "HomeNet").Dot11Key);

                    CoreConstants.Constants = new AdminConstants();
                    Assert.True(cnwidss.EnumProfileInfoForAdminOnly(out profiles));
                    Assert.Equal("correct horse", Assert.Single(profiles, p => p.Dot11Ssid == "HomeNet").Dot11Key);
                }
                finally
                {
                    // Resetting the static keeps later tests from running with administrator
                    // authority.
                    CoreConstants.Constants = null;
                    cnwidss.Dispose();
                }
            }
        }

        [Fact]
        public void AnIpv6SearchThatNoPrinterAnswersReportsTheTimeOut()
        {
            // The LAN search counts a search as done only when it reports SUCCESS.
            using (new StandInWorld())
            {
                // The wrapper is built with an empty argument array.
                var cnwidsd = new CnwidsdWrapper(new object[0]);
                IntPtr instance = cnwidsd.CreateInstance();
                try
                {
                    // Nobody answers, so the search must return RECV_TIMEOUT rather than success,
                    // and the count stays zero.
                    Assert.Equal(CnwidsdError.CNWNSCH_ERROR_CODE_RECV_TIMEOUT, cnwidsd.SearchByIpV6(instance, "2001:db8::5", null, out uint count));
                    Assert.Equal(0u, count);
                }
                finally
                {
                    // Runs in finally so the native instance is released even when an assertion
                    // throws.
                    cnwidsd.DestroyInstance(ref instance);
                }
            }
        }
    }
}
