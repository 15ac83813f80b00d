namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupProtocol2Info)
    /// </summary>
    /// <remarks>
    /// Only used as the type argument of ICnwidssWrapper.GetInfo/GetInfoByIpv6, where it picks
    /// the second protocol information record of the printer; no caller reads its members.
    /// </remarks>
    public interface ICnwidssSetupProtocol2Info
    {
    }
}
