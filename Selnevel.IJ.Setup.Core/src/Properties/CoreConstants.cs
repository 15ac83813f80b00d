using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Coreプロパティクラス
    /// </summary>
    public static class CoreConstants
    {
        /// <summary>
        /// CoreFactoryクラスからインスタンスを渡す。
        /// </summary>
        public static ICoreConstants Constants { get; set; } = null;

        /// <summary>
        /// １回目のEXEを実行する際に渡すパラメータ
        /// </summary>
        public static string EisFirstExeParam => Constants.EisFirstExeParam;

        /// <summary>
        /// パイプサーバ名
        /// </summary>
        public static string PipeServerName => Constants.PipeServerName;

        /// <summary>
        /// ログ出力先とファイル名
        /// </summary>
        public static string LogOutPath => Constants.LogOutPath;


        /// <summary>
        /// プリンタ選択画面用の、プリンター一覧取得待ち時間
        /// </summary>
        public static int TimeoutForQueryDeviceList => Constants.TimeoutForQueryDeviceList;


        /// <summary>
        /// Jp用追加：PU2判定結果true時に管理者権限がなければfalse
        /// </summary>
        public static bool IsAdminAuth => Constants?.IsAdminAuth ?? false;

        /// <summary>
        /// Jp用追加：Win用のPU3のSSIDに含まれるModel名以外を丸めた文字列
        /// </summary>
        public static string ClsSsid => Constants.ClsSsid;




        /// <summary>
        /// SSIDの最大バイト数
        /// </summary>
        public static uint SsidByteMaxSize { get; } = 33;

        /// <summary>
        /// アプリケーション個別のプロセスID
        /// </summary>
        public static int AppProcessID { get; }
            = System.Diagnostics.Process.GetCurrentProcess().Id;

        /// <summary>
        /// パイプの名前(ベース部分)
        /// </summary>
        public static string PipeBaseName { get; } = "selnevel-portal-setup-pipe";

        /// <summary>
        /// SmartGSの取り扱いレジストリフルパス
        /// </summary>
        public static string RegistryKeyForSendInfoAgree { get; } = @"SOFTWARE\Selnevel\DPSendInfoAgree";

        /// <summary>
        /// ivec/device/printer_setup/marker_info/ink/statusの値（チェックによって処理分岐有り）
        /// </summary>
        public static string IvecNotTag { get; set; } = "NotTag";

        /// <summary>
        /// 判定結果の情報初期化時の値（チェックによって後続処理不可の判定有り）
        /// </summary>
        public static string SubScriptionStateInit { get; set; } = string.Empty;

        /// <summary>
        /// CnmpuUrlReceive.GetHttpResponseで使用する一時格納領域サイズ
        /// </summary>
        public static int PU2READ_BUFSIZE { get; } = 4096;

        /// <summary>
        /// CnmpuUrlReceive.GetHttpResponseで使用するリトライ待ち時間
        /// </summary>
        public static int PU2READ_NOCONTENT_RETRY_WAIT { get; } = 100;

        /// <summary>
        /// CnmpuUrlReceive.GetHttpResponseで使用するリトライするタイムアウト時間
        /// </summary>
        public static int PU2READ_NOCONTENT_RETRY_TIMEOUT { get; } = 3000;

        /// <summary>
        /// CnmpuUrlReceive.GetHttpResponseで使用するリトライするタイムアウト時間
        /// </summary>
        public static int PU2READ_NOCONTENT_RETRY_TIMEOUT_SGS { get; } = 20000;

        /// <summary>
        /// CnmpuUrlReceive.GetHttpResponseで使用する一時格納領域サイズ
        /// </summary>
        public static int PU3READ_BUFSIZE { get; } = 4096;

        /// <summary>
        /// CnmpuUrlReceive.GetHttpResponseで使用するリトライ待ち時間
        /// </summary>
        public static int PU3READ_NOCONTENT_RETRY_WAIT { get; } = 100;

        /// <summary>
        /// CnmpuUrlReceive.GetHttpResponseで使用するリトライするタイムアウト時間
        /// </summary>
        public static int PU3READ_NOCONTENT_RETRY_TIMEOUT { get; } = 3000;

        /// <summary>
        /// CnmpuUrlReceive.GetHttpResponseで使用するリトライするタイムアウト時間
        /// </summary>
        public static int PU3READ_NOCONTENT_RETRY_TIMEOUT_SGS { get; } = 20000;

        /// <summary>
        /// 取得リトライ回数
        /// </summary>
        public static int IvecTryCount { get; } = 3;

        /// <summary>
        /// 取得リトライ回数(PU2時のSGSでのリトライ)
        /// </summary>
        public static int IvecTryCountForPU2SGS { get; } = 5;

        /// <summary>
        /// 取得リトライ回数
        /// </summary>
        public static int IvecTryCountForPU3SGS { get; } = 20;

        /// <summary>
        /// 取得リトライ待ち時間
        /// </summary>
        public static int IvecRetryWaitTime { get; } = 4000;

        /// <summary>
        /// 取得リトライ待ち時間(SGSでのリトライ待ち)
        /// </summary>
        public static int IvecRetryWaitTimeForSGS { get; } = 100;

        /// <summary>
        /// Ivec送信のエラーが起こった際にNotifyPrintStatusする回数
        /// </summary>
        public static int IvecNotifyErrorTryCount { get; } = 3;

        /// <summary>
        /// n:printer_setupタグ
        /// cmd/ivec:contents/ivec:param_set servicetype=device/vcn:printer_setup
        /// </summary>
        public static string IvecTagPrinterSetup { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup"; // n:printer_setup


        // SSID取得で使用
        /// <summary>
        /// n:main_statusタグ
        /// </summary>
        public static string IvecTagMainStatus { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:main_status"; // n:main_status

        /// <summary>
        /// n:current_support_codeタグ
        /// </summary>
        public static string IvecTagCurrentSupportCode { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:sub_status/ivec:current_support_code"; // n:current_support_code

        /// <summary>
        /// n:processing_statusタグ
        /// </summary>
        public static string IvecTagProcessingStatus { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:sub_status/vcn:processing_status"; // n:processing_status

        /// <summary>
        /// n:processing_totalタグ
        /// </summary>
        public static string IvecTagProcessingTotal { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:sub_status/vcn:processing_status/vcn:processing_total"; // n:processing_total

        /// <summary>
        /// n:processing_remainタグ
        /// </summary>
        public static string IvecTagProcessingRemain { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:sub_status/vcn:processing_status/vcn:processing_remain"; // n:processing_remain

        /// <summary>
        /// n:processing_unitタグ
        /// </summary>
        public static string IvecTagProcessingUnit { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:sub_status/vcn:processing_status/vcn:processing_unit"; // n:processing_unit

        /// <summary>
        /// インクの情報のタグ
        /// </summary>
        public static string IvecTagInk { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/ivec:marker_info/ivec:ink";

        /// <summary>
        /// color
        /// </summary>
        public static string IvecTagInkColor { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/ivec:marker_info/ivec:ink/ivec:color";

        /// <summary>
        /// status
        /// </summary>
        public static string IvecTagInkStatus { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/ivec:marker_info/ivec:ink/ivec:status";

        /// <summary>
        /// order
        /// </summary>
        public static string IvecTagInkOrder { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/ivec:marker_info/ivec:ink/ivec:order";

        /// <summary>
        /// n:support_paramタグ
        /// </summary>
        public static string IvecTagSupportParam { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:support_param"; // n:support_param

        /// <summary>
        /// PDR
        /// </summary>
        public static string IvecTagPDR { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"print\"/vcn:pdr"; // vcn:pdr

        /// <summary>
        /// 起動方法
        /// </summary>
        public static string IvecTagInitialSetupMode { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"print\"/vcn:isu"; // vcn:isu

        /// <summary>
        /// n:current_support_codeタグ
        /// </summary>
        public static string IvecTagCurrentSupportCode_Print { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"print\"/ivec:current_support_code"; // _Printはprint版という意味。device版とprint版でタグの階層が違うので...

        // 拡張ROM
        /// <summary>
        /// n:auto_printer_rom_updateタグ
        /// </summary>
        public static string IvecTagAutoPrinterRomUpdate { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:auto_printer_rom_update"; // n:auto_printer_rom_update

        // 所有権
        /// <summary>
        /// n:printer_subscription_updateタグ
        /// </summary>
        public static string IvecTagSubscriptionState { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_subscription_status"; // n:printer_subscription_update

        #region IProcessCommInfo(メンバー)
        /// <summary>
        /// パイプに送る通知の種別
        /// </summary>
        public static string ProcessCommType { get; } = "type";

        /// <summary>
        /// パイプに送る通知の種別：api
        /// </summary>
        public static string ProcessCommApi { get; } = "api";

        /// <summary>
        /// パイプに送る通知の種別：return
        /// </summary>
        public static string ProcessCommReturn { get; } = "return";

        /// <summary>
        /// パイプに送る通知のパラメータ
        /// </summary>
        public static string ProcessCommParams { get; } = "params";

        /// <summary>
        /// パイプに送る通知のアプリ種別
        /// </summary>
        public static string ProcessCommGenericType { get; } = "generic";

        /// <summary>
        /// パイプに送る通知のアプリ種別：群の最後
        /// </summary>
        public static string ProcessCommEnd { get; } = "end";

        /// <summary>
        /// パイプに送る通知の、入力のデフォルトバッファサイズ
        /// </summary>
        public static int PipeMaxBufferSize { get; } = 4096;
        #endregion //IProcessCommInfo(メンバー)

        /// <summary>
        ///パラメーター：自動拡張ROM更新(暫定)
        /// </summary>
        public static string IvecTagParamAutoPrinterRomUpdate { get; } = "auto_printer_rom_update"; // n:auto_printer_rom_update

        /// <summary>
        /// 区切り文字
        /// </summary>
        public static IEnumerable<string> ApiArgsDelimiters { get; } = new string[] { ",", ":" };

        /// <summary>
        /// パイプ接続を待つ時間
        /// </summary>
        public static int TimeoutForPipeConnection { get; } = 30000;

        /// <summary>
        /// プロセス間通信によって解析されるストリームを待つ時間
        /// </summary>
        public static int TimeoutForReadStream { get; } = 300000;

        /// <summary>
        /// CLSで使用するコンフィグファイルを参照する時の検索条件：serial
        /// </summary>
        internal static string ClsSerialSetup { get; } = "Setup";

        /// <summary>
        /// ManufactureStr
        /// </summary>
        internal static string ManufactureStr { get; } = "Selnevel";

        /// <summary>
        /// SetupHelperのアプリケーションID
        /// </summary>
        public static string SetupHelperAppID { get; } = "NSPH";

        /// <summary>
        /// Windows Settings URI that opens the Printers &amp; scanners page. It is a protocol URI,
        /// not a file path, so it must be launched through the shell (for example Process.Start
        /// with UseShellExecute true) for Windows to resolve the ms-settings handler. Launching it
        /// directly as an executable fails. The scheme and page name are fixed by Windows: changing
        /// the text after the colon opens a different Settings page or the Settings home page, and
        /// no error is raised. On systems where the ms-settings protocol is not registered, the
        /// launch itself throws, so callers should be ready for that failure.
        /// </summary>
        internal static string PrintersScannersScheme { get; } = "ms-settings:printers";

        /// <summary>
        /// Windows Settings URI that opens the location privacy page, where the user can turn on
        /// location access. It must also be launched through the shell, like the printers scheme
        /// above. The page name is fixed by Windows, and a wrong value silently lands on another
        /// Settings page rather than failing. Opening the page does not change any setting itself;
        /// the user has to do that.
        /// </summary>
        internal static string LocationServiceScheme { get; } = "ms-settings:privacy-location";


        /// <summary>
        /// CLS SSIDアンダーバー
        /// </summary>
        internal static char[] ClsSsidDelimiter { get; } = new char[] { '_' };


        #region Smart GSの検査補助アプリのファイル名一覧を定義する定数定義
        /// <summary>
        /// SmartGSの検査補助アプリのファイル名_contents.xml
        /// </summary>
        internal static string ContentsXMLRelativePath { get; } = "contents.xml";

        /// <summary>
        /// SmartGSの検査補助アプリのファイル名_contents.xmlの名前空間
        /// </summary>
        internal static XNamespace ContentsXMLNameSpace { get; } = @"http://www.selnevel.com/ns/smartgs/common";

        /// <summary>
        /// SmartGSの検査補助アプリのファイル名_パッケージ言語設定リソースファイル
        /// </summary>
        internal static string StringXMLRelativePathBase { get; } = @"strings\{0}.xml";

        /// <summary>
        /// SmartGSの検査補助アプリのファイル名_パッケージ言語設定リソースファイルの名前空間
        /// </summary>
        internal static XNamespace StringXMLNameSpace { get; } = @"http://www.selnevel.com/ns/smartgs/string";

        /// <summary>
        /// SmartGSの検査補助アプリから引数に設定する日時フォーマット
        /// </summary>
        internal static string SmartGSTimeSettingFormatStr { get; } = "yyyyMMddHHmmss";

        /// <summary>
        /// SmartGSの検査補助アプリから引数に設定するSmartGSのバージョン下限
        /// </summary>
        internal static int SmartGSLowerVersion { get; } = 1;

        /// <summary>
        /// SmartGSの検査補助アプリから引数に設定するSmartGSのバージョン上限
        /// </summary>
        internal static int SmartGSUpperVersion { get; } = 2;

        #endregion




        #region Ivec関連
        #region IIvecSetup 各種参照タグ
        /// <summary>
        /// n:ijoperation
        /// </summary>
        internal static string IvecTagIjOperation { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:ijoperation"; // n:ijoperation

        /// <summary>
        /// SetConfigurationWithoutStartJobResponse
        /// </summary>
        internal static string IvecSetConfigurationWithoutStartJobResponseOperation { get; } = "SetConfigurationWithoutStartJobResponse";

        /// <summary>
        /// n:ijresponse
        /// </summary>
        internal static string IvecTagIjResponse { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:ijresponse"; // n:ijresponse
        #endregion //IIvecSetup 各種参照タグ

        #region IIvecSetup
        /// <summary>
        /// StartJobリクエスト
        /// {0}:操作対象アプリケーションの種類
        /// </summary>
        internal static string IvecFormatStartJob { get; } = @"<?xml version=""1.0"" encoding=""utf-8"" ?><cmd xmlns:ivec=""http://www.selnevel.com/ns/cmd/2008/07/common/""><ivec:contents><ivec:operation>StartJob</ivec:operation><ivec:param_set servicetype=""{0}""><ivec:jobID>00000002</ivec:jobID><ivec:bidi>1</ivec:bidi></ivec:param_set></ivec:contents></cmd>";

        /// <summary>
        /// EndJobリクエスト
        /// {0}:操作対象アプリケーションの種類
        /// {1}:StartJobで開始したジョブのID
        /// </summary>
        internal static string IvecFormatEndJob { get; } = @"<?xml version=""1.0"" encoding=""utf-8"" ?><cmd xmlns:ivec=""http://www.selnevel.com/ns/cmd/2008/07/common/""><ivec:contents><ivec:operation>EndJob</ivec:operation><ivec:param_set servicetype=""{0}""><ivec:jobID>{1}</ivec:jobID></ivec:param_set></ivec:contents></cmd>";

        /// <summary>
        /// GetStatusリクエスト
        /// {0}:操作対象アプリケーションの種類
        /// </summary>
        internal static string IvecFormatGetStatus { get; } = @"<?xml version=""1.0"" encoding=""utf-8"" ?><cmd xmlns:ivec=""http://www.selnevel.com/ns/cmd/2008/07/common/""><ivec:contents><ivec:operation>GetStatus</ivec:operation><ivec:param_set servicetype=""{0}""></ivec:param_set></ivec:contents></cmd>";

        /// <summary>
        /// GetCapabilityリクエスト
        /// {0}:操作対象アプリケーションの種類
        /// </summary>
        internal static string IvecFormatGetCapability { get; } = @"<?xml version=""1.0"" encoding=""utf-8"" ?><cmd xmlns:ivec=""http://www.selnevel.com/ns/cmd/2008/07/common/""><ivec:contents><ivec:operation>GetCapability</ivec:operation><ivec:param_set servicetype=""{0}""></ivec:param_set></ivec:contents></cmd>";

        /// <summary>
        /// GetConfigurationリクエスト
        /// {0}:操作対象アプリケーションの種類
        /// </summary>
        internal static string IvecFormatGetConfiguration { get; } = @"<?xml version=""1.0"" encoding=""utf-8"" ?><cmd xmlns:ivec=""http://www.selnevel.com/ns/cmd/2008/07/common/""><ivec:contents><ivec:operation>GetConfiguration</ivec:operation><ivec:param_set servicetype=""{0}""></ivec:param_set></ivec:contents></cmd>";

        /// <summary>
        /// SetConfigurationリクエスト
        /// {0}:操作対象アプリケーションの種類
        /// {1}:StartJobで開始したジョブのID
        /// {2}:ivec:param_set要素の子要素に設定する名前
        /// {3}:ivec:param_set要素の子要素に設定する値
        /// </summary>
        internal static string IvecFormatSetConfiguration { get; } = @"<?xml version=""1.0"" encoding=""utf-8"" ?><cmd xmlns:ivec=""http://www.selnevel.com/ns/cmd/2008/07/common/"" xmlns:vcn=""http://www.selnevel.com/ns/cmd/2008/07/selnevel/""><ivec:contents><ivec:operation>SetConfiguration</ivec:operation><ivec:param_set servicetype=""{0}""><ivec:jobID>{1}</ivec:jobID><vcn:{2}>{3}</vcn:{2}></ivec:param_set></ivec:contents></cmd>";

        /// <summary>
        /// SetConfigurationリクエスト(ジョブ管理だけがないverのコマンド)
        /// {0}:操作対象アプリケーションの種類
        /// {1}:main_statusに設定する値
        /// {2}:support_paramに設定する値
        /// {3}:current_support_codeに設定する値
        /// </summary>
        internal static string IvecFormatSetConfigurationWithoutStartJob { get; } = @"<?xml version=""1.0"" encoding=""utf-8"" ?><cmd xmlns:ivec=""http://www.selnevel.com/ns/cmd/2008/07/common/"" xmlns:vcn=""http://www.selnevel.com/ns/cmd/2008/07/selnevel/""><ivec:contents><ivec:operation>VendorCmd</ivec:operation><ivec:param_set servicetype=""{0}""><vcn:ijoperation>SetConfigurationWithoutStartJob</vcn:ijoperation><vcn:printer_setup><vcn:main_status>{1}</vcn:main_status><vcn:support_param>{2}</vcn:support_param><ivec:current_support_code>{3}</ivec:current_support_code></vcn:printer_setup></ivec:param_set></ivec:contents></cmd>";

        #region IIvecSetup 各種参照タグ
        /// <summary>
        /// n:operationタグ
        /// </summary>
        internal static string IvecTagDeviceOperation { get; } = "cmd/ivec:contents/ivec:operation"; // n:operation

        /// <summary>
        /// n:responseタグ
        /// {0}:servicetype
        /// </summary>
        internal static string IvecTagDeviceResponse { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"{0}\"/ivec:response"; // n:response

        /// <summary>
        /// n:responseタグの値(DeviceID要求の場合のレスポンスタグ)
        /// </summary>
        internal static string IvecResponseParamSuccess { get; } = "OK"; // IvecResponseParamSuccess

        /// <summary>
        /// n:jobIDタグ
        /// {0}:servicetype
        /// </summary>
        internal static string IvecTagDeviceJobID { get; } = "cmd/ivec:contents/ivec:param_set servicetype=\"{0}\"/ivec:jobID"; // n:jobID
        #endregion //IIvecSetup 各種参照タグ
        #endregion //IIvecSetup



        #region PrinterCommunication
        /// <summary>
        /// サービス種別：print
        /// </summary>
        internal static string IvecServiceType_Print { get; } = "print";

        /// <summary>
        /// サービス種別：device
        /// </summary>
        internal static string IvecServiceType_Device { get; } = "device";

        /// <summary>
        /// 自動拡張ROM機能タグ名
        /// </summary>
        internal static string IvecTagName_AutoRomUpdate { get; } = "auto_printer_rom_update";

        /// <summary>
        /// 自動拡張ROM機能タグ値：設定なし
        /// </summary>
        internal static string IvecTagParam_AutoRomUpdate_NotSet { get; } = "not_set";

        /// <summary>
        /// 自動拡張ROM機能タグ値：ON
        /// </summary>
        internal static string IvecTagParam_AutoRomUpdate_ON { get; } = "ON";

        /// <summary>
        /// 自動拡張ROM機能タグ値：OFF
        /// </summary>
        internal static string IvecTagParam_AutoRomUpdate_OFF { get; } = "OFF";

        /// <summary>
        /// 定数・ubscription状態取得：active
        /// </summary>
        internal static string IvecTagParam_SubScription_Active { get; } = "active";

        /// <summary>
        /// 定数・ubscription状態取得：inactive
        /// </summary>
        internal static string IvecTagParam_SubScription_Inactive { get; } = "inactive";

        /// <summary>
        /// HTTP要求送信先のURIパス部分
        /// </summary>
        internal static string CnmpuUrlControl { get; } = "/selnevel/ij/command2/port1";

        /// <summary>
        /// SNMP version of the packets cnwidcs builds: SNMPv1, whose message version field is 0.
        /// </summary>
        public static int SnmpVersionV1 { get; } = 0;

        /// <summary>
        /// Test用Ivecデータ
        /// </summary>
        internal static string TestIvecData
            => @"<?xml version=""1.0"" encoding=""utf-8"" ?><cmd xmlns:ivec=""http://www.selnevel.com/ns/cmd/2008/07/common/""xmlns:vcn=""http://www.selnevel.com/ns/cmd/2008/07/selnevel/""><ivec:contents><ivec:operation>GetStatusResponse</ivec:operation><ivec:param_set servicetype=""device""><ivec:response>OK</ivec:response><ivec:response_detail/><vcn:printer_setup><vcn:main_status>processing_registration</vcn:main_status><vcn:support_param>cancel</vcn:support_param><vcn:sub_status><ivec:current_support_code/><vcn:processing_status><vcn:processing_total>240</vcn:processing_total><vcn:processing_remain>240</vcn:processing_remain><vcn:processing_unit>second</vcn:processing_unit></vcn:processing_status></vcn:sub_status><ivec:marker_info><ivec:ink><ivec:color>M</ivec:color><ivec:status>set_ok</ivec:status><ivec:order>1</ivec:order></ivec:ink><ivec:ink><ivec:color>BK</ivec:color><ivec:status>set_error</ivec:status><ivec:order>2</ivec:order></ivec:ink><ivec:ink><ivec:color>Y</ivec:color><ivec:status>set_error</ivec:status><ivec:order>3</ivec:order></ivec:ink><ivec:ink><ivec:color>PGBK</ivec:color><ivec:status>set_ok</ivec:status><ivec:order>4</ivec:order></ivec:ink><ivec:ink><ivec:color>C</ivec:color><ivec:status>set_ok</ivec:status><ivec:order>5</ivec:order></ivec:ink></ivec:marker_info></vcn:printer_setup><vcn:eid><vcn:url_id>00</vcn:url_id><vcn:redirect_url><![CDATA[http://rs.example/rd.cgi?FNC=RUI_EID2&RES=1&DEV=TS7430+series&CNM_SEP=0&mdl=TS7430+series&low=0&out=18&ac=0&srcmdl=6&resid=JP&hriid=3&snma=Njg0NTNmMDg=.GLF2PHPWmJbh8YXEbNf-dA==&wsrv=-1&inkmdl1=BCI-381%3CM%3E&inkmdl2=BCI-381%3CBK%3E&inkmdl3=BCI-381XL%3CY%3E&inkmdl4=BCI-380XL%3CPGBK%3E&inkmdl5=BCI-381%3CC%3E]]></vcn:redirect_url></vcn:eid><ivec:network_interface><ivec:interface_set id=""wireless0""><vcn:communication_method><vcn:item>infrastructure_mode</vcn:item></vcn:communication_method><ivec:ip><ivec:hwaddress><![CDATA[74:38:B7:03:79:DA]]></ivec:hwaddress></ivec:ip></ivec:interface_set><ivec:interface_set id=""wireless1""><vcn:communication_method><vcn:item>access_point_mode</vcn:item><vcn:item>wi_fi_direct_mode</vcn:item></vcn:communication_method><ivec:ip><ivec:hwaddress><![CDATA[76:38:B7:03:79:DA]]></ivec:hwaddress></ivec:ip></ivec:interface_set><ivec:interface_set id=""bluetooth0""><vcn:communication_method/><ivec:ip><ivec:hwaddress><![CDATA[74:BF:C0:E8:0D:BF]]></ivec:hwaddress></ivec:ip></ivec:interface_set></ivec:network_interface><vcn:total_paper_num physicalinputbin=""inputbin_p1"">126</vcn:total_paper_num><vcn:total_paper_num physicalinputbin=""inputbin_p2"">136</vcn:total_paper_num><vcn:ink_replacement_count color=""M"">5</vcn:ink_replacement_count><vcn:ink_replacement_count color=""BK"">5</vcn:ink_replacement_count><vcn:ink_replacement_count color=""Y"">3</vcn:ink_replacement_count><vcn:ink_replacement_count color=""PGBK"">2</vcn:ink_replacement_count><vcn:ink_replacement_count color=""C"">4</vcn:ink_replacement_count><vcn:genuineink_replacement_count color=""M"">5</vcn:genuineink_replacement_count><vcn:genuineink_replacement_count color=""BK"">5</vcn:genuineink_replacement_count><vcn:genuineink_replacement_count color=""Y"">3</vcn:genuineink_replacement_count><vcn:genuineink_replacement_count color=""PGBK"">2</vcn:genuineink_replacement_count><vcn:genuineink_replacement_count color=""C"">4</vcn:genuineink_replacement_count><vcn:head_replacement_count>1</vcn:head_replacement_count></ivec:param_set></ivec:contents></cmd>"; // 改行無し
            #endregion //PrinterCommunication
        #endregion //Ivec関連
    }

}
