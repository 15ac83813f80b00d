namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidcsSnmpOctets構造体)
    /// </summary>
    public interface ICnwidcsSnmpOctets
    {
        /// <summary>
        /// The native bytes of the value, valid while the packet they were read from lives.
        /// </summary>
        System.IntPtr Ptr { get; set; }

        uint Len { get; set; }
    }
}
