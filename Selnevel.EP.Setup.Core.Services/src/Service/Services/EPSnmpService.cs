/*
 * Reads values from a printer's SNMP agent using native interface-enumeration and
 * packet/communication wrappers. Initialize must run first: it stores the printer address and
 * address family and builds the list of local NICs that GetValue and GetValueList walk. For each
 * NIC, each local address of the chosen family is tried as the source in turn. Every query goes
 * through GetNextOID, which builds a single-OID request, sends it up to twice, decodes the first
 * returned binding and frees all native handles. Both public methods stop at the first source
 * address that yields a result under the requested OID.
 */
namespace Selnevel.EP.Setup.Service.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.EP.Setup.Core.IServices;

    /// <summary>
    /// EP SNMP Service
    /// </summary>
    public class EPSnmpService : ServiceBase, IEPSnmpService
    {
        /// <summary>
        /// Community name set on every request packet that GetNextOID builds.
        /// </summary>
        private const string Connunityname = "selnevel_admin";
        /// <summary>
        /// Interface-enumeration wrapper, used only by Initialize, which returns false when this is
        /// null.
        /// </summary>
        private readonly ICnwidifWrapper cnwidifWrapper;
        private readonly ICnwidcsWrapper cnwidcsWrapper;

        /// <summary>
        /// Target address for every communication instance; set by Initialize.
        /// </summary>
        private string printerIP;
        /// <summary>
        /// Chooses whether the IPv4 or IPv6 address list of each NIC supplies the source addresses.
        /// </summary>
        private bool isIPv4Printer;

        /// <summary>
        /// NICs usable for the printer's address family. It is empty until Initialize succeeds, so
        /// the public getters then return an empty string or an empty list.
        /// </summary>
        private List<ICnwidifIfInfo> nicList = new List<ICnwidifIfInfo>();

        /// <summary>
        /// Load Service component initial status ,build ICWOSnmp::ICWOSnmp
        /// </summary>
        /// <param name="dllWrapperList">dll wrapper list</param>
        public EPSnmpService(IEnumerable<object> dllWrapperList) 
            : base(dllWrapperList)
        {
            // Takes the first list entry of each wrapper interface type and wraps it for call
            // logging.
            this.cnwidifWrapper = LoggerFactory.CreateAutoLogger<ICnwidifWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwidifWrapper) as ICnwidifWrapper);
            this.cnwidcsWrapper = LoggerFactory.CreateAutoLogger<ICnwidcsWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwidcsWrapper) as ICnwidcsWrapper);
        }

        /// <summary>
        /// Initialize the specified printer IP.
        /// </summary>
        /// <remarks>build ICWOSnmp::Initialize</remarks>
        /// <param name="printerIP">printer ip address</param>
        /// <param name="isIPv4Printer">IsIPv4Printer?</param>
        /// <returns>True if success, otherwise false.</returns>
        public bool Initialize(string printerIP, bool isIPv4Printer)
        {
            // Both values are stored before any check, so a failed Initialize still changes the
            // target.
            this.printerIP = printerIP;
            this.isIPv4Printer = isIPv4Printer;

            if (this.cnwidifWrapper == null)
            {
                CrossModelHandler.TraceLog("cnwidifWrapper is null");
                return false;
            }

            List<ICnwidifIfInfo> ifInfoDetails;
            this.cnwidifWrapper.GetIfInfo(out ifInfoDetails);

            // A null or empty interface list returns false and leaves nicList as it was.
            if ((ifInfoDetails?.Count ?? 0) <= 0)
            {
                return false;
            }

            // IPv4 keeps NICs with IsIpv4Enable set, and IPv6 keeps NICs with at least one IPv6
            // address. Comparing to true excludes a NIC whose IPv6 list is null.
            this.nicList = ifInfoDetails.ToList().FindAll(n => isIPv4Printer ? n.IsIpv4Enable : n.Ipv6AddressList?.Any() == true);
            return this.nicList.Count > 0;
        }

        /// <summary>
        /// Get SNMP value in snmp tree.
        /// </summary>
        /// <remarks>build ICWOSnmp::GetValue</remarks>
        /// <param name="oid">target snmp tree tag</param>
        /// <returns>result value</returns>
        public string GetValue(string oid)
        {
            // Overwritten by every GetNextOID call and returned only after passing both checks
            // below.
            string value = string.Empty;
            foreach (var nic in this.nicList)
            {
                List<string> localHostIPList;

                if (!this.isIPv4Printer)
                {
                    localHostIPList = nic.Ipv6AddressList.Select(p => p.Ipv6AddressStr).ToList();
                }
                else
                {
                    localHostIPList = nic.Ipv4AddressList.Select(p => p.Ipv4AddressStr).ToList();
                }

                uint hostNicIndex = nic.IfIndex;

                foreach (var hostIP in localHostIPList)
                {
                    string outOid;
                    if (this.GetNextOID(EPSnmpService.Connunityname, oid, hostIP, hostNicIndex, out outOid, out value))
                    {
                        // Appending "." limits matches to real descendants. For oid "1.2.3", the
                        // answers "1.2.30" and "1.2.4" are both rejected.
                        if (!string.IsNullOrEmpty(value) && outOid.StartsWith(oid + ".", StringComparison.Ordinal))
                        {
                            return value;
                        }
                    }
                }
            }

            // Reached when no NIC or source address gave a non-empty value inside the subtree.
            return string.Empty;
        }

        /// <summary>
        /// Get SNMP value list in snmp tree.
        /// </summary>
        /// <remarks>build ICWOSnmp::GetValueList</remarks>
        /// <param name="oid">target snmp tree tag</param>
        /// <returns>result value list</returns>
        public List<string> GetValueList(string oid)
        {
            List<string> valueList = new List<string>();
            foreach (var nic in this.nicList)
            {
                List<string> localHostIPList;

                if (!this.isIPv4Printer)
                {
                    localHostIPList = nic.Ipv6AddressList.Select(p => p.Ipv6AddressStr).ToList();
                }
                else
                {
                    localHostIPList = nic.Ipv4AddressList.Select(p => p.Ipv4AddressStr).ToList();
                }

                uint hostNicIndex = nic.IfIndex;

                foreach (var hostIP in localHostIPList)
                {
                    // The list is replaced for each source address. The first non-empty list is
                    // returned; otherwise the last, empty list falls through.
                    valueList = this.GetMIBValueList(oid, hostIP, hostNicIndex);
                    if (valueList.Count > 0)
                    {
                        return valueList;
                    }
                }
            }

            return valueList;
        }

        /// <summary>
        /// Get SNMP value list in snmp tree.
        /// </summary>
        /// <param name="oid">target snmp tree tag</param>
        /// <param name="hostIP">host IP</param>
        /// <param name="hostNicIndex">host NIC Index</param>
        /// <returns>result value list</returns>
        private List<string> GetMIBValueList(string oid, string hostIP, uint hostNicIndex)
        {
            // Walks the whole subtree under oid, feeding each answered OID back in as the next
            // request. For example, with oid "1.2" and answers "1.2.1", "1.2.2" and then "1.3",
            // two values are collected and the walk stops.
            List<string> valueList = new List<string>();

            string inputOid = oid;
            string outOid = null;
            string value = null;
            do
            {
                if (this.GetNextOID(EPSnmpService.Connunityname, inputOid, hostIP, hostNicIndex, out outOid, out value))
                {
                    if (outOid.StartsWith(oid + ".", StringComparison.Ordinal))
                    {
                        // The value may be null when GetNextOID could not decode it, and it is
                        // still added.
                        valueList.Add(value);
                    }
                }

                // If the call failed, outOid is an empty string. The StartsWith test then fails
                // and ends the loop.
                inputOid = outOid;
            }
            while (outOid.StartsWith(oid + ".", StringComparison.Ordinal));

            return valueList;
        }

        /// <summary>
        /// Gets NextOOID.
        /// </summary>
        /// <remarks>build libicwosnmp::GetNextOID</remarks>
        /// <param name="connunityname">community name</param>
        /// <param name="oidIn">input OID</param>
        /// <param name="hostIP">host IP</param>
        /// <param name="hostNicIndex">host NIC Index</param>
        /// <param name="oidOut">output OID</param>
        /// <param name="value">Get Value</param>
        /// <returns>Success/Fail</returns>
        private bool GetNextOID(string connunityname, string oidIn, string hostIP, uint hostNicIndex, out string oidOut, out string value)
        {
            // Receives the integer decoded by OctetsToInt for values whose syntax is not 4.
            int numData = default(int);
            value = null;
            oidOut = string.Empty;

            // Checked before any native handle is created, so nothing needs freeing on this path.
            if (string.IsNullOrEmpty(connunityname) || string.IsNullOrEmpty(oidIn))
            {
                return false;
            }

            // The handles start at zero so the finally block can run however far creation got.
            IntPtr sendPacketHandle = IntPtr.Zero;
            IntPtr recvPacketHandle = IntPtr.Zero;
            IntPtr commHandle = IntPtr.Zero;

            try
            {
                sendPacketHandle = this.cnwidcsWrapper.CreatePacket(CoreConstants.SnmpVersionV1);
                if (sendPacketHandle == IntPtr.Zero)
                {
                    CrossModelHandler.TraceLog("sendPacketInstance could not be initialize");
                    return false;
                }

                CNWIDCS_ERROR_CODE err = this.cnwidcsWrapper.SetCommunityName(sendPacketHandle, connunityname);
                if (err != CNWIDCS_ERROR_CODE.Ok)
                {
                    CrossModelHandler.TraceLog("SetCommnutityName is Failed");
                    return false;
                }

                err = this.cnwidcsWrapper.SetCommand(sendPacketHandle, 161);

                if (err != CNWIDCS_ERROR_CODE.Ok)
                {
                    CrossModelHandler.TraceLog("SetCommand is Failed");
                    return false;
                }

                // Exactly one OID is added, so the response binding is read at index 0.
                List<string> oidList = new List<string> { oidIn };
                err = this.cnwidcsWrapper.AddOid(sendPacketHandle, oidList);
                if (err != CNWIDCS_ERROR_CODE.Ok)
                {
                    CrossModelHandler.TraceLog("AddOid is Failed");
                    return false;
                }

                // A separate packet receives the response, while the send packet stays untouched.
                recvPacketHandle = this.cnwidcsWrapper.CreatePacket(CoreConstants.SnmpVersionV1);

                if (recvPacketHandle == IntPtr.Zero)
                {
                    CrossModelHandler.TraceLog("recvPacketInstance could not be initialize");
                    return false;
                }

                commHandle = this.cnwidcsWrapper.CreateCommInstance(this.printerIP, hostIP, hostNicIndex);

                // SNMP command execution in progress  Sending multiple times because packet drop might happen in ESP environent.
                for (int commCount = 0; commCount < 2; commCount++)
                {
                    // err keeps the result of the last attempt, which the check below uses.
                    err = this.cnwidcsWrapper.Comm(commHandle, sendPacketHandle, recvPacketHandle);
                    if (err == CNWIDCS_ERROR_CODE.Ok)
                    {
                        break;
                    }
                }

                if (err != CNWIDCS_ERROR_CODE.Ok)
                {
                    CrossModelHandler.TraceLog("Comm:" + err);
                    return false;
                }

                // Index 0 is the single binding that matches the single requested OID.
                err = this.cnwidcsWrapper.GetOid(recvPacketHandle, 0, out ICnwidcsSnmpOidValue snmpOidValue);
                if (err != CNWIDCS_ERROR_CODE.Ok)
                {
                    CrossModelHandler.TraceLog("GetOid:" + err);
                    return false;
                }

                // The null-conditionals also reject a null snmpOidValue. An OID string, a syntax
                // and a value pointer are all required.
                if (string.IsNullOrEmpty(snmpOidValue?.OidStr)
                || snmpOidValue?.Syntax == null
                || snmpOidValue?.Value?.Ptr == null)
                {
                    CrossModelHandler.TraceLog("GetNeOid: snmpOidValue is invalid");
                    return false;
                }

                // Syntax 4 is read as ANSI text of exactly Len bytes. Any other syntax is decoded
                // as an integer.
                if (snmpOidValue.Syntax == 4)
                {
                    value = Marshal.PtrToStringAnsi(snmpOidValue.Value.Ptr, (int)snmpOidValue.Value.Len);
                }
                else if (this.cnwidcsWrapper.OctetsToInt(IntPtr.Zero, snmpOidValue?.Value, ref numData) == CNWIDCS_ERROR_CODE.Ok)
                {
                    // If OctetsToInt fails, value stays null but the method still returns true
                    // with oidOut set.
                    value = numData.ToString();
                }

                // Callers compare this against the requested prefix, and GetMIBValueList uses it
                // to advance the walk.
                oidOut = snmpOidValue.OidStr;
            }
            finally
            {
                // Runs on every exit, including each early false, to release both packets and the
                // communication instance.
                this.cnwidcsWrapper.DestroyPacket(sendPacketHandle);
                this.cnwidcsWrapper.DestroyPacket(recvPacketHandle);
                this.cnwidcsWrapper.DestroyCommInstance(commHandle);
            }

            return true;
        }
    }
}
