/*
 * Maps the Cnmpu3 layer's native result and boolean integers to named values, with FALSE as 0 and
 * TRUE as 1.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers {
    public enum Cnmpu3Bool {
        CNMPU3_FALSE = 0,
        CNMPU3_TRUE = 1,
    }

    /// <summary>
    /// Zero is success and NOCONTENT is the only positive code, so "result &lt; 0" separates the
    /// failures. No member is -9, so Enum.IsDefined is false for that value. Values -1 to -19 match
    /// Cnmpu2Error member for member, and -20 is added here.
    /// </summary>
    public enum Cnmpu3Error {
        CNMPU3_ERR_SUCCESS = 0,
        CNMPU3_ERR_NOCONTENT = 1,
        CNMPU3_ERR_FATAL = -1,
        CNMPU3_ERR_UNKNOWN_IF_TYPE = -2,
        CNMPU3_ERR_INVALID_HANDLE = -3,
        CNMPU3_ERR_INVALID_OPERATION = -4,
        CNMPU3_ERR_INVALID_IP_FORMAT = -5,
        CNMPU3_ERR_FAILED_TO_RESOLVE = -6,
        CNMPU3_ERR_FAILED_TO_CONNECT = -7,
        CNMPU3_ERR_TOO_MATCH_SESSIONS = -8,
        CNMPU3_ERR_OPERATION_CONFLICTED = -10,
        CNMPU3_ERR_WRITING_TIMEOUT = -11,
        CNMPU3_ERR_READING_TIMEOUT = -12,
        CNMPU3_ERR_CONNECTION_ABORTED = -13,
        CNMPU3_ERR_INVALID_PARAMETER = -14,
        CNMPU3_ERR_UNKNOWN_OPTION_TYPE = -15,
        CNMPU3_ERR_INSUFFICIENT_BUFFER = -16,
        CNMPU3_ERR_SSL_FAILED_TO_VALIDATE_CERTIFICATE = -17,
        CNMPU3_ERR_URL_NOT_FOUND = -18,
        CNMPU3_ERR_FORBIDDEN = -19,
        CNMPU3_ERR_INTERFACE_NOT_FOUND = -20,
    }
}
