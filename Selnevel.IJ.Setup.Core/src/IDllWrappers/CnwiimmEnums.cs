/*
 * Mode, plug-and-play, port, error and status codes for the Cnwiimm layer. The status enum is
 * unsigned so that it can hold a top-bit mask.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers {
    public enum CnwiimmModeType {
        CNWIIMM_MODE_TYPE_DRIVERINST = 0,
        CNWIIMM_MODE_TYPE_MASTERSETUP = 1,
        CNWIIMM_MODE_TYPE_ULURUSETUP = 2
    }

    public enum CnwiimmPlugAndPlayType {
        CNWIIMM_PLUGANDPLAY_TYPE_ALWAYS = 0
    }

    public enum CnwiimmPortType {
        CNWIIMM_PORT_TYPE_AUTO = 0,
        CNWIIMM_PORT_TYPE_DNS = 1,
        CNWIIMM_PORT_TYPE_WSD = 2,
        CNWIIMM_PORT_TYPE_LLMNR = 3,
        CNWIIMM_PORT_TYPE_IPADDRESS = 4,
        CNWIIMM_PORT_TYPE_SETHOSTNAME_DNS = 5,
        CNWIIMM_PORT_TYPE_SETHOSTNAME_LLMNR = 6
    }

    /// <summary>
    /// Unlike the other error enums, failures here are positive (2 to 8), and both 0 and 1 are
    /// successes, so a success test has to accept 1 as well as 0.
    /// </summary>
    public enum CnwiimmErrorCode {
        CNWIIMM_ERROR_CODE_SUCCESS = 0,
        CNWIIMM_ERROR_CODE_SUCCESS_NO_PRINTER = 1,
        CNWIIMM_ERROR_CODE_CANCEL = 2,
        CNWIIMM_ERROR_CODE_OTHER = 3,
        CNWIIMM_ERROR_CODE_PARAM = 4,
        CNWIIMM_ERROR_CODE_SHARED_MEM = 5,
        CNWIIMM_ERROR_CODE_STATUS = 6,
        CNWIIMM_ERROR_CODE_ENDCODE = 7,
        CNWIIMM_ERROR_CODE_RUN_EXE = 8
    }

    /// <summary>
    /// The uint base type lets 0x80000000 be declared directly. Phases come in START/END/ERROR
    /// triples at 5 to 7, 8 to 0x0a, 0x0b to 0x0d and 0x0e to 0x10, then CANCEL at 0x11; no member
    /// has a value from 1 to 4.
    /// </summary>
    public enum CnwiimmStatusCode : uint {
        CNWIIMM_STATUS_UNKNOWN = 0x00000000,
        CNWIIMM_STATUS_INSTALL_START = 0x00000005,
        CNWIIMM_STATUS_INSTALL_END = 0x00000006,
        CNWIIMM_STATUS_INSTALL_ERROR = 0x00000007,
        CNWIIMM_STATUS_CREATE_NETWORK_PORT_START = 0x00000008,
        CNWIIMM_STATUS_CREATE_NETWORK_PORT_END = 0x00000009,
        CNWIIMM_STATUS_CREATE_NETWORK_PORT_ERROR = 0x0000000a,
        CNWIIMM_STATUS_EXECUTE_EXAPP_AFTER_CREAT_PORT_START = 0x0000000b,
        CNWIIMM_STATUS_EXECUTE_EXAPP_AFTER_CREAT_PORT_END = 0x0000000c,
        CNWIIMM_STATUS_EXECUTE_EXAPP_AFTER_CREAT_PORT_ERROR = 0x0000000d,
        CNWIIMM_STATUS_EXECUTE_AFTER_CREAT_PORT_START = 0x0000000e,
        CNWIIMM_STATUS_EXECUTE_AFTER_CREAT_PORT_END = 0x0000000f,
        CNWIIMM_STATUS_EXECUTE_AFTER_CREAT_PORT_ERROR = 0x00000010,
        CNWIIMM_STATUS_CANCEL = 0x00000011,
        /// <summary>
        /// EXCEPTION_MASK is the only member with the top bit set. "status &amp; EXCEPTION_MASK"
        /// picks out that bit: 0x80000007 &amp; 0x80000000 gives 0x80000000, while 0x00000007 gives
        /// 0.
        /// </summary>
        CNWIIMM_STATUS_EXCEPTION_MASK = 0x80000000
    }
}
