/*
 * Holds the connection details passed to DisConnectCLS and DisConnectCLSWithoutDhcpChange: an
 * SSID, authentication and encryption as ints, and a passkey string.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupClsConnectInfo構造体)
    /// </summary>
    public interface ICnwidssSetupClsConnectInfo
    {
        string Ssid { get; set; }

        int Authentication { get; set; }

        int Encryption { get; set; }

        string Passkey { get; set; }
    }
}
