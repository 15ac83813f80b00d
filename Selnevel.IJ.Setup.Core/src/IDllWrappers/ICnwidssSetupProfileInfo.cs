/*
 * Describes one saved wireless profile on a host NIC: its name, SSID, int security codes, the key
 * in two string forms, a pass-phrase flag, a key size and a WEP key value. All three profile
 * enumerations in ICnwidssWrapper return this type.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupProfileInfo構造体)
    /// </summary>
    public interface ICnwidssSetupProfileInfo
    {
        int HostNicIndex { get; set; }

        string ProfileName { get; set; }

        string Dot11Ssid { get; set; }

        int Dot11Authentication { get; set; }

        int Dot11Encryption { get; set; }

        string Dot11Key { get; set; }

        string Dot11EncryptKey { get; set; }

        bool IsPassPhrase { get; set; }

        int Dot11KeySize { get; set; }

        int Dot11WepKeyPid { get; set; }
    }
}
