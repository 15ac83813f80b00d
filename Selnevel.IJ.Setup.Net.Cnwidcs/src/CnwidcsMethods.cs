namespace Selnevel.IJ.Setup.Net.Cnwidcs
{
    using System;

    /// <summary>
    /// Cnwidcs methods: the native records of the library. Field order and sizes mirror the
    /// native structs (sequential layout, natural alignment), so fields must not be reordered or
    /// retyped.
    /// </summary>
    internal static class CnwidcsMethods
    {
        #region struct
        /// <summary>
        /// The value bytes of a variable binding (x64: 16 bytes; Ptr@0, Len@8).
        /// </summary>
        public struct TagSnmpOctets
        {
            /// <summary>
            /// First byte, owned by the packet the binding was read from.
            /// </summary>
            public IntPtr Ptr;

            public uint Len;
        }

        /// <summary>
        /// One variable binding (x64: 32 bytes; OidStr@0, Syntax@8, Value@16). OidStr is a
        /// pointer to NUL-terminated dotted text owned by the packet, kept as IntPtr so that the
        /// marshaller copies the text and never frees the packet's memory.
        /// </summary>
        public struct TagSnmpOidValue
        {
            public IntPtr OidStr;

            /// <summary>
            /// The ASN.1 tag of the value: 2 INTEGER, 4 OCTET STRING, 5 NULL, 6 OBJECT IDENTIFIER,
            /// 0x41 Counter32, 0x42 Gauge32, 0x43 TimeTicks, 0x82 endOfMibView, ...
            /// </summary>
            public int Syntax;

            public TagSnmpOctets Value;
        }
        #endregion
    }
}
