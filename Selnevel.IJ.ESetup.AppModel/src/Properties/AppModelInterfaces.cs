using System;
using System.Collections.Generic;

namespace Selnevel.IJ.ESetup.AppModel.Properties
{
    /// <summary>
    /// Market is compared with the literal "jp", and any other value selects the overseas lists.
    /// </summary>
    public interface IAppModelSettings
    {
        /// <summary>
        /// ESetupのウィンドウハンドル
        /// </summary>
        IntPtr ApplicationWindowHandle { get; set; }
        /// <summary>
        /// インストーラの投入先
        /// </summary>
        string Market { get; set; }
        /// <summary>
        /// ログインユーザのアカウント
        /// </summary>
        AccountType LoginUserAccount { get; set; }
    }

    /// <summary>
    /// DLProcessTypeFolderDictionary needs an entry for every DLProcessType, or that folder cannot
    /// be created.
    /// </summary>
    public interface IAppModelDictionaries
    {
        /// <summary>
        /// ダウンロードの種類とフォルダの対応表
        /// </summary>
        IReadOnlyDictionary<DLProcessType, string> DLProcessTypeFolderDictionary { get; }
        /// <summary>
        /// 必須モジュール-日本市場
        /// </summary>
        IReadOnlyList<string> RequiredJPAppList { get; }
        /// <summary>
        /// 必須モジュール-海外市場
        /// </summary>
        IReadOnlyList<string> RequireOverseadAppList { get; }
        /// <summary>
        /// インストール対象外リスト-日本市場
        /// </summary>
        IReadOnlyList<string> JPAppIgnoreList { get; }
        /// <summary>
        /// インストール対象外リスト-海外市場
        /// </summary>
        IReadOnlyList<string> OverseadAppIgnoreList { get; }
        /// <summary>
        /// ドライバあり商品のアプリ一覧
        /// </summary>
        IReadOnlyDictionary<string, string> DriverAppDictionary { get; }
        /// <summary>
        /// ESPのiniファイル対応表
        /// </summary>
        IReadOnlyDictionary<string, string> ESPIniPathDictionary { get; }
        /// <summary>
        /// ESPサポートを対象外の言語のリスト
        /// </summary>
        IReadOnlyList<string> ESPNotSupportLangIDList { get; }
        /// <summary>
        /// ESPサポートを対象外のリージョンのリスト
        /// </summary>
        IReadOnlyList<string> ESPNotSupportRegionList { get; }
        /// <summary>
        /// ESPのURL情報
        /// </summary>
        IReadOnlyDictionary<string, Dictionary<string, string>> UrlDictionary { get; }
    }

    public interface IAppModelConstants
    {
        /// <summary>
        /// 共通latestXMLのダウンロードURL
        /// </summary>
        string COMMON_LATEST_XML_URL { get; }
        /// <summary>
        /// メンテナンス用送信詳細XMLのダウンロードURL
        /// </summary>
        string SEND_DETAILS_MAINTENANCE_XML_URL { get; }
        /// <summary>
        /// 送信詳細XMLのダウンロードURL
        /// </summary>
        string SEND_DETAILS_XML_URL { get; }
        /// <summary>
        /// モデル別latestXMLのダウンロードURL
        /// </summary>
        string MODEL_LATEST_XML_URL { get; }
        /// <summary>
        /// ESPのアプリID
        /// </summary>
        string ESP_APPID { get; }
        /// <summary>
        ///  共通latestのフォルダ名
        /// </summary>
        string COMMON_LATEST_ID { get; }
        /// <summary>
        ///  共通latestXMLのファイル名
        /// </summary>
        string LATEST_XML_NAME { get; }
        /// <summary>
        ///  送信詳細XMLのファイル名
        /// </summary>
        string SEND_DETAILS_XML_NAME { get; }
        /// <summary>
        ///  ESPの一時フォルダ
        /// </summary>
        string DOWNLOAD_FOLDER { get; }
        /// <summary>
        ///  実行ファイルの拡張子
        /// </summary>
        string EXE_EXTENSION { get; }
        /// <summary>
        ///  XMLファイルの拡張子
        /// </summary>
        string XML_EXTENSION { get; }
        /// <summary>
        ///  ファイアウォールのUA名
        /// </summary>
        string USER_AGENT { get; }
        /// <summary>
        ///  ファイアウォールの接続先の名前
        /// </summary>
        string PROXY_NAME { get; }
        /// <summary>
        ///  Uluruから起動した場合のファイアウォールの接続先の名前
        /// </summary>
        string PROXY_NAME_ULURU { get; }
        /// <summary>
        ///  RegistDataの接続ダイアログのキー名
        /// </summary>
        string REG_SERIAL_DEFAULT { get; }
        /// <summary>
        ///  ESPのデフォルトのURL
        /// </summary>
        string DefaultURL { get; }
        /// <summary>
        /// Only the members read by the shown code have a shown use.
        /// </summary>
        string BaseURL_RD { get; }
        string BaseURL_RD2 { get; }
        /// <summary>
        ///  ESP用Webからマニュアルを閲覧する機能のURL
        /// </summary>
        string WebManualURL { get; }
        string DeviceDefault { get; }
        string SerialDefault { get; }
        string LangDefault { get; }
        string ResDefault { get; }
        string ContentsVer { get; }
        /// <summary>
        /// リダイレクトサーバのパラメータ
        /// </summary>
        string FncforRedirectServer { get; }
        string ParamSep { get; }
        string RedirectParamSep { get; }

        /// <summary>
        /// プロンプトを使用して動作する場合の、ファイアワールアプリケーション名
        /// </summary>
        string RegisterFireWallAppName { get; }

        /// <summary>
        /// プロンプトを使用して動作する場合の、ファイアワールアプリケーションファイルパス
        /// </summary>
        string RegisterFireWallFileName { get; }
        
        /// <summary>
        /// Windows x64のOSのESP実行ファイルパス
        /// </summary>
        string ESP_APP_PATH64 { get; }

        /// <summary>
        /// Windows x86のOSのESP実行ファイルパス
        /// </summary>
        string ESP_APP_PATH { get; }

        /// <summary>
        /// Windows x64のESP用WOwebと同一の EULA-Web操作ログプログラムのファイルパス
        /// </summary>
        string ESP_EULA_PATH64 { get; }

        /// <summary>
        ///  Windows x86のESP用WOwebと同一の EULA-Web操作ログプログラムのファイルパス
        /// </summary>
        string ESP_EULA_PATH { get; }

        /// <summary>
        /// PortalSite is always returned for the finish screen.
        /// </summary>
        string PortalSite { get; }

        /// <summary>
        /// 開発フラグ
        /// </summary>
        bool IsDevelopmentVersion { get; }

        /// <summary>
        /// コミュニティ名格納場所指示ファイルパス
        /// </summary>
        string CommunityNameStoreLocationIndicateFilePath { get; }

        /// <summary>
        /// AUTH未対応商品リスト
        /// </summary>
        List<string> AuthNoneUnsupportedDeviceList { get; }
    }
}
