/*
 * Supplies the setup program's constants through one static slot: each static property reads the
 * matching member of the IAppModelConstants held in Constants and, when that slot or that member
 * is null, returns a built-in fallback. Assigning Constants also installs new AppModelConstants
 * instances as EPCore.Constants and CoreConstants.Constants. The core layers then read values back
 * through this class's instance members, which consult the same static slot. Nothing is cached, so
 * every read reflects the Constants assigned at that moment. Until Constants is assigned, every
 * property yields its fallback.
 */
namespace Selnevel.IJ.ESetup.AppModel.Properties
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Selnevel.EP.Setup.Core.Properties;
    using Selnevel.IJ.Setup.Core.Properties;

    using EPCore = Selnevel.EP.Setup.Core.Properties.EPCoreConstants;

    /// <summary>
    /// 定数クラス
    /// </summary>
    public sealed class AppModelConstants : IEPCoreConstants, ICoreConstants
    {
        /// <summary>
        /// Shared backing for Constants; it stays null until the setter runs, and every fallback
        /// path below depends on that null check.
        /// </summary>
        private static IAppModelConstants constants;

        /// <summary>
        /// AppModel 定数クラスインターフェース
        /// </summary>
        public static IAppModelConstants Constants
        {
            get
            {
                // Returns whatever was last assigned, including null; no default instance is
                // created here.
                return AppModelConstants.constants;
            }

            // The order inside this setter does not affect reads. The instances registered on the
            // next two lines hold no state of their own and resolve each value through the static
            // field at call time, so they see the value assigned at the end.
            set
            {
                EPCore.Constants = new AppModelConstants();
                CoreConstants.Constants = new AppModelConstants();

                // Assigning null is accepted and sends every property back to its fallback, while
                // the core registrations above stay in place.
                AppModelConstants.constants = value;
            }
        }

        /// <summary>
        /// コミュニティ名格納場所指示ファイルパス
        /// </summary>
        public string CommunityNameStoreLocationIndicateFilePath
        {
            get
            {
                // Instance members like this one serve callers that reach the class through the
                // core interfaces. They forward to the static Constants, so every instance gives
                // the same answer, here an empty string when nothing is set.
                return Constants?.CommunityNameStoreLocationIndicateFilePath ?? string.Empty;
            }
        }

        /// <summary>
        /// AUTH未対応商品リストを取得します
        /// </summary>
        /// <returns>AUTH未対応商品リスト</returns>
        public List<string> AuthNoneUnsupportedDeviceList
        {
            get
            {
                // The fallback builds a new empty list on every read, so items a caller adds to it
                // are gone on the next read.
                return Constants?.AuthNoneUnsupportedDeviceList ?? new List<string>();
            }
        }

        /// <summary>
        /// 共通最新版XML取得先URL
        /// </summary>
        internal static string COMMON_LATEST_XML_URL
        {
            get
            {
                return Constants?.COMMON_LATEST_XML_URL ?? "http://downloads.example/rmds/ij/ijs/cd/commonapplist_2/msu/win/0/cd_comp.xml";
            }
        }

        /// <summary>
        /// 送信内容アップデート情報取得先URL (メンテ用)
        /// </summary>
        internal static string SEND_DETAILS_MAINTENANCE_XML_URL
        {
            get
            {
                return Constants?.SEND_DETAILS_MAINTENANCE_XML_URL ?? "https://downloads-test.example/rmds/ij/ijd/privacy_policy/version.xml";
            }
        }

        /// <summary>
        /// 送信内容更新情報取得先URL
        /// </summary>
        internal static string SEND_DETAILS_XML_URL
        {
            get
            {
                return Constants?.SEND_DETAILS_XML_URL ?? "https://downloads.example/rmds/ij/ijd/privacy_policy/version.xml";
            }
        }

        /// <summary>
        /// モデル別最新版XML取得先URL生成用string.Format書式
        /// </summary>
        internal static string MODEL_LATEST_XML_URL
        {
            get
            {
                // This is a format string with one placeholder:
                // string.Format(MODEL_LATEST_XML_URL, model) puts model in place of {0} and leaves
                // the rest of the path as given.
                return Constants?.MODEL_LATEST_XML_URL ?? "http://downloads.example/rmds/ij/ijs/cd/{0}/msu/win/0/cd_comp.xml";
            }
        }

        /// <summary>
        /// ESPのアプリID
        /// </summary>
        internal static string ESP_APPID
        {
            get
            {
                return Constants?.ESP_APPID ?? "LESP";
            }
        }

        /// <summary>
        /// Common更新情報のアプリID
        /// </summary>
        internal static string COMMON_LATEST_ID
        {
            get
            {
                return Constants?.COMMON_LATEST_ID ?? "Common";
            }
        }

        /// <summary>
        /// 商品別最新版XML文字列
        /// </summary>
        internal static string LATEST_XML_NAME
        {
            get
            {
                return Constants?.LATEST_XML_NAME ?? "Latest.xml";
            }
        }

        /// <summary>
        /// 送信内容アップデート確認用XML文字列
        /// </summary>
        internal static string SEND_DETAILS_XML_NAME
        {
            get
            {
                return Constants?.SEND_DETAILS_XML_NAME ?? "SendDetails.xml";
            }
        }

        /// <summary>
        /// ダウンロードファイル置き場
        /// </summary>
        internal static string DOWNLOAD_FOLDER
        {
            get
            {
                // The fallback has side effects. It creates the roaming application data folder if
                // needed (SpecialFolderOption.Create), then the two nested subfolders, and returns
                // the full path. Directory.CreateDirectory leaves an existing folder alone, so
                // repeated reads return the same path, but it throws if a folder cannot be
                // created. None of this runs when Constants supplies a value, because ?? evaluates
                // its right side only for null.
                return Constants?.DOWNLOAD_FOLDER ?? Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "Selnevel", "ESETUP4")).FullName;
            }
        }

        /// <summary>
        /// 実行ファイルの拡張子
        /// </summary>
        internal static string EXE_EXTENSION 
        {
            get
            {
                return Constants?.EXE_EXTENSION ?? ".exe";
            }
        }

        /// <summary>
        /// XMLファイルの拡張子
        /// </summary>
        internal static string XML_EXTENSION
        {
            get
            {
                return Constants?.XML_EXTENSION ?? ".xml";
            }
        }

        /// <summary>
        /// User-Agent文字列
        /// </summary>
        internal static string USER_AGENT 
        {
            get
            {
                return Constants?.USER_AGENT ?? "MasterSetup";
            }
        }

        /// <summary>
        /// プロキシ名
        /// </summary>
        internal static string PROXY_NAME
        {
            get
            {
                return Constants?.PROXY_NAME ?? "jp.co.selnevel.MasterSetup_Proxy";
            }
        }

        /// <summary>
        /// 過去のUrlパステストでのプロキシ名
        /// </summary>
        internal static string PROXY_NAME_ULURU
        {
            get
            {
                return Constants?.PROXY_NAME_ULURU ?? "34791E63_SelnevelPRINT";
            }
        }

        /// <summary>
        /// 機番取得失敗時のデフォルト機番
        /// </summary>
        internal static string REG_SERIAL_DEFAULT
        {
            get
            {
                // This is separate from SerialDefault below: each has its own member and its own
                // fallback, so setting one does not change the other.
                return Constants?.REG_SERIAL_DEFAULT ?? "UNKNOWN_SERIALNUMBER";
            }
        }

        internal static string DefaultURL
        {
            get
            {
                // Two-level fallback: if Constants is set but its DefaultURL is null, the result
                // is Constants.PortalSite. If that is null too, or Constants is unset, the result
                // is PortalSite's own literal.
                return Constants?.DefaultURL ?? PortalSite;
            }
        }

        /// <summary>
        /// I/R URL(https) 
        /// </summary>
        internal static string BaseURL_RD
        {
            get
            {
                return Constants?.BaseURL_RD ?? "https://redirect.example/rd.cgi?";
            }
        }

        /// <summary>
        /// I/R URL(https) 
        /// </summary>
        internal static string BaseURL_RD2
        {
            get
            {
                return Constants?.BaseURL_RD2 ?? "https://redirect.example/rd2.cgi?";
            }
        }

        internal static string WebManualURL
        {
            get
            {
                return Constants?.WebManualURL ?? "https://go.manual.example/";
            }
        }

        internal static string PortalSite
        {
            get
            {
                return Constants?.PortalSite ?? "https://manual.example/";
            }
        }

        /// <summary>
        /// RDパス等で使用するdefault値
        /// </summary>
        internal static string DeviceDefault
        {
            get
            {
                return Constants?.DeviceDefault ?? "Unknown";
            }
        }

        /// <summary>
        /// RDパス等で使用するdefault値
        /// </summary>
        internal static string SerialDefault
        {
            get
            {
                return Constants?.SerialDefault ?? "Unknown";
            }
        }

        /// <summary>
        /// RDパス等で使用するdefault値
        /// </summary>
        internal static string LangDefault
        {
            get
            {
                return Constants?.LangDefault ?? "EN";
            }
        }

        /// <summary>
        /// RDパス等で使用するdefault値
        /// </summary>
       internal static string ResDefault
        {
            get
            {
                return Constants?.ResDefault ?? "america";
            }
        }

        internal static string ContentsVer
        {
            get
            {
                return Constants?.ContentsVer ?? "1.0";
            }
        }

        internal static string ParamSep
        {
            get
            {
                return Constants?.ParamSep ?? "&";
            }
        }

        /// <summary>
        /// CNM_SEP値
        /// </summary>
        internal static string RedirectParamSep
        {
            get
            {
                // Unlike ParamSep, this fallback is a whole key=value pair rather than a bare
                // separator.
                return Constants?.RedirectParamSep ?? "CNM_SEP=0";
            }
        }

        /// <summary>
        /// FireWallにマスターセットアップとして登録するプログラム名
        /// </summary>
        internal static string RegisterFireWallAppName
        {
            get
            {
                return Constants?.RegisterFireWallAppName ?? "Master Setup";
            }
        }

        /// <summary>
        /// Firewallに登録するアプリケーション名
        /// </summary>
        internal static string RegisterFireWallFileName
        {
            get 
            {
                return Constants?.RegisterFireWallFileName ?? "ESetup.exe";
            }
        }

        internal static string ESP_APP_PATH64
        {
            get
            {
                // The 64-bit and 32-bit paths are separate members with separate fallbacks, given
                // as relative paths with backslash separators; nothing here chooses between them.
                return Constants?.ESP_APP_PATH64 ?? "64bit\\Installer\\Setup.exe";
            }
        }

        internal static string ESP_APP_PATH
        {
            get
            {
                return Constants?.ESP_APP_PATH ?? "32bit\\Installer\\Setup.exe";
            }
        }

        internal static string ESP_EULA_PATH64
        {
            get
            {
                return Constants?.ESP_EULA_PATH64 ?? "64bit\\EULA";
            }
        }

        internal static string ESP_EULA_PATH
        {
            get
            {
                return Constants?.ESP_EULA_PATH ?? "32bit\\EULA";
            }
        }

        /// <summary>
        /// 開発向けバージョンかどうかを表すプロパティ
        /// 開発向けバージョンでは何らかの理由で中止している処理の実行、
        /// GUIへの表示等を行うフラグ
        /// </summary>
        internal static bool IsDevelopmentVersion
        {
            get
            {
                // Defaults to false, so development-only behaviour stays off unless an assigned
                // Constants turns it on.
                return Constants?.IsDevelopmentVersion ?? false;
            }
        }

        /// <summary>
        /// EISにdllロード時に渡すパラメータを取得します
        /// </summary>
        public string EisFirstExeParam { get; } = "-MSetup";

        /// <summary>
        /// パイプサーバー名を取得します
        /// </summary>
        public string PipeServerName { get; } = string.Empty;

        /// <summary>
        /// ログ出力パス取得します
        /// </summary>
        public string LogOutPath { get; } = string.Empty;

        /// <summary>
        /// QueryDeviceList処理のタイムアウト時間（ミリ単位）を取得します
        /// </summary>
        public int TimeoutForQueryDeviceList { get; } = 3000;

        /// <summary>
        /// 管理者権限ならtrue
        /// </summary>
        public bool IsAdminAuth { get; } = true;

        /// <summary>
        /// セットアップで期待されるものとして判断可能なSSIDかどうかを判断する際に使用するSSIDの特徴を表す文字列を取得します
        /// </summary>
        public string ClsSsid { get; } = "Selnevel_ep_";

        /// <summary>
        /// セットアップで期待されるものとして判断可能なDeviceIDかどうかを判断する際に使用するDeviceIDの特徴を表す文字列を取得します
        /// </summary>
        public string CidEnd { get; } = "OIP";
    }
}
