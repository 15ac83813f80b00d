/*
 * Exchanges setup parameters and results with a store app through two JSON files in the app's
 * LocalState area. ReadJson resolves and checks the folder, then deserializes and validates the
 * input file into static properties. It also remembers the folder in jsonFolder and always tries
 * to delete the input afterwards. The result properties start as a failure and change through
 * SetJsonParamResult and the public setters. WriteJson, run at close, serializes them into the
 * output file in the folder ReadJson remembered, so ReadJson must run first. Read errors clear
 * IsJsonFileOK and extend TraceLog, while write and delete errors are only logged.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreHandlers;

namespace Selnevel.IJ.ESetup.AppModel.ESetupAppModels
{
    /// <summary>
    /// Json Serialization/Deserialization Class
    /// UStoEPM.json   : Selnevel Print Order => ESetupUStoEPMParam => ePrintSetup.exe
    /// EPMtoUS.json   : ePrintSetup.exe   => ESetupEPMtoUSParam => Selnevel Print Order
    /// </summary>
    [DataContractAttribute]
    internal class ESetupUStoEPMParam
    {
        /// <summary> Launch Mode: Only "CANONPRINT" </summary>
        [DataMember(Name = "LAUNCHFROM")]
        internal string LAUNCHFROM { get; set; }

        /// <summary> UserLocale: For Selnevel Support</summary>
        [DataMember(Name = "USERLOCALE")]
        internal string USERLOCALE { get; set; }

        /// <summary> Language: LCID</summary>
        [DataMember(Name = "LANGID")]
        internal string LANGID { get; set; }

        /// <summary> UserAgree: Analytics</summary>
        [DataMember(Name = "ANALYSISAGREE")]
        internal string ANALYSISAGREE { get; set; }

        /// <summary> Target Printer: deviceID</summary>
        [DataMember(Name = "DEVICEID")]
        internal string DEVICEID { get; set; }

        /// <summary> Compare Printer: Printer-serial</summary>
        [DataMember(Name = "SERIAL")]
        internal string SERIAL { get; set; }

        /// <summary> If IP connection then search IP from Store App explicitly </summary>
        [DataMember(Name = "SEARCHEDIP")]
        internal string SEARCHEDIP { get; set; } = null;

        /// <summary> SEARCHEDIP IP type: Only "IPV4" "IPV6" "HOST" </summary>
        [DataMember(Name = "SEARCHEDIPTYPE")]
        internal string SEARCHEDIPTYPE { get; set; } = null;
    }

    /// <summary>
    /// Json Serialization/Deserialization Class
    /// UStoEPM.json   : Selnevel Print Order => ESetupUStoEPMParam => ePrintSetup.exe
    /// EPMtoUS.json   : ePrintSetup.exe   => ESetupEPMtoUSParam => Selnevel Print Order
    /// </summary>
    [DataContractAttribute]
    internal class ESetupEPMtoUSParam
    {
        /// <summary> Setup Result:   SUCCESS or FAIL</summary>
        [DataMember(Name = "RESULT")]
        internal string RESULT { get; set; } = null;

        /// <summary> If RESULT = FAIL, Failed Reason</summary>
        [DataMember(Name = "FAILDETAIL")]
        internal string FAILDETAIL { get; set; } = null;

        /// <summary> Print system added  : ePrintSetup.exe => Print Order : 0 or 1</summary>
        [DataMember(Name = "RESTART")]
        internal int RESTART { get; set; }

        /// <summary> Print system name   : ePrintSetup.exe => Print Order : "SelnevelTS2700"</summary>
        [DataMember(Name = "PRTNAME")]
        internal string PRTNAME { get; set; }

        /// <summary> Print system Serial : ePrintSetup.exe => Print Order : "MODEL:MK8701;IP:53872B00BX;"</summary>
        [DataMember(Name = "SERIAL")]
        internal string SERIAL { get; set; }

        /// <summary> USB Connection      : ePrintSetup.exe => Print Order : 0 or 1</summary>
        [DataMember(Name = "USB")]
        internal int USB { get; set; }

        /// <summary> Mapping Icon Name   : ePrintSetup.exe => Print Order : "TS2700series.ico"</summary>
        [DataMember(Name = "PRTICONNAME")]
        internal string PRTICONNAME { get; set; }

        /// <summary> Print Status        : ePrintSetup.exe => Print Order : true (run) or false(never run)</summary>
        [DataMember(Name = "TESTPRINT")]
        internal bool TESTPRINT { get; set; }
    }

    /// <summary>
    /// Json Serialization/Deserialization Class
    /// UStoEPM.json   : Selnevel Print Order => ESetupUStoEPMParam => ePrintSetup.exe
    /// EPMtoUS.json   : ePrintSetup.exe   => ESetupEPMtoUSParam => Selnevel Print Order
    /// </summary>
    public class ESetupJsonHandler
    {
        /// <summary> LCID_EN </summary>
        static readonly string LCID_EN = "1033";

        /// <summary> Input Json file name </summary>
        static readonly string InputFileName = "UStoEPM.json";

        /// <summary> Output Json file name </summary>
        static readonly string OutputFileName = "EPMtoUS.json";

        /// <summary> ESetupJsonHandler</summary>
        static readonly string PathString = @"\AppData\Local\Packages\PACKAGE_FAMILY_NAME_PLACEHOLDER\LocalState\";

        /// <summary>UStoEPM.json </summary>
        private static string jsonFolder;

        /// <summary>  Static Properties</summary>
        public static bool IsLaunchFromUluru { get; set; }
        /// <summary>  Static Properties</summary>
        public static bool IsJsonFileOK { get; private set; }
        /// <summary>  Static Properties</summary>
        public static string TraceLog { get; private set; }
        /// <summary>  Static Properties</summary>
        public static string JsonParamLaunchFrom { get; private set; }
        /// <summary>  Static Properties</summary>
        public static string JsonParamLangID { get; private set; }
        /// <summary>  Static Properties</summary>
        public static string JsonParamDeviceID { get; private set; }
        /// <summary>  Static Properties</summary>
        public static string JsonParamSerial { get; private set; }
        /// <summary>  Static Properties</summary>
        public static string JsonParamSearchedIP { get; private set; }
        /// <summary>  Static Properties</summary>
        public static bool JsonParamSearchedIPTypeSupport { get; private set; }
        /// <summary>  Static Properties</summary>
        public static bool JsonParamAnalysisAgree { get; private set; }
        /// <summary>  Static Properties</summary>
        public static bool JsonParamAnalysisAgreeExist { get; private set; }
        /// <summary>  Static Properties</summary>
        public static string JsonParamUserLocale { get; private set; }

        /// <summary>  Static Properties</summary>
        public static string JsonParamResult { get; set; } = "FAIL";
        /// <summary>  Static Properties</summary>
        public static string JsonParamFailDetail { get; set; } = "SETUPFAIL"; 
        /// <summary>  Static Properties</summary>
        public static int JsonParamRestart { get; set; } = 0;
        /// <summary>  Static Properties</summary>
        public static string JsonParamPrtname { get; set; } = string.Empty;
        /// <summary>  Static Properties</summary>
        public static string JsonParamSerialOut { get; set; } = string.Empty;
        /// <summary>  Static Properties</summary>
        public static int JsonParamUSB { get; set; } = 0;
        /// <summary>  Static Properties</summary>
        public static string JsonParamPrtIconName { get; set; } = string.Empty;
        /// <summary>  Static Properties</summary>
        public static bool JsonParamTestPrint { get; set; } = false;

        /// <summary>
        /// Read Json  StoreApp -> Standalone
        /// </summary>
        /// <param name="username">microsoftstoreUserId</param>
        /// <param name="integrationfoldername">integrationfoldername</param>
        public static void ReadJson(string username, string integrationfoldername)
        {
            // Assumed good until any step below throws; the catch is the only place that clears
            // it.
            IsJsonFileOK = true;

            // Reset so a failed folder lookup leaves no folder from an earlier call; a later
            // WriteJson then fails inside its own catch and only logs.
            jsonFolder = null;
            string jsonFilePath = null;

            // Every failure, including the validation checks that throw on purpose, lands in the
            // single catch below, so callers see a flag rather than an exception.
            try
            {
                jsonFolder = GetJsonFolder(username, integrationfoldername);
                // For example, a folder ending in \LocalState\F gives \LocalState\F\UStoEPM.json.
                jsonFilePath = jsonFolder + @"\" + InputFileName;

                if (File.Exists(jsonFilePath) == false)
                {
                    // A missing file counts as a failed read; jsonFilePath is already set, so the
                    // delete below still runs and simply finds nothing.
                    throw new Exception("Json file not found: " + jsonFilePath);
                }

                string jsonText = File.ReadAllText(jsonFilePath);
                // The raw input is recorded before parsing, so malformed JSON still shows up in
                // the trace next to the failure message.
                TraceLog = "JsonText: " + jsonText;

                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(jsonText)))
                {
                    // Members are matched by their DataMember names; members absent from the input
                    // keep their defaults, which is null for every string.
                    DataContractJsonSerializer deserializer = new DataContractJsonSerializer(typeof(ESetupUStoEPMParam));
                    // A JSON document that is just null yields a null object here, and the member
                    // access on the next line then throws into the catch.
                    ESetupUStoEPMParam jsonParamData = deserializer.ReadObject(ms) as ESetupUStoEPMParam;

                    // An exact, case-sensitive match against the only accepted launch source.
                    if (jsonParamData.LAUNCHFROM != "CANONPRINT")
                    {
                        throw new Exception("JsonParamError: LAUNCHFROM is not CANONPRINT.");
                    }

                    // DEVICEID and SERIAL are required; SEARCHEDIP is optional.
                    if (string.IsNullOrEmpty(jsonParamData.DEVICEID))
                    {
                        throw new Exception("JsonParamError: DEVICEID is null or empty.");
                    }

                    if (string.IsNullOrEmpty(jsonParamData.SERIAL))
                    {
                        throw new Exception("JsonParamError: SERIAL is null or empty.");
                    }

                    // && binds tighter than ||, so this rejects the input when an IP is present
                    // and its type is empty or none of the three accepted values. An IP with type
                    // "ipv4" fails because the comparison is case-sensitive; an empty IP passes
                    // with any type.
                    if (string.IsNullOrEmpty(jsonParamData.SEARCHEDIP) == false &&
                        (string.IsNullOrEmpty(jsonParamData.SEARCHEDIPTYPE) ||
                         jsonParamData.SEARCHEDIPTYPE != "IPV4" &&
                         jsonParamData.SEARCHEDIPTYPE != "IPV6" &&
                         jsonParamData.SEARCHEDIPTYPE != "HOST"))
                    {
                        throw new Exception("JsonParamError: SEARCHEDIPTYPE is null/empty/not support value.");
                    }

                    // Start saving in the static property
                    ESetupJsonHandler.JsonParamLaunchFrom = jsonParamData.LAUNCHFROM;
                    // Assignments start only after every check has passed, so a rejected file
                    // leaves all parameter properties at their previous values. A locale is kept
                    // only when it is exactly two characters long: "JP" is kept, while "ja-JP" or
                    // a missing value becomes empty.
                    ESetupJsonHandler.JsonParamUserLocale = jsonParamData.USERLOCALE?.Length == 2 ? jsonParamData.USERLOCALE : string.Empty;
                    // An empty LANGID, or one that is not a key of
                    // EPISOAndLCIDCorrespondenceDictionary, falls back to LCID_EN, so a missing
                    // value becomes "1033".
                    ESetupJsonHandler.JsonParamLangID = string.IsNullOrEmpty(jsonParamData.LANGID) || (AppModelDictionaries.EPISOAndLCIDCorrespondenceDictionary.ContainsKey(jsonParamData.LANGID) == false) ? LCID_EN : jsonParamData.LANGID;
                    // Presence and value are tracked separately: "yes" gives exist true and agree
                    // false, and an absent member makes both false.
                    ESetupJsonHandler.JsonParamAnalysisAgreeExist = jsonParamData.ANALYSISAGREE != null;
                    // TryParse accepts "true" or "false" in any letter case; on failure it sets
                    // analysis to false, and its return value is not used.
                    Boolean.TryParse(jsonParamData.ANALYSISAGREE, out var analysis);
                    ESetupJsonHandler.JsonParamAnalysisAgree = analysis;
                    ESetupJsonHandler.JsonParamDeviceID = jsonParamData.DEVICEID;
                    ESetupJsonHandler.JsonParamSerial = jsonParamData.SERIAL;
                    ESetupJsonHandler.JsonParamSearchedIP = jsonParamData.SEARCHEDIP;
                    // Only IPV4 sets this flag; IPV6 and HOST pass validation but leave it false.
                    // The flag depends on the type alone, even when no IP was given.
                    ESetupJsonHandler.JsonParamSearchedIPTypeSupport = jsonParamData.SEARCHEDIPTYPE == "IPV4"; // Only IPv4 supports
                }
            }
            catch (Exception ex)
            {
                IsJsonFileOK = false;
                // TraceLog still holds the raw text when parsing failed after the file was read;
                // after an earlier failure it keeps its prior value, and appending to null gives
                // just the message.
                TraceLog += "\r\nRead Json Failed:" + ex.Message.ToString(CultureInfo.InvariantCulture);
            }

            // Non-null exactly when the folder was resolved, so the input file is deleted after
            // both successful and failed reads and is consumed only once.
            if (jsonFilePath != null)
            {
                DeleteJson(jsonFilePath);
            }
        }

        /// <summary>
        /// Get the integration folder below the user's LocalState folder
        /// </summary>
        /// <param name="username">microsoftstoreUserId</param>
        /// <param name="integrationfoldername">integrationfoldername</param>
        /// <returns>full folder path</returns>
        private static string GetJsonFolder(string username, string integrationfoldername)
        {
            string willProfilePath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            // GetFullPath collapses "..", so the parent of the current profile becomes the base
            // that every store-user folder must sit under.
            string usersFolder = Path.GetFullPath(willProfilePath + @"\..\");
            string localStateFolder = Path.GetFullPath(usersFolder + username + PathString);
            // ".." segments inside either name are collapsed here too, which is why the
            // containment checks run on the resolved paths.
            string folder = Path.GetFullPath(localStateFolder + integrationfoldername);

            // Both levels are checked: the username must stay below the users folder and the
            // integration folder below LocalState. An integration folder name of "..\..\x"
            // resolves above LocalState and throws, while an empty name yields LocalState itself,
            // which passes.
            if (IsInFolder(usersFolder, localStateFolder) == false || IsInFolder(localStateFolder, folder) == false)
            {
                throw new Exception("JsonParamError: folder is outside LocalState.");
            }

            return folder;
        }

        /// <summary>
        /// Whether path lies within baseFolder
        /// </summary>
        /// <param name="baseFolder">full base folder path</param>
        /// <param name="path">full path</param>
        /// <returns>true: within baseFolder</returns>
        private static bool IsInFolder(string baseFolder, string path)
        {
            // Both sides get a trailing separator so only whole folder names match: base C:\Data
            // and path C:\Database become C:\Data\ and C:\Database\, so the prefix test fails,
            // while C:\Data itself passes. The separator is the one GetFullPath gives them.
            string separator = Path.DirectorySeparatorChar.ToString();
            string root = baseFolder.EndsWith(separator, StringComparison.Ordinal) ? baseFolder : baseFolder + separator;
            string target = path.EndsWith(separator, StringComparison.Ordinal) ? path : path + separator;
            // Letter case is ignored, the way Windows compares paths.
            return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Write Json  Standalone -> StoreApp
        /// </summary>
        public static void WriteJson()
        {
            // Results are written only when the launch came through the store app; otherwise
            // nothing is written.
            if (IsLaunchFromUluru == false)
            {
                return;
            }

            // Takes a snapshot of the result properties at call time; unless they were changed,
            // they report FAIL with the SETUPFAIL detail and empty or zero values.
            WriteJson(new ESetupEPMtoUSParam()
            {
                RESULT = ESetupJsonHandler.JsonParamResult,
                FAILDETAIL = ESetupJsonHandler.JsonParamFailDetail,
                RESTART = ESetupJsonHandler.JsonParamRestart,
                PRTNAME = ESetupJsonHandler.JsonParamPrtname,
                SERIAL = ESetupJsonHandler.JsonParamSerialOut,
                USB = ESetupJsonHandler.JsonParamUSB,
                PRTICONNAME = ESetupJsonHandler.JsonParamPrtIconName,
                TESTPRINT = ESetupJsonHandler.JsonParamTestPrint,
            });
        }

        /// <summary>
        /// Set Json Param Result
        /// </summary>
        /// <param name="type">Class of UluruResultType</param>
        public static void SetJsonParamResult(UluruResultType type)
        {
            // Reset first so every type other than success reports FAIL, whatever an earlier call
            // set.
            ESetupJsonHandler.JsonParamResult = "FAIL";

            switch (type)
            {
                case UluruResultType.SUCCESS:
                    ESetupJsonHandler.JsonParamResult = "SUCCESS";
                    // SUCCESS clears the detail so no earlier failure reason goes out with it.
                    ESetupJsonHandler.JsonParamFailDetail = string.Empty; // Unnecessary
                    break;
                case UluruResultType.LOWRESOLUTION:
                    ESetupJsonHandler.JsonParamFailDetail = "LOWRESOLUTION";
                    break;
                case UluruResultType.UNSUPPORTOS:
                    ESetupJsonHandler.JsonParamFailDetail = "UNSUPPORTOS";
                    break;
                case UluruResultType.PARAMERROR:
                    ESetupJsonHandler.JsonParamFailDetail = "PARAMERROR";
                    break;
                case UluruResultType.SETUPFAIL:
                    ESetupJsonHandler.JsonParamFailDetail = "SETUPFAIL";
                    break;
                // An unlisted type leaves the result at FAIL and the fail detail at whatever it
                // held before.
                default:
                    break;
            }
        }

        /// <summary>
        /// Write Json  Standalone -> StoreApp
        /// </summary>
        /// <typeparam name="T">ESetupEPMtoUSParam</typeparam>
        /// <param name="data">ESetupEPMtoUSParam Instance</param>
        private static void WriteJson<T>(T data)
        {
            try
            {
                // CreateDirectory recreates the folder if it is missing and returns its full path;
                // a null jsonFolder throws here and is caught below.
                string jsonFilePath = Directory.CreateDirectory(jsonFolder).FullName + @"\" + OutputFileName;

                // Any output left from an earlier run is removed before the new file is written.
                if (File.Exists(jsonFilePath))
                {
                    File.Delete(jsonFilePath);
                }

                string jsonString;
                using (MemoryStream ms = new MemoryStream())
                {
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
                    // The arguments are UTF-8, ownsStream false so disposing the writer leaves ms
                    // open for ToArray, and indent true for indented output.
                    using (XmlDictionaryWriter writer = JsonReaderWriterFactory.CreateJsonWriter(
                                              ms, Encoding.UTF8, false, true))
                    {
                        serializer?.WriteObject(writer, data);
                        // Flushed so all of the JSON has reached ms before it is read.
                        writer.Flush();
                    }

                    // The serializer escapes "/" as "\/"; the replace restores plain slashes, so
                    // "\/x" in a value becomes "/x".
                    jsonString = Encoding.UTF8.GetString(ms.ToArray()).Replace(@"\/", "/");
                }

                using (var file = new FileStream(jsonFilePath, FileMode.Create))
                {
                    // UTF8Encoding(false) writes no byte order mark, so the file starts directly
                    // with the JSON text.
                    using (var sw = new StreamWriter(file, new UTF8Encoding(false)))
                    {
                        sw.Write(jsonString);
                    }
                }
            }
            catch (Exception ex)
            {
                // Write failures are only logged; since this runs at application close, nothing
                // else reports them.
                CrossModelHandler.TraceLog("Write Json Failed: " + ex.Message.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Delete Json file
        /// </summary>
        /// <param name="file">json file path</param>
        private static void DeleteJson(string file)
        {
            try
            {
                // Deletion failures, such as a locked file, are logged and swallowed, so ReadJson
                // never throws from its cleanup.
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog("Json Delete Failed: " + ex.Message.ToString(CultureInfo.InvariantCulture));
            }
        }
    }
}
