namespace Selnevel.IJ.Setup.Net.Cnwidcs.Properties
{
    using System;
    using System.Runtime.InteropServices;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// Each export is declared twice: once from the x86 DLL and once from the x64 DLL. The wrapper
    /// picks the pair at run time, so neither DLL is loaded until a call through it is made.
    /// </summary>
    /// <remarks>
    /// The library builds SNMP packets and exchanges them with a printer over UDP (port 161).
    /// Strings are 8-bit (ANSI, UTF-8 under Mono); an OID is dotted text ("1.3.6.1.2.1.43...").
    /// Every call returns 0 (CNWIDCS_ERROR_CODE.Ok) on success, another value on failure; a zero
    /// handle from a Create call means it failed.
    /// </remarks>
    internal static class NativeMethods
    {
        /// <summary>
        /// Relative paths, so each DLL is found under an x86 or x64 subfolder of the DLL search
        /// path; the two file names differ.
        /// </summary>
        private const string CNWIDCSDLL = "x86\\cnwidcs.dll";
        private const string CNWIDCSDLL64 = "x64\\cnwidcs6.dll";

        #region x86
        /// <summary>
        /// An empty packet of the SNMP version (0: v1).
        /// </summary>
        [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_CreatePacket", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CNWIDCS_CreatePacket(int snmpVersion);

        /// <summary>
        /// Frees the packet, and with it the values GetOid read out of it.
        /// </summary>
        [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_DestroyPacket", CallingConvention = CallingConvention.StdCall)]
        public static extern void CNWIDCS_DestroyPacket(IntPtr packet);

        [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_SetCommunityName", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern CNWIDCS_ERROR_CODE CNWIDCS_SetCommunityName(IntPtr packet, [MarshalAs(UnmanagedType.LPStr)] string communityName);

        /// <summary>
        /// The PDU type of the packet: 0xA0 GetRequest, 0xA1 GetNextRequest, ...
        /// </summary>
        [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_SetCommand", CallingConvention = CallingConvention.StdCall)]
        public static extern CNWIDCS_ERROR_CODE CNWIDCS_SetCommand(IntPtr packet, int command);

        /// <summary>
        /// Appends one variable binding with the OID (and a NULL value) to the packet.
        /// </summary>
        [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_AddOid", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern CNWIDCS_ERROR_CODE CNWIDCS_AddOid(IntPtr packet, [MarshalAs(UnmanagedType.LPStr)] string oid);

        /// <summary>
        /// A communication with the printer at printerIP, sent from hostIP on the host network
        /// adapter of index hostNicIndex.
        /// </summary>
        [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_CreateCommInstance", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern IntPtr CNWIDCS_CreateCommInstance([MarshalAs(UnmanagedType.LPStr)] string printerIP, [MarshalAs(UnmanagedType.LPStr)] string hostIP, uint hostNicIndex);

        [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_DestroyCommInstance", CallingConvention = CallingConvention.StdCall)]
        public static extern void CNWIDCS_DestroyCommInstance(IntPtr comm);

        /// <summary>
        /// Sends sendPacket and fills recvPacket with the answer (a GetResponse whose bindings
        /// carry the values).
        /// </summary>
        [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_Comm", CallingConvention = CallingConvention.StdCall)]
        public static extern CNWIDCS_ERROR_CODE CNWIDCS_Comm(IntPtr comm, IntPtr sendPacket, IntPtr recvPacket);

        /// <summary>
        /// Reads the variable binding at index (0-based) of the packet into oidValue; its OID text
        /// and value bytes stay owned by the packet.
        /// </summary>
        [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_GetOid", CallingConvention = CallingConvention.StdCall)]
        public static extern CNWIDCS_ERROR_CODE CNWIDCS_GetOid(IntPtr packet, int index, out CnwidcsMethods.TagSnmpOidValue oidValue);

        /// <summary>
        /// Decodes the value bytes of an INTEGER-like binding (big-endian two's complement, as BER
        /// carries them) into value. context may be zero.
        /// </summary>
        [DllImport(CNWIDCSDLL, EntryPoint = "CNWIDCS_OctetsToInt", CallingConvention = CallingConvention.StdCall)]
        public static extern CNWIDCS_ERROR_CODE CNWIDCS_OctetsToInt(IntPtr context, [In] ref CnwidcsMethods.TagSnmpOctets octets, ref int value);
        #endregion

        #region x64
        [DllImport(CNWIDCSDLL64, EntryPoint = "CNWIDCS_CreatePacket", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CNWIDCS_CreatePacket64(int snmpVersion);

        [DllImport(CNWIDCSDLL64, EntryPoint = "CNWIDCS_DestroyPacket", CallingConvention = CallingConvention.StdCall)]
        public static extern void CNWIDCS_DestroyPacket64(IntPtr packet);

        [DllImport(CNWIDCSDLL64, EntryPoint = "CNWIDCS_SetCommunityName", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern CNWIDCS_ERROR_CODE CNWIDCS_SetCommunityName64(IntPtr packet, [MarshalAs(UnmanagedType.LPStr)] string communityName);

        [DllImport(CNWIDCSDLL64, EntryPoint = "CNWIDCS_SetCommand", CallingConvention = CallingConvention.StdCall)]
        public static extern CNWIDCS_ERROR_CODE CNWIDCS_SetCommand64(IntPtr packet, int command);

        [DllImport(CNWIDCSDLL64, EntryPoint = "CNWIDCS_AddOid", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern CNWIDCS_ERROR_CODE CNWIDCS_AddOid64(IntPtr packet, [MarshalAs(UnmanagedType.LPStr)] string oid);

        [DllImport(CNWIDCSDLL64, EntryPoint = "CNWIDCS_CreateCommInstance", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern IntPtr CNWIDCS_CreateCommInstance64([MarshalAs(UnmanagedType.LPStr)] string printerIP, [MarshalAs(UnmanagedType.LPStr)] string hostIP, uint hostNicIndex);

        [DllImport(CNWIDCSDLL64, EntryPoint = "CNWIDCS_DestroyCommInstance", CallingConvention = CallingConvention.StdCall)]
        public static extern void CNWIDCS_DestroyCommInstance64(IntPtr comm);

        [DllImport(CNWIDCSDLL64, EntryPoint = "CNWIDCS_Comm", CallingConvention = CallingConvention.StdCall)]
        public static extern CNWIDCS_ERROR_CODE CNWIDCS_Comm64(IntPtr comm, IntPtr sendPacket, IntPtr recvPacket);

        [DllImport(CNWIDCSDLL64, EntryPoint = "CNWIDCS_GetOid", CallingConvention = CallingConvention.StdCall)]
        public static extern CNWIDCS_ERROR_CODE CNWIDCS_GetOid64(IntPtr packet, int index, out CnwidcsMethods.TagSnmpOidValue oidValue);

        [DllImport(CNWIDCSDLL64, EntryPoint = "CNWIDCS_OctetsToInt", CallingConvention = CallingConvention.StdCall)]
        public static extern CNWIDCS_ERROR_CODE CNWIDCS_OctetsToInt64(IntPtr context, [In] ref CnwidcsMethods.TagSnmpOctets octets, ref int value);
        #endregion
    }
}
