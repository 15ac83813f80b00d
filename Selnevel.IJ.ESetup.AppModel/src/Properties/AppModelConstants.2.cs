/*
 * Defines the result codes of the OS comparison and the contract for fixed server addresses, file
 * names, folders and default values. The InternalsVisibleTo attribute gives the named assembly
 * access to this assembly's internal types.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.Utility;

[assembly: InternalsVisibleTo("Common.SetupResourceExtract.RedistWin")]

namespace Selnevel.IJ.ESetup.AppModel.Properties
{
    /// <summary>
    /// Per-entry outcome of comparing a supported-OS entry with the running OS. IsSupportOS checks
    /// them in the order MATCH, LOW_LIMIT, LOW_SP, HIGH.
    /// </summary>
    internal enum OSCompareResult
    {
        OS_COMPARE_MATCH,
        OS_COMPARE_HIGH,
        OS_COMPARE_LOW,
        OS_COMPARE_LOW_SP,
        OS_COMPARE_LOW_LIMIT
    }

    public interface IAppModelConstants
    {
        string COMMON_LATEST_XML_URL { get; }

        string SEND_DETAILS_MAINTENANCE_XML_URL { get; }

        string SEND_DETAILS_XML_URL { get; }

        /// <summary>
        /// A format string whose {0} receives the formatted device ID.
        /// </summary>
        string MODEL_LATEST_XML_URL { get; }

        string ESP_APPID { get; }

        string COMMON_LATEST_ID { get; }

        string LATEST_XML_NAME { get; }

        string SEND_DETAILS_XML_NAME { get; }

        string DOWNLOAD_FOLDER { get; }

        string EXE_EXTENSION { get; }

        string XML_EXTENSION { get; }

        string USER_AGENT { get; }

        string PROXY_NAME { get; }

        string PROXY_NAME_ULURU { get; }

        string REG_SERIAL_DEFAULT { get; }

        /// <summary>
        /// Fallback manual address when no class or culture entry is found.
        /// </summary>
        string DefaultURL { get; }

        string BaseURL_RD { get; }

        string BaseURL_RD2 { get; }

        string WebManualURL { get; }

        string DeviceDefault { get; }

        string SerialDefault { get; }

        string LangDefault { get; }

        string ResDefault { get; }

        string ContentsVer { get; }

        string ParamSep { get; }

        string RedirectParamSep { get; }

        string RegisterFireWallAppName { get; }

        string RegisterFireWallFileName { get; }

        string ESP_APP_PATH64 { get; }

        string ESP_APP_PATH { get; }

        string ESP_EULA_PATH64 { get; }

        string ESP_EULA_PATH { get; }

        string PortalSite { get; }

        /// <summary>
        /// When true, the maintenance send-details address is used.
        /// </summary>
        bool IsDevelopmentVersion { get; }
        string CommunityNameStoreLocationIndicateFilePath { get; }
        List<string> AuthNoneUnsupportedDeviceList { get; }
    }
}
