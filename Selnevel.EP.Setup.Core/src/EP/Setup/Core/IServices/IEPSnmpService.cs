using System.Collections.Generic;

namespace Selnevel.EP.Setup.Core.IServices
{
    /// <summary>
    /// Reads values of a printer's SNMP tree through the PC's NICs of the printer's IP family.
    /// </summary>
    public interface IEPSnmpService
    {
        /// <summary>
        /// Keeps the printer address and picks the host NICs that can reach it.
        /// </summary>
        /// <returns>True when at least one NIC fits.</returns>
        bool Initialize(string printerIP, bool isIPv4Printer);

        /// <summary>
        /// Reads the first value under the OID, or an empty string.
        /// </summary>
        string GetValue(string oid);

        /// <summary>
        /// Reads every value under the OID.
        /// </summary>
        List<string> GetValueList(string oid);
    }
}
