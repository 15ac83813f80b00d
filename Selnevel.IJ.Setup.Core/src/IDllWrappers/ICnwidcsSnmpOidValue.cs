namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidcsSnmpOidValue構造体)
    /// </summary>
    public interface ICnwidcsSnmpOidValue
    {
        string OidStr { get; set; }

        /// <summary>
        /// The ASN.1 type of the value; 4 is OCTET STRING, read as ANSI text.
        /// </summary>
        int Syntax { get; set; }

        ICnwidcsSnmpOctets Value { get; set; }
    }
}
