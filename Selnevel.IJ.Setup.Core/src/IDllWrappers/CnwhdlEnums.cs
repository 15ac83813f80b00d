/*
 * Error, download-state and secure-protocol codes for the Cnwhdl layer, as plain enums over native
 * integers.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers {

    public enum CnwhdlError {
        CNWHDL_ERROR_CODE_SUCCESS = 0,
        CNWHDL_ERROR_CODE_PARAM = -1,
        CNWHDL_ERROR_CODE_MEMORY = -2,
        CNWHDL_ERROR_CODE_LOCKED = -3,
        CNWHDL_ERROR_CODE_OTHER = -4
    }

    /// <summary>
    /// PROCESSING is the only positive state and COMPLETE is 0, so any negative state means the
    /// download ended without completing.
    /// </summary>
    public enum CnwhdlDownloadState {
        CNWHDL_DOWNLOAD_STATE_PROCESSING = 1,
        CNWHDL_DOWNLOAD_STATE_COMPLETE = 0,
        CNWHDL_DOWNLOAD_STATE_CANCELED = -1,
        CNWHDL_DOWNLOAD_STATE_ERR_OTHER = -2,
        CNWHDL_DOWNLOAD_STATE_ERR_NETWORK = -3,
        CNWHDL_DOWNLOAD_STATE_ERR_PROXY = -4,
        CNWHDL_DOWNLOAD_STATE_ERR_TIMEOUT = -5,
        CNWHDL_DOWNLOAD_STATE_ERR_FILE = -6
    }

    /// <summary>
    /// Each value is a single bit (0x8, 0x20, 0x80, 0x200, 0x800), so versions can be OR'd: TLS1_1
    /// | TLS1_2 = 0xA00. Without [Flags], ToString on that result gives "2560".
    /// </summary>
    public enum CnwhdlSecureFlag {
        CNWHDL_SECURE_FLAG_SSL2 = 0x00000008,
        CNWHDL_SECURE_FLAG_SSL3 = 0x00000020,
        CNWHDL_SECURE_FLAG_TLS1 = 0x00000080,
        CNWHDL_SECURE_FLAG_TLS1_1 = 0x00000200,
        CNWHDL_SECURE_FLAG_TLS1_2 = 0x00000800
    }
}
