using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Selnevel.EP.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.ESetup.AppModel.Properties
{
    /// <summary>
    /// This class contains the application model's built-in values.
    /// </summary>
    [SuppressMessage("Style", "IDE0040:アクセス修飾子を追加します", Justification = "<保留中>")]
    [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
    public sealed class AppModelConstants : IEPCoreConstants, ICoreConstants
    {
        /// <summary>
        /// Holds the config override. Every property below falls back to its built-in default while
        /// this is null.
        /// </summary>
        private static IAppModelConstants? constants;

        /// <summary>
        /// AppModelで使用する定数値設定
        /// </summary>
        public static IAppModelConstants? Constants
        {
            // Can return null, in which case each constant uses the literal written after its ??.
            get => constants;
            // Assigning here, even null, also registers this class with both core layers.
            set
            {
                // Publishes a new instance so the core layer reads EisFirstExeParam,
                // PipeServerName, ClsSsid and the other instance members through IEPCoreConstants.
                // The static overrides are not part of that instance.
                EPCoreConstants.Constants = new AppModelConstants();
                // The same registration for ICoreConstants, so both core layers see this class's
                // instance members.
                CoreConstants.Constants = new AppModelConstants();
                // Stored after registration. The registered instances hold no state, so they pick
                // up this value through the static properties whenever they are read.
                constants = value;
            }
        }

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string COMMON_LATEST_XML_URL => Constants?.COMMON_LATEST_XML_URL ?? "http://downloads.example/rmds/ij/ijs/cd/commonapplist_2/msu/win/0/cd_comp.xml";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string SEND_DETAILS_MAINTENANCE_XML_URL => Constants?.SEND_DETAILS_MAINTENANCE_XML_URL ?? "https://staging.downloads.example/rmds/ij/ijd/privacy_policy/version.xml";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string SEND_DETAILS_XML_URL => Constants?.SEND_DETAILS_XML_URL ?? "https://downloads.example/rmds/ij/ijd/privacy_policy/version.xml";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string MODEL_LATEST_XML_URL => Constants?.MODEL_LATEST_XML_URL ?? "http://downloads.example/rmds/ij/ijs/cd/{0}/msu/win/0/cd_comp.xml";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string ESP_APPID => Constants?.ESP_APPID ?? "LESP";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string COMMON_LATEST_ID => Constants?.COMMON_LATEST_ID ?? "Common";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string LATEST_XML_NAME => Constants?.LATEST_XML_NAME ?? "Latest.xml";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string SEND_DETAILS_XML_NAME => Constants?.SEND_DETAILS_XML_NAME ?? "SendDetails.xml";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string DOWNLOAD_FOLDER => Constants?.DOWNLOAD_FOLDER ?? Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "Selnevel", "ESETUP4")).FullName;

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string EXE_EXTENSION => Constants?.EXE_EXTENSION ?? ".exe";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string XML_EXTENSION => Constants?.XML_EXTENSION ?? ".xml";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string USER_AGENT => Constants?.USER_AGENT ?? "MasterSetup";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string PROXY_NAME => Constants?.PROXY_NAME ?? "jp.co.selnevel.MasterSetup_Proxy";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string REG_SERIAL_DEFAULT => Constants?.REG_SERIAL_DEFAULT ?? "UNKNOWN_SERIALNUMBER";

        #region Rd2

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string DefaultURL => Constants?.DefaultURL ?? PortalSite;

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string BaseURL_RD => Constants?.BaseURL_RD ?? "https://redirect.example/rd.cgi?";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string BaseURL_RD2 => Constants?.BaseURL_RD2 ?? "https://redirect.example/rd2.cgi?";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string WebManualURL => Constants?.WebManualURL ?? "https://go.docs.example/";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string PortalSite => Constants?.PortalSite ?? "https://docs.example/";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string DeviceDefault => Constants?.DeviceDefault ?? "Unknown";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string SerialDefault => Constants?.SerialDefault ?? "Unknown";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string LangDefault => Constants?.LangDefault ?? "EN";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string ResDefault => Constants?.ResDefault ?? "america";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string ContentsVer => Constants?.ContentsVer ?? "1.0";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string FncforRedirectServer => Constants?.FncforRedirectServer ?? "MTSU_WM";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string ParamSep => Constants?.ParamSep ?? "&";

        /// <summary>
        /// コンフィグで上書きできる
        /// </summary>
        internal static string RedirectParamSep => Constants?.RedirectParamSep ?? "CNM_SEP=0";
        #endregion

        /// <summary>
        /// ESP起動アプリのファイアーウォールへの登録時のアプリケーション名
        /// コンフィグで上書き可能
        /// </summary>
        internal static string RegisterFireWallAppName => Constants?.RegisterFireWallAppName ?? "Master Setup";

        /// <summary>
        /// ESP起動アプリのファイアーウォールへの登録時のアプリケーションファイル名
        /// コンフィグで上書き可能
        /// </summary>
        internal static string RegisterFireWallFileName => Constants?.RegisterFireWallFileName ?? "ESetup.exe";

        /// <summary>
        /// ESPアプリケーションが置かれているファイルパス : 64bit
        /// コンフィグで上書きできる
        /// </summary>
        internal static string ESP_APP_PATH64 => Constants?.ESP_APP_PATH64 ?? @"64bit\Installer";

        /// <summary>
        /// ESPアプリケーションが置かれているファイルパス : 32bit
        /// コンフィグで上書きできる
        /// </summary>
        internal static string ESP_APP_PATH => Constants?.ESP_APP_PATH ?? @"32bit\Installer";

        /// <summary>
        /// ESPアプリケーションEULAが置かれているファイルパス : 64bit
        /// コンフィグで上書きできる
        /// </summary>
        internal static string ESP_EULA_PATH64 => Constants?.ESP_EULA_PATH64 ?? @"64bit\EULA";

        /// <summary>
        /// ESPアプリケーションEULAが置かれているファイルパス : 32bit
        /// コンフィグで上書きできる
        /// </summary>
        internal static string ESP_EULA_PATH => Constants?.ESP_EULA_PATH ?? @"32bit\EULA";

        /// <summary>
        /// 開発版かどうか
        /// コンフィグで上書きできる
        /// </summary>
        internal static bool IsDevelopmentVersion => Constants?.IsDevelopmentVersion ?? false;

        /// <summary>
        /// EISコマンドラインパラメータの実行ファイルパス指定の直後に差し込みパラメータ STARTUP_TYPE_REPAIR(-MSetup)
        /// コンフィグで上書きできる
        /// </summary>
        public string EisFirstExeParam => "-MSetup";

        /// <summary>
        /// パイプサーバー名
        /// テストコンフィグで上書きできることを想定しているが、
        /// 定義はStorageModel.Properties.IEPCorePredefinedTestConfigProviderの修正が必要です。
        /// </summary>
        public string PipeServerName => string.Empty;

        /// <summary>
        /// マスターセットアップログフォルダパス  パス情報の設定が無いとログ停止する
        /// テストコンフィグで上書きできることを想定しているが、
        /// 定義はStorageModel.Properties.IEPCorePredefinedTestConfigProviderの修正が必要です。
        /// </summary>
        public string LogOutPath => string.Empty;

        /// <summary>
        /// 127.0.0.200 からのソケットを受信可能とする待受時間 <br/>
        /// 指定可能値 : 0-30000 <br/>
        /// コンフィグで上書きできる <br/>
        /// </summary>
        public int TimeoutForQueryDeviceList => 3000;

        /// <summary>
        /// 管理者権限での起動必須フラグ <br/>
        /// true = 管理者権限で起動 <br/>
        /// false = 管理者または標準ユーザの権限で起動 <br/>
        /// デバッグ用オーバーライドコンフィグ専用の値 <br/>
        /// </summary>
        public bool IsAdminAuth => true;

        /// <summary>
        /// プリンタ検索時の SSID Default スキャン<br/>
        /// 本定数値がスキャン対象から除外される際は大文字小文字を問わないチェックが行われる <br/>
        /// 特定のメーカーを定義する際は Selnevel_ep_ という値が望ましい <br/>
        /// 最大でも32byte以内である必要がある（CnwiiusWrapper.GetDriverInf()を参照）<br/>
        /// </summary>
        public string ClsSsid => "Selnevel_ep_";
    }

}
