/*
 * Holds the constants for CLS SSID parsing: the fixed setup tail and delimiter, plus the marker
 * that an injected provider supplies.
 */
using Selnevel.EP.Setup.Core.IDllWrappers;

namespace Selnevel.EP.Setup.Core.Properties
{
    public interface IEPCoreConstants
    {
        string ClsSsid { get; }

    }

    public static class EPCoreConstants
    {
        internal static string ClsSerialSetup { get; } = "Setup";
        internal static char[] ClsSsidDelimiter { get; } = { '_' };

        /// <summary>
        /// Must be set before ClsSsid is read, because ClsSsid dereferences it without a check.
        /// </summary>
        public static IEPCoreConstants Constants { get; set; }
        public static string ClsSsid => Constants.ClsSsid;
    }
}
