/*
 * Groups two sets of wireless settings under a shared mode and support value. The set prefixed
 * Apmode has SSID, authentication, encryption and WPA passkey. The set prefixed Direct has only
 * SSID and WPA passkey.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupDirectInfo構造体)
    /// </summary>
    public interface ICnwidssSetupDirectInfo
    {
        int Dot11Mode { get; set; }

        int Dot11Support { get; set; }

        string Dot11ApmodeSsid { get; set; }

        int Dot11ApmodeAuthentication { get; set; }

        int Dot11ApmodeEncryption { get; set; }

        string Dot11ApmodeWPAPasskey { get; set; }

        string Dot11DirectSsid { get; set; }

        string Dot11DirectWPAPasskey { get; set; }
    }
}
