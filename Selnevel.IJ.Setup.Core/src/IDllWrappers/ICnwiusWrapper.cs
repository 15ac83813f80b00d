/*
 * Enumerations for the Cnwidss and Cnwiius layers: control and info selectors, numeric setting
 * keys, two error tables, connect types for cableless setup, and two AP-search bit sets. Only the
 * connect-type enum and the two AP-search enums have values that combine by OR; the rest are plain
 * sequential codes. Two of these enums give the value 4 different meanings, so a raw value must
 * stay tied to its enum type.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers {
    /// <summary>
    /// Two commands, 1 and 2; 0 is not a member.
    /// </summary>
    public enum CnwidssControlFlag {
        CNWIDSS_CONTROL_AP_SEARCH = 1,
        CNWIDSS_CONTROL_RESET = 2
    }

    /// <summary>
    /// Sequential selectors from 1 to 11 with no gaps.
    /// </summary>
    public enum CnwidssInfoFlag {
        CNWIDSS_INFO_FLAG_STATE = 1,
        CNWIDSS_INFO_FLAG_DEVICE = 2,
        CNWIDSS_INFO_FLAG_PROTOCOL = 3,
        CNWIDSS_INFO_FLAG_USERINFOSTRING = 4,
        CNWIDSS_INFO_FLAG_DOT11INFRASIGNALLEVEL = 5,
        CNWIDSS_INFO_FLAG_DOT11APSEARCH = 6,
        CNWIDSS_INFO_FLAG_DOT11SETUPBSSID = 7,
        CNWIDSS_INFO_FLAG_HOSTNAME = 8,
        CNWIDSS_INFO_FLAG_PROTOCOL_2 = 9,
        CNWIDSS_INFO_FLAG_INFRA = 10,
        CNWIDSS_INFO_FLAG_DIRECT = 11
    }

    /// <summary>
    /// Keys run from 2 to 24 and no member is 1, so casting 1 gives an undefined value.
    /// </summary>
    public enum CnwidssSettingFlag {
        CNWIDSS_SETTING_FLAG_SOCKET_TIMEOUT_MILLIS = 2,
        CNWIDSS_SETTING_FLAG_TARGET_PRINTER_RECV_TIMEOUT_MILLIS = 3,
        CNWIDSS_SETTING_FLAG_COMM_TIMEOUT_RETRY_COUNT = 4,
        CNWIDSS_SETTING_FLAG_COMM_TIMEOUT_RETRY_WAIT_MILLIS = 5,
        CNWIDSS_SETTING_FLAG_CABLELESSSETUP_CONNECT_TIMEOUT_MILLIS = 6,
        CNWIDSS_SETTING_FLAG_CABLELESSSETUP_CONNECT_POLLING_WAIT_MILLIS = 7,
        CNWIDSS_SETTING_FLAG_CABLELESSSETUP_CONNECT_RETRY_COUNT = 8,
        CNWIDSS_SETTING_FLAG_CABLELESSSETUP_CONNECT_RETRY_WAIT_MILLIS = 9,
        CNWIDSS_SETTING_FLAG_CABLELESSSETUP_ENABLE_DHCP_TIMEOUT_MILLIS = 10,
        CNWIDSS_SETTING_FLAG_CABLELESSSETUP_ENABLE_DHCP_POLLING_WAIT_MILLIS = 11,
        CNWIDSS_SETTING_FLAG_CABLELESSSETUP_GETINFO_RETRY_COUNT = 12,
        CNWIDSS_SETTING_FLAG_CABLELESSSETUP_GETINFO_RETRY_WAIT_MILLIS = 13,
        CNWIDSS_SETTING_FLAG_CABLELESSSETUP_SETINFO_RETRY_COUNT = 14,
        CNWIDSS_SETTING_FLAG_CABLELESSSETUP_SETINFO_RETRY_WAIT_MILLIS = 15,
        CNWIDSS_SETTING_FLAG_CABLELESSSETUP_WLAN_SCAN_TIMEOUT_MILLIS = 16,
        CNWIDSS_SETTING_FLAG_CABLELESSSETUP_WLAN_SCAN_POLLING_WAIT_MILLIS = 17,
        CNWIDSS_SETTING_FLAG_CABLELESSSETUP_APMODEPPRINTER_SSID_SEARCH_TIMEOUT_MILLIS = 18,
        CNWIDSS_SETTING_FLAG_CABLELESSSETUP_APMODEPPRINTER_SSID_SEARCH_POLLING_WAIT_MILLIS = 19,
        CNWIDSS_SETTING_FLAG_GET_ENGINEID_BY_SNMPV1 = 20,
        CNWIDSS_SETTING_FLAG_NOT_UNICAST = 21,
        CNWIDSS_SETTING_FLAG_APSEARCH_TIMEOUT_MILLIS = 22,
        CNWIDSS_SETTING_FLAG_APSEARCH_POLLING_WAIT_MILLIS = 23,
        CNWIDSS_SETTING_FLAG_COMM_NICINDEX = 24
    }

    /// <summary>
    /// Zero is success, and each failure is negative, from -1 to -4.
    /// </summary>
    public enum CnwiiusError {
        CNWIIUS_ERROR_SUCCESS = 0,
        CNWIIUS_ERROR_FATAL = -1,
        CNWIIUS_ERROR_INSUFFICIENT_BUFFER = -2,
        CNWIIUS_ERROR_INVALID_PARAMETER = -3,
        CNWIIUS_ERROR_ACCESS_DENIED = -4
    }

    /// <summary>
    /// Native failures run from -1 to -24, then -101 and -102 in a separate band. Empty, at -999,
    /// sits far below both, so it can serve as an in-program marker that matches no native code.
    /// </summary>
    public enum CnwidssError {
        CNWIDSS_ERROR_CODE_SUCCESS = 0,
        CNWIDSS_ERROR_CODE_CANCEL = -1,
        CNWIDSS_ERROR_CODE_PARAM = -2,
        CNWIDSS_ERROR_CODE_MEMORY = -3,
        CNWIDSS_ERROR_CODE_OTHER = -4,
        CNWIDSS_ERROR_CODE_SOCKET = -5,
        CNWIDSS_ERROR_CODE_PACKET = -6,
        CNWIDSS_ERROR_CODE_RECV_COMMAND = -7,
        CNWIDSS_ERROR_CODE_RECV_STATUS = -8,
        CNWIDSS_ERROR_CODE_RECV_TIMEOUT = -9,
        CNWIDSS_ERROR_CODE_NIC = -10,
        CNWIDSS_ERROR_CODE_NO_PRINTER = -11,
        CNWIDSS_ERROR_CODE_PING_TIMEOUT = -12,
        CNWIDSS_ERROR_CODE_CONNECT = -13,
        CNWIDSS_ERROR_CODE_CONNECT_SETUPPRINTER = -14,
        CNWIDSS_ERROR_CODE_CONNECT_DIRECTPPRINTER = -15,
        CNWIDSS_ERROR_CODE_CONNECT_AP = -16,
        CNWIDSS_ERROR_CODE_ENABLE_DHCP = -17,
        CNWIDSS_ERROR_CODE_CS_APSEARCH = -18,
        CNWIDSS_ERROR_CODE_CS_NOTEXECUTE = -19,
        CNWIDSS_ERROR_CODE_RESTORE_PROTOCOLSETTING = -20,
        CNWIDSS_ERROR_CODE_CONNECT_NOT_PROFILE = -21,
        CNWIDSS_ERROR_CODE_NO_SUPPORT = -22,
        CNWIDSS_ERROR_CODE_NO_OID = -23,
        CNWIDSS_ERROR_CODE_APSEARCH_TIMEOUT = -24,
        CNWIDSS_ERROR_CODE_COMMUNITYNAME_INIFILE = -101,
        CNWIDSS_ERROR_CODE_COMMUNITYNAME_FILE = -102,
        /// 独自エラーコード
        Empty = -999
    }

    /// <summary>
    /// INFRASTRUCTUR_AND_APMODE is 3, which equals INFRASTRUCTUR | APMODE (1 | 2), so the combined
    /// type is the OR of the two single types.
    /// </summary>
    public enum CnwidssCablelessSetupConnectType {
        CNWIDSS_CABLELESSSETUP_INFRASTRUCTUR = 1,
        CNWIDSS_CABLELESSSETUP_APMODE = 2,
        CNWIDSS_CABLELESSSETUP_INFRASTRUCTUR_AND_APMODE = 3
    }

    /// <summary>
    /// After CURRENT (0), each value is a single bit from 1 to 32, so modes can be OR'd: INFRA |
    /// APMODE = 12. CURRENT, being 0, disappears in any OR.
    /// </summary>
    public enum CnwidssApSearchWithParamsDot11Mode {
        CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_CURRENT = 0,
        CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_RESERVE = 1,
        CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_CABLELESSSETUP = 2,
        CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_INFRA = 4,
        CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_APMODE = 8,
        CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_WIFIDIRECT = 16,
        CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_WIFIDIRECTSERVICE = 32
    }

    /// <summary>
    /// The bits 4, 16, 32 and 64 combine: CHANNEL24 | SSID = 36. In the mode enum above, 4 means
    /// INFRA, so a raw 4 is ambiguous outside its type.
    /// </summary>
    public enum CnwidssApSearchWithParamsSetflag {
        CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_CHANNEL24 = 4,
        CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_CHANNEL5 = 16,
        CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_SSID = 32,
        CNWIDSS_APSEARCHWITHPARAMS_SETFLAG_BSSID = 64
    }
}
