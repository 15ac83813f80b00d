/*
 * Holds the app's fixed values. A single object implements the constants interfaces of the view,
 * view model, app model, common view and utility layers, and the base launch sequence passes it to
 * AppSettingHandler before anything else. Most members are read-only auto-properties set once at
 * construction, while the expression-bodied ones are evaluated on every read. Internal static
 * members hold the command-line tokens and the app-data folder used for downloads and logs.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace Selnevel.IJ.ESetup.App.Properties
{
    internal class AppConstants : Selnevel.IJ.ESetup.View.Properties.IViewConstants, Selnevel.IJ.ESetup.ViewModel.Properties.IViewModelConstants, Selnevel.IJ.ESetup.AppModel.Properties.IAppModelConstants, Selnevel.IJ.Common.View.Properties.ICommonViewConstants, Selnevel.IJ.Common.Utility.Properties.IUtilityConstants
    {
        public int NotifyNavigateProcessingStartTime => 500;

        public int NotifyNavigateProcessingTimespan => 500;

        /// <summary>
        /// The three signal images use relative paths one folder up, under Resources/PNG, so they
        /// resolve against the location of whatever loads them.
        /// </summary>
        public string HIGH_SIGNAL_LEVEL_IMAGE
        {
            get;
        } = "../Resources/PNG/SignalStrength_High.png";


        public string MIDDLE_SIGNAL_LEVEL_IMAGE
        {
            get;
        } = "../Resources/PNG/SignalStrength_Middle.png";


        public string LOW_SIGNAL_LEVEL_IMAGE
        {
            get;
        } = "../Resources/PNG/SignalStrength_Low.png";


        public string NoItemString
        {
            get;
        } = "-";

        public string Upper4ofSerial
        {
            get;
        } = "****";
        /// <summary>
        /// Downloads go to the same folder as logs; see LogOutputPath.
        /// </summary>
        public string DOWNLOAD_FOLDER => ApplicationFolder;

        /// <summary>
        /// The static initializer runs once, when the type is initialized.
        /// SpecialFolderOption.Create makes the roaming AppData folder if it is absent,
        /// CreateDirectory adds the two app subfolders if they are missing or returns the existing
        /// folder otherwise, and FullName gives its absolute path. A failure here surfaces as a
        /// TypeInitializationException on use of AppConstants.
        /// </summary>
        private static string ApplicationFolder { get; } =
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "Selnevel", "ESETUP4")).FullName;
        public string COMMON_LATEST_XML_URL
        {
            get;
        } = "https://downloads.example/rmds/ij/ijs/cd/commonapplist_2/msu/win/0/cd_comp.xml";

        public string SEND_DETAILS_MAINTENANCE_XML_URL
        {
            get;
        } = "https://downloads-test.example/rmds/ij/ijd/privacy_policy/version.xml";

        public string SEND_DETAILS_XML_URL
        {
            get;
        } = "https://downloads.example/rmds/ij/ijd/privacy_policy/version.xml";

        /// <summary>
        /// The {0} placeholder needs one format argument before the address is usable.
        /// </summary>
        public string MODEL_LATEST_XML_URL
        {
            get;
        } = "https://downloads.example/rmds/ij/ijs/cd/{0}/msu/win/0/cd_comp.xml";

        public string ESP_APPID
        {
            get;
        } = "LESP";

        public string COMMON_LATEST_ID
        {
            get;
        } = "Common";

        public string LATEST_XML_NAME
        {
            get;
        } = "Latest.xml";

        public string SEND_DETAILS_XML_NAME
        {
            get;
        } = "SendDetails.xml";

        public string EXE_EXTENSION
        {
            get;
        } = ".exe";

        public string XML_EXTENSION
        {
            get;
        } = ".xml";

        public string USER_AGENT
        {
            get;
        } = "MasterSetup";

        public string PROXY_NAME
        {
            get;
        } = "jp.co.selnevel.MasterSetup_Proxy";

        /// <summary>
        /// Proxy name used when the application was launched by the store app ("Uluru").
        /// </summary>
        public string PROXY_NAME_ULURU
        {
            get;
        } = "34791E63_SelnevelPRINT";

        /// <summary>
        /// Path of the file telling where the SNMP community name is stored; none is given.
        /// </summary>
        public string CommunityNameStoreLocationIndicateFilePath
        {
            get;
        } = string.Empty;

        /// <summary>
        /// Devices that do not support an access point without authentication; none is listed.
        /// </summary>
        public List<string> AuthNoneUnsupportedDeviceList
        {
            get;
        } = new List<string>();

        public string REG_SERIAL_DEFAULT
        {
            get;
        } = "UNKNOWN_SERIALNUMBER";

        public string DefaultURL
        {
            get;
        } = "https://manual.example/";

        /// <summary>
        /// Both redirect bases end with '?', ready for a query string to follow.
        /// </summary>
        public string BaseURL_RD
        {
            get;
        } = "https://redirect.example/rd.cgi?";

        public string BaseURL_RD2
        {
            get;
        } = "https://redirect.example/rd2.cgi?";


        public string WebManualURL
        {
            get;
        } = "https://go.manual.example/";

        public string PortalSite
        {
            get;
        } = "https://manual.example/";

        /// <summary>
        /// These are fallbacks for an unknown device, serial, language or residence; LangDefault is
        /// a letter code, unlike the numeric IDs in RTLLangIDList.
        /// </summary>
        public string DeviceDefault
        {
            get;
        } = "Unknown";

        public string SerialDefault
        {
            get;
        } = "Unknown";

        public string LangDefault
        {
            get;
        } = "EN";

        public string ResDefault
        {
            get;
        } = "america";

        public string ContentsVer
        {
            get;
        } = "1.0";

        public string FncforRedirectServer
        {
            get;
        } = "MTSU_WM";

        public string ParamSep
        {
            get;
        } = "&";

        /// <summary>
        /// This is a whole key=value pair rather than a separator character.
        /// </summary>
        public string RedirectParamSep
        {
            get;
        } = "CNM_SEP=0";

        public string RegisterFireWallAppName
        {
            get;
        } = "Master Setup";

        /// <summary>
        /// Firewall registration names the executable by file name only, paired with the display
        /// name above.
        /// </summary>
        public string RegisterFireWallFileName
        {
            get;
        } = "ESetup.exe";

        /// <summary>
        /// Installer and EULA paths are relative, use Windows separators and come in 64-bit and
        /// 32-bit pairs under separate top folders.
        /// </summary>
        public string ESP_APP_PATH64
        {
            get;
        } = @"64bit\Installer\Setup.exe";

        public string ESP_APP_PATH
        {
            get;
        } = @"32bit\Installer\Setup.exe";

        public string ESP_EULA_PATH64
        {
            get;
        } = @"64bit\EULA";

        public string ESP_EULA_PATH
        {
            get;
        } = @"32bit\EULA";

        /// <summary>
        /// Language IDs are held as decimal strings, the form CaptureMode produces with invariant
        /// formatting.
        /// </summary>
        public List<string> RTLLangIDList
        {
            get;
        } = new List<string> { "1025", "1037" };

        /// <summary>
        /// Forwards to AppSettingHandler on every read, so the layers see the handler's current
        /// value rather than one taken at construction.
        /// </summary>
        public bool IsDevelopmentVersion => AppSettingHandler.IsDevelopmentVersion;

        /// <summary>
        /// The mode switches and parameter tokens below start with a slash; the _VALUE_ entries are
        /// plain value strings grouped under the parameter whose name they extend.
        /// </summary>
        internal static string EXEMODE_NORMAL { get; } = "/L";

        internal static string EXEMODE_DEBUG { get; } = "/DEBUG";

        internal static string EXEMODE_CAPTURE { get; } = "/CAPTURE";

        internal static string EXEMODE_SETTING { get; } = "/SETTING";

        internal static string EXEPARAM_LANGID { get; } = "/LANGID";

        internal static string EXEPARAM_DOTNET_VERSION { get; } = "/NET";

        internal static string EXEPARAM_DOTNET_INSTALLTIME { get; } = "/TIME";

        internal static string EXEPARAM_LOGINUSERACCOUNT { get; } = "/USER";

        internal static string EXEPARAM_LOGINUSERACCOUNT_VALUE_ADMIN { get; } = "ADMIN";

        internal static string EXEPARAM_LOGINUSERACCOUNT_VALUE_STANDARD { get; } = "STANDARD";

        internal static string EXEPARAM_LOGOUT_LISTENER { get; } = "/LOGOUT";

        internal static string EXEPARAM_RESIDENCE { get; } = "/RESIDENCE";

        internal static string EXEPARAM_RESIDENCE_VALUE_ASIA { get; } = "asia";

        internal static string EXEPARAM_RESIDENCE_VALUE_EUROPE { get; } = "europe";

        /// <summary>
        /// This matches ResDefault, so the default residence equals this parameter value.
        /// </summary>
        internal static string EXEPARAM_RESIDENCE_VALUE_AMERICA { get; } = "america";

        internal static string EXEPARAM_RESIDENCE_VALUE_OCEANIA { get; } = "oceania";

        internal static string EXEPARAM_RESIDENCE_VALUE_ASIA_JP { get; } = "asia_jp";

        internal static string EXEPARAM_LOGOUT_LISTENER_VALUE_FILE { get; } = "FILE";

        internal static string EXEPARAM_LOGOUT_LISTENER_VALUE_VSCMD { get; } = "VSCMD";

        internal static string EXEPARAM_LOGOUT_LISTENER_VALUE_CMD { get; } = "CMD";

        internal static string EXEPARAM_LOGLEVEL { get; } = "/LOGLEVEL";
        
        internal static string EXEPARAM_ONLINEPATH_IN { get; } = "/ONLINEPATH_IN";

        internal static string EXEPARAM_ONLINEPATH_OUT { get; } = "/ONLINEPATH_OUT";

        internal static string EXEPARAM_OFFLINEPATH_IN { get; } = "/OFFLINEPATH";

        internal static string EXEPARAM_OFFLINEMODE { get; } = "/OFFLINEMODE";
        internal static string EXEPARAM_CHANGETIMEOUT { get; } = "/CHANGETIMEOUT";
        internal static string EXEPARAM_CHANGESUPPORTEDDEVICE { get; } = "/CHANGESUPPORTEDDEVICE";

        internal static string EXEPARAM_TSHARK_ADAPTERNAME { get; } = "/TSHARKADAPTERNAME";

        internal static string EXEPARAM_TSHARK_ARGS { get; } = "/TSHARKARGS";

        internal static string EXEPARAM_TSHARK_PATH { get; } = "/TSHARKPATH";

        internal static string EXEPARAM_DEFAULT { get; } = "/DEFAULT";

        /// <summary>
        /// Store-app user whose app folder holds the launch JSON.
        /// </summary>
        internal static string EXEPARAM_USERNAME { get; } = "/USERNAME";

        /// <summary>
        /// Folder, within the store app's folder, that holds the launch JSON.
        /// </summary>
        internal static string EXEPARAM_INTEGRATIONFOLDERNAME { get; } = "/INTEGRATIONFOLDERNAME";

        internal static string DebugTmpFile { get; } = "ESetup.Debug.dll";

        /// <summary>
        /// A bare file name; ESetupExeModeBase checks for it in the current directory before debug
        /// and capture modes go on.
        /// </summary>
        internal static string DebugModuleName { get; } = "ESetup.Debug.dll";

        /// <summary>
        /// Same folder as DOWNLOAD_FOLDER, so the operation log, the packet logger's output folder
        /// and downloads all share it.
        /// </summary>
        internal static string LogOutputPath => ApplicationFolder;
    }
}
