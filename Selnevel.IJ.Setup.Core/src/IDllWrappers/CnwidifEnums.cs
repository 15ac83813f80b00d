/*
 * Result, WLAN security and timeout-stage codes for the Cnwidif layer.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers {

    /// <summary>
    /// Numbering starts at 1, so default(CnwidifSecurityCode), which is 0, is not a defined member;
    /// the same holds for CnwidifTimeoutCode.
    /// </summary>
    public enum CnwidifSecurityCode {
        CNWIDIF_WLAN_SECURITY_CODE_NONE = 1,
        CNWIDIF_WLAN_SECURITY_CODE_WEP = 2,
        CNWIDIF_WLAN_SECURITY_CODE_WPA_WPA2 = 3,
        CNWIDIF_WLAN_SECURITY_CODE_UNKNOWN = 4,
        CNWIDIF_WLAN_SECURITY_CODE_WPA3 = 5
    }

    public enum CnwidifError {
        CNWIDIF_ERROR_CODE_SUCCESS = 0,
        CNWIDIF_ERROR_CODE_PARAM = -1,
        CNWIDIF_ERROR_CODE_OTHER = -2,
        CNWIDIF_ERROR_CODE_TIMEOUT = -3,
        CNWIDIF_ERROR_CODE_NOAUTHORITY = -4
    }

    public enum CnwidifTimeoutCode {
        CNWIDIF_TIMEOUT_CODE_SCANAP = 1,
        CNWIDIF_TIMEOUT_CODE_CONNECT = 2,
        CNWIDIF_TIMEOUT_CODE_DHCP = 3,
        CNWIDIF_TIMEOUT_CODE_PING = 4
    }
}
