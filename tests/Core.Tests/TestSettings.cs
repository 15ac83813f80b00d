using Selnevel.EP.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.Properties;
using Xunit;

// The core reads its constants through process-wide holders, so the test classes run one after
// another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Core.Tests
{
    /// <summary>
    /// The constants the application hands the core at start (AppModelConstants does it in the
    /// program); only the SSID marker of cableless-setup printers is read by the code under test.
    /// </summary>
    internal sealed class TestConstants : ICoreConstants, IEPCoreConstants
    {
        public const string Marker = "Selnevel_ep_";

        public string EisFirstExeParam => string.Empty;

        public string PipeServerName => string.Empty;

        public string LogOutPath => string.Empty;

        public int TimeoutForQueryDeviceList => 0;

        public bool IsAdminAuth => false;

        public string ClsSsid => Marker;

        public static void Install()
        {
            var constants = new TestConstants();
            CoreConstants.Constants = constants;
            EPCoreConstants.Constants = constants;
        }
    }
}
