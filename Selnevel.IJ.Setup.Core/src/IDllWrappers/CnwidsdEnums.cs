/*
 * Result codes and setting keys for the Cnwidsd layer; its members carry a CNWNSCH prefix.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers {



    /// <summary>
    /// Zero is success, and every failure is negative, from -1 to -7.
    /// </summary>
    public enum CnwidsdError {
        CNWNSCH_ERROR_CODE_SUCCESS = 0,
        CNWNSCH_ERROR_CODE_PARAM = -1,
        CNWNSCH_ERROR_CODE_MEMORY = -2,
        CNWNSCH_ERROR_CODE_OTHER = -3,
        CNWNSCH_ERROR_CODE_SOCKET = -4,
        CNWNSCH_ERROR_CODE_PACKET = -5,
        CNWNSCH_ERROR_CODE_RECV_TIMEOUT = -6,
        CNWNSCH_ERROR_CODE_NIC = -7
    }

    /// <summary>
    /// Keys are 1 and 3 to 8, and no member is 2, so casting 2 gives an undefined value.
    /// </summary>
    public enum CnwidsdSettingFlag {
        CNWNSCH_SETTING_FLAG_GET_PRINTER_INFO_TIMEOUT_MILLIS = 1,
        CNWNSCH_SETTING_FLAG_IS_INCLUDE_NOT_GET_UNICAST = 3,
        CNWNSCH_SETTING_FLAG_DISCOVER_PRINTER_TIMEOUT_MILLIS = 4,
        CNWNSCH_SETTING_FLAG_COMM_TIMEOUT_RETRY_COUNT = 5,
        CNWNSCH_SETTING_FLAG_COMM_TIMEOUT_RETRY_WAIT_MILLIS = 6,
        CNWNSCH_SETTING_FLAG_DISCOVER_PACKET_COUNT = 7,
        CNWNSCH_SETTING_FLAG_DISCOVER_PACKET_WAIT_MILLIS = 8
    }
}
