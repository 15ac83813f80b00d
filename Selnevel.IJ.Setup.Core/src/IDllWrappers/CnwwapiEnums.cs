/*
 * Error, connection-mode, firewall-profile, registry-root and registry-type codes for the Cnwwapi
 * layer.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers {
    public enum CnwwapiError {
        CNWWAPI_ERROR_CODE_SUCCESS = 0,
        CNWWAPI_ERROR_CODE_OTHER = -1,
        CNWWAPI_ERROR_CODE_PARAM = -2,
        CNWWAPI_ERROR_CODE_PRIVILEGES = -3,
        CNWWAPI_ERROR_CODE_TIMEOUT = -4
    }

    public enum CnwwapiConnectMode {
        CNWWAPI_CONNECT_MODE_UNKNOWN = 0,
        CNWWAPI_CONNECT_MODE_WIRED = 1,
        CNWWAPI_CONNECT_MODE_WIRELESS = 2
    }

    /// <summary>
    /// These are sequential values, not bit flags: ALL is 0, and PUBLIC is 3 although 3 = DOMAIN |
    /// PRIVATE, so OR-ing two profiles produces PUBLIC.
    /// </summary>
    public enum CnwwapiFirewallProfile {
        CNWWAPI_FW_PROFILE_FLAG_ALL = 0,
        CNWWAPI_FW_PROFILE_FLAG_DOMAIN = 1,
        CNWWAPI_FW_PROFILE_FLAG_PRIVATE = 2,
        CNWWAPI_FW_PROFILE_FLAG_PUBLIC = 3
    }

    /// <summary>
    /// Small indices from 0 to 5, not the Win32 predefined HKEY handle values.
    /// </summary>
    public enum CnwwapiHkeyFlag {
        CNWWAPI_HKEY_FLAG_HKCR = 0,
        CNWWAPI_HKEY_FLAG_HKCC = 1,
        CNWWAPI_HKEY_FLAG_HKCU = 2,
        CNWWAPI_HKEY_FLAG_HKLM = 3,
        CNWWAPI_HKEY_FLAG_HKPD = 4,
        CNWWAPI_HKEY_FLAG_HKU = 5
    }

    /// <summary>
    /// The values equal the Win32 REG_* type constants, so they line up with native registry type
    /// codes.
    /// </summary>
    public enum CnwwapiRegType {
        CNWWAPI_REGTYPE_FLAG_REG_SZ = 1,
        CNWWAPI_REGTYPE_FLAG_REG_BINARY = 3,
        CNWWAPI_REGTYPE_FLAG_REG_DWORD = 4,
        CNWWAPI_REGTYPE_FLAG_REG_MULTI_SZ = 7,
        CNWWAPI_REGTYPE_FLAG_REG_QWORD = 11
    }
}
