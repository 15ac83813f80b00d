using System;
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// CNWIDCS.DLL (SNMP packets and their exchange with a printer)
    /// </summary>
    /// <remarks>
    /// A packet or communication handle of IntPtr.Zero means the instance could not be made;
    /// every handle made must be given back to DestroyPacket or DestroyCommInstance.
    /// </remarks>
    public interface ICnwidcsWrapper
    {
        /// <summary>
        /// Makes an empty SNMP packet of the given version (CoreConstants.SnmpVersionV1).
        /// </summary>
        IntPtr CreatePacket(int snmpVersion);

        CNWIDCS_ERROR_CODE SetCommunityName(IntPtr packet, string communityName);

        /// <summary>
        /// Sets the PDU type of the packet, for example 161 (0xA1) for GetNextRequest.
        /// </summary>
        CNWIDCS_ERROR_CODE SetCommand(IntPtr packet, int command);

        CNWIDCS_ERROR_CODE AddOid(IntPtr packet, List<string> oidList);

        /// <summary>
        /// Makes a communication instance with the printer, sent from the host address on the
        /// host network adapter of that index.
        /// </summary>
        IntPtr CreateCommInstance(string printerIP, string hostIP, uint hostNicIndex);

        /// <summary>
        /// Sends the send packet and fills the receive packet with the printer's answer.
        /// </summary>
        CNWIDCS_ERROR_CODE Comm(IntPtr comm, IntPtr sendPacket, IntPtr recvPacket);

        /// <summary>
        /// Reads the variable binding at the index of a packet.
        /// </summary>
        CNWIDCS_ERROR_CODE GetOid(IntPtr packet, int index, out ICnwidcsSnmpOidValue oidValue);

        /// <summary>
        /// Reads an integer value out of the octets of a variable binding.
        /// </summary>
        CNWIDCS_ERROR_CODE OctetsToInt(IntPtr context, ICnwidcsSnmpOctets octets, ref int value);

        void DestroyPacket(IntPtr packet);

        void DestroyCommInstance(IntPtr comm);
    }

    /// <summary>
    /// Result of the CNWIDCS.DLL calls. A native code other than 0 converts to an unnamed value
    /// and counts as a failure.
    /// </summary>
    public enum CNWIDCS_ERROR_CODE
    {
        Ok = 0,
    }
}
