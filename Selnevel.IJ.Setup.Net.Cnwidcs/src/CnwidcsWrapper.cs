namespace Selnevel.IJ.Setup.Net.Cnwidcs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Net.Cnwidcs.Properties;

    /// <summary>
    /// cnwidcs dll wrapper class: SNMP packets and their exchange with a printer. The packet and
    /// communication handles belong to the caller, who gives each back to its Destroy call.
    /// </summary>
    public class CnwidcsWrapper : DllWrapperBase, ICnwidcsWrapper
    {
        #region public method

        /// <summary>
        /// Create an empty packet.
        /// </summary>
        /// <param name="snmpVersion">SNMP version (0: v1).</param>
        /// <returns>packet handle; zero on failure.</returns>
        public IntPtr CreatePacket(int snmpVersion)
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNWIDCS_CreatePacket64(snmpVersion)
                : NativeMethods.CNWIDCS_CreatePacket(snmpVersion);
        }

        /// <summary>
        /// Set the community name of the packet.
        /// </summary>
        public CNWIDCS_ERROR_CODE SetCommunityName(IntPtr packet, string communityName)
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNWIDCS_SetCommunityName64(packet, communityName)
                : NativeMethods.CNWIDCS_SetCommunityName(packet, communityName);
        }

        /// <summary>
        /// Set the PDU type of the packet.
        /// </summary>
        public CNWIDCS_ERROR_CODE SetCommand(IntPtr packet, int command)
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNWIDCS_SetCommand64(packet, command)
                : NativeMethods.CNWIDCS_SetCommand(packet, command);
        }

        /// <summary>
        /// Add a variable binding for each OID, in list order; the first failure stops the adding
        /// and is returned.
        /// </summary>
        public CNWIDCS_ERROR_CODE AddOid(IntPtr packet, List<string> oidList)
        {
            CNWIDCS_ERROR_CODE result = CNWIDCS_ERROR_CODE.Ok;
            foreach (var oid in oidList ?? new List<string>())
            {
                result = Environment.Is64BitProcess
                    ? NativeMethods.CNWIDCS_AddOid64(packet, oid)
                    : NativeMethods.CNWIDCS_AddOid(packet, oid);
                if (result != CNWIDCS_ERROR_CODE.Ok)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Create a communication with the printer.
        /// </summary>
        /// <returns>communication handle; zero on failure.</returns>
        public IntPtr CreateCommInstance(string printerIP, string hostIP, uint hostNicIndex)
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNWIDCS_CreateCommInstance64(printerIP, hostIP, hostNicIndex)
                : NativeMethods.CNWIDCS_CreateCommInstance(printerIP, hostIP, hostNicIndex);
        }

        /// <summary>
        /// Send the send packet and receive the answer into the receive packet.
        /// </summary>
        public CNWIDCS_ERROR_CODE Comm(IntPtr comm, IntPtr sendPacket, IntPtr recvPacket)
        {
            return Environment.Is64BitProcess
                ? NativeMethods.CNWIDCS_Comm64(comm, sendPacket, recvPacket)
                : NativeMethods.CNWIDCS_Comm(comm, sendPacket, recvPacket);
        }

        /// <summary>
        /// Read the variable binding at index of the packet.
        /// </summary>
        /// <param name="packet">packet handle.</param>
        /// <param name="index">binding index, from 0.</param>
        /// <param name="oidValue">the binding; null on failure. Its value bytes stay in the packet,
        /// so they must be read before the packet is destroyed.</param>
        /// <returns>error code.</returns>
        public CNWIDCS_ERROR_CODE GetOid(IntPtr packet, int index, out ICnwidcsSnmpOidValue oidValue)
        {
            CNWIDCS_ERROR_CODE result = Environment.Is64BitProcess
                ? NativeMethods.CNWIDCS_GetOid64(packet, index, out CnwidcsMethods.TagSnmpOidValue nativeValue)
                : NativeMethods.CNWIDCS_GetOid(packet, index, out nativeValue);
            oidValue = result == CNWIDCS_ERROR_CODE.Ok ? ConvertOidValue(nativeValue) : null;
            return result;
        }

        /// <summary>
        /// Read an integer out of the value bytes of a binding.
        /// </summary>
        public CNWIDCS_ERROR_CODE OctetsToInt(IntPtr context, ICnwidcsSnmpOctets octets, ref int value)
        {
            // Missing octets go to the library as no bytes, which it refuses like any other value
            // it cannot read.
            var nativeOctets = new CnwidcsMethods.TagSnmpOctets()
            {
                Ptr = octets?.Ptr ?? IntPtr.Zero,
                Len = octets?.Len ?? 0,
            };
            return Environment.Is64BitProcess
                ? NativeMethods.CNWIDCS_OctetsToInt64(context, ref nativeOctets, ref value)
                : NativeMethods.CNWIDCS_OctetsToInt(context, ref nativeOctets, ref value);
        }

        /// <summary>
        /// Destroy the packet; a zero handle (a packet never made) is skipped.
        /// </summary>
        public void DestroyPacket(IntPtr packet)
        {
            if (packet == IntPtr.Zero)
            {
                return;
            }

            if (Environment.Is64BitProcess)
            {
                NativeMethods.CNWIDCS_DestroyPacket64(packet);
            }
            else
            {
                NativeMethods.CNWIDCS_DestroyPacket(packet);
            }
        }

        /// <summary>
        /// Destroy the communication; a zero handle is skipped.
        /// </summary>
        public void DestroyCommInstance(IntPtr comm)
        {
            if (comm == IntPtr.Zero)
            {
                return;
            }

            if (Environment.Is64BitProcess)
            {
                NativeMethods.CNWIDCS_DestroyCommInstance64(comm);
            }
            else
            {
                NativeMethods.CNWIDCS_DestroyCommInstance(comm);
            }
        }

        #endregion

        #region private method

        /// <summary>
        /// Copy the OID text out of the packet; the value keeps pointing into it.
        /// </summary>
        private static ICnwidcsSnmpOidValue ConvertOidValue(CnwidcsMethods.TagSnmpOidValue nativeValue)
        {
            return new CnwidcsSnmpOidValue()
            {
                OidStr = nativeValue.OidStr == IntPtr.Zero ? string.Empty : Marshal.PtrToStringAnsi(nativeValue.OidStr),
                Syntax = nativeValue.Syntax,
                Value = new CnwidcsSnmpOctets() { Ptr = nativeValue.Value.Ptr, Len = nativeValue.Value.Len },
            };
        }

        #endregion
    }
}
