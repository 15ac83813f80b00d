/*
 * Wraps a handle-based Cnmpu2 channel. Pu2Open yields an IntPtr, and every other member takes that
 * handle to set the interface type, IP or URL, write a string, read a reply within a timeout, or
 * close. A handle therefore has to be obtained before any other call, and each of those calls
 * reports a Cnmpu2Error.
 */
using System;

namespace Selnevel.IJ.Setup.Core.IDllWrappers {

    public interface ICnmpu2Wrapper {
        IntPtr Pu2Open();
        Cnmpu2Error Pu2Close(IntPtr handle);
        Cnmpu2Error Pu2SetIF(IntPtr handle, Cnmpu2IfType ifType);
        Cnmpu2Error Pu2SetIP(IntPtr handle, string address);
        Cnmpu2Error Pu2SetUrl(IntPtr handle, string url);
        Cnmpu2Error Pu2Write(IntPtr handle, string sendString);
        Cnmpu2Error Pu2Read(IntPtr handle, out string recvString, int timeout);
    }

    /// <summary>
    /// Uses the same numbering as Cnmpu3Error without -20: 0 is success, 1 is NOCONTENT, negative
    /// values are failures, and no member is -9.
    /// </summary>
    public enum Cnmpu2Error {
        CNMPU2_ERR_SUCCESS = 0,
        CNMPU2_ERR_NOCONTENT = 1,
        CNMPU2_ERR_FATAL = -1,
        CNMPU2_ERR_UNKNOWN_IF_TYPE = -2,
        CNMPU2_ERR_INVALID_HANDLE = -3,
        CNMPU2_ERR_INVALID_OPERATION = -4,
        CNMPU2_ERR_INVALID_IP_FORMAT = -5,
        CNMPU2_ERR_FAILED_TO_RESOLVE = -6,
        CNMPU2_ERR_FAILED_TO_CONNECT = -7,
        CNMPU2_ERR_TOO_MATCH_SESSIONS = -8,
        CNMPU2_ERR_OPERATION_CONFLICTED = -10,
        CNMPU2_ERR_WRITING_TIMEOUT = -11,
        CNMPU2_ERR_READING_TIMEOUT = -12,
        CNMPU2_ERR_CONNECTION_ABORTED = -13,
        CNMPU2_ERR_INVALID_PARAMETER = -14,
        CNMPU2_ERR_UNKNOWN_OPTION_TYPE = -15,
        CNMPU2_ERR_INSUFFICIENT_BUFFER = -16,
        CNMPU2_ERR_SSL_FAILED_TO_VALIDATE_CERTIFICATE = -17,
        CNMPU2_ERR_URL_NOT_FOUND = -18,
        CNMPU2_ERR_FORBIDDEN = -19,
    }

    public enum Cnmpu2Bool {
        CNMPU2_FALSE = 0,
        CNMPU2_TRUE = 1,
    }

    /// <summary>
    /// Numbering starts at 1, so default(Cnmpu2IfType), which is 0, matches no interface type.
    /// </summary>
    public enum Cnmpu2IfType {
        CNMPU2_IFTYPE_HTTP = 1,
        CNMPU2_IFTYPE_PORT9100 = 2,
        CNMPU2_IFTYPE_HTTP_SSL = 3,
    }
}
