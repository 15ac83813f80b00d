namespace Selnevel.IJ.Setup.Net.Cnwidcs
{
    using System;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// cnwidcs variable binding class: the OID of a binding of a received packet, and its value.
    /// </summary>
    public class CnwidcsSnmpOidValue : ICnwidcsSnmpOidValue
    {
        /// <inheritdoc />
        public string OidStr { get; set; }

        /// <inheritdoc />
        public int Syntax { get; set; }

        /// <inheritdoc />
        public ICnwidcsSnmpOctets Value { get; set; }
    }

    /// <summary>
    /// cnwidcs octets class: where the value bytes of a binding lie in the packet.
    /// </summary>
    public class CnwidcsSnmpOctets : ICnwidcsSnmpOctets
    {
        /// <inheritdoc />
        public IntPtr Ptr { get; set; }

        /// <inheritdoc />
        public uint Len { get; set; }
    }
}
