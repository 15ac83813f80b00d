/*
 * Defines the connection use case that the wizard screens share. It holds the chosen
 * TargetPrinter, the selected interface, the access-point choices and the search results, and
 * through IESetupCommonAction it also offers ErrorExitAction. Search and connect steps return a
 * ViewProcessResult, and the longer searches take a CancellationTokenSource from the view model so
 * that it can stop them. SearchNetworkPrinterSuccessViewModelBase calls IsBlockProductExisted with
 * the selected DeviceID before it assigns TargetPrinter. ConnectionSuccessViewModelBase reads
 * IsUluruPESPDownload before each move to the next screen.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;

namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// 接続関連UseCaseI/F
    /// </summary>
    public interface IESetupConnectionUseCase : IESetupCommonAction
    {
        /// <summary>
        /// 選択されたプリンタ情報プロパティ
        /// </summary>
        IESetupPrinter TargetPrinter { get; set; }

        /// <summary>
        /// CLS前接続していたアクセスポイント情報プロパティ
        /// </summary>
        IESetupAccessPoint ApConnectedBeforeCls { get; }

        /// <summary>
        /// UI表示から選択されたアクセスポイント情報プロパティ
        /// </summary>
        IESetupAccessPoint ApSelectedForCls { get; set; }

        /// <summary>
        /// プリンタ検索で、検出された全プリンタのリスト
        /// </summary>
        ObservableCollection<IESetupPrinter> DetectedAllPrinters { get; }

        /// <summary>
        /// 変数名の声明&パブリック化，ESDK(CLS)を使用するプリンタ以外を破棄した
        /// </summary>
        IReadOnlyList<IESetupPrinter> IgnorePrinters { get; }

        /// <summary>
        /// プリンタから取得したアクセスポイントを格納する
        /// </summary>
        List<IESetupAccessPoint> ApsDetectedByPrinter { get; }

        /// <summary>
        /// IPアドレス検索情報
        /// </summary>
        IESetupIPSearchInfo IPSearchInfo { get; }

        /// <summary>
        /// Wifi接続のPC上Nicの枚数
        /// </summary>
        int CountConnectedWifiNic { get; }

        /// <summary>
        /// PC上Nicの無線状態
        /// </summary>
        WifiNicState LatestWifiNicState { get; }

        /// <summary>
        /// PC上Nicの有線状態
        /// </summary>
        WiredNicState LatestWiredNicState { get; }

        /// <summary>
        /// AP選択直前に行ったDetect-2回目に接続先APが存在した
        /// </summary>
        bool HasDetectedTargetApByPrinter { get; }

        /// <summary>
        /// 周波数帯の不一致状態
        /// </summary>
        bool IsMismatchFrequency { get; }

        /// <summary>
        /// ULURI IP指定設定検索状態
        /// </summary>
        bool IsUluruIPSpecified { get; }

        /// <summary>
        /// WEB-PESP有効な状態
        /// </summary>
        bool IsUluruPESPDownload { get; }

        /// <summary>
        /// ESPAckに含まれるMultiCast情報の機能が対象プリンタでサポート状態
        /// </summary>
        bool IsUluruSearchedIPTypeSupport { get; }

        /// <summary>
        /// PCのNIC状態を取得する
        /// </summary>
        void CheckNicState();

        /// <summary>
        /// USBで接続されている周辺機器を検索したり、WLANで接続されているネットワーク機器を検索したり、
        /// その後プリンタの場合はCLSで接続されているプリンタを検索したり、IPアドレスを検索したり、APを検索したりして、エンドユーザーセットアップの対象機器 と それらに紐づく情報を取得する
        /// </summary>
        /// <returns>成功true / 失敗false</returns>
        ViewProcessResult SearchAllPrintersAndAps(CancellationTokenSource cancelToken);

        /// <summary>
        /// USB接続のプリンタを検索し、エンドユーザーセットアップの対象機器 と それらに紐づく情報を取得する
        /// </summary>
        /// <returns>成功true / 失敗false</returns>
        ViewProcessResult SearchUsbPrinters();

        /// <summary>
        /// Wifi(インフラ)のネットワーク機器を検索し、エンドユーザーセットアップの対象機器 と それらに紐づく情報を取得する
        /// </summary>
        /// <returns>成功true / 失敗false</returns>
        ViewProcessResult SearchWifiLanPrinters(CancellationTokenSource cancelToken);

        /// <summary>
        /// 有線LANのネットワーク機器を検索し、エンドユーザーセットアップの対象機器 と それらに紐づく情報を取得する
        /// </summary>
        /// <returns>成功true / 失敗false</returns>
        ViewProcessResult SearchWiredLanPrinters(CancellationTokenSource cancelToken);

        /// <summary>
        /// CLS(WPS)で接続されたプリンター情報とそれに紐づく情報を取得
        /// </summary>
        /// <returns>成功true / 失敗false</returns>
        ViewProcessResult SearchClsPrintersAndAps(CancellationTokenSource cancelToken);

        /// <summary>
        /// 選択されたWifi(インフラ)のプリンタに干渉関連情報を設定する
        /// </summary>
        /// <returns>
        /// 成功true / 失敗false / 中断false
        /// </returns>
        ViewProcessResult SearchTargetWifiLanPrinter();

        /// <summary>
        /// 選択された有線LANのプリンタに干渉関連情報を設定する
        /// </summary>
        /// <returns>
        /// 成功true / 失敗false / 中断false
        /// </returns>
        ViewProcessResult SearchTargetWiredLanPrinter();

        /// <summary>
        /// 選択されたWifi(インフラ)のプリンタに干渉関連情報を設定する
        /// </summary>
        /// <returns>
        /// 成功true / 失敗false / 中断false
        /// </returns>
        ViewProcessResult SearchTargetWifiLanPrinterAfterCLS();

        /// <summary>
        /// 選択された有線/WifiのプリンタがConnectを実施する
        /// </summary>
        /// <returns>
        /// 成功true / 失敗false / 中断false
        /// </returns>
        ViewProcessResult CheckTargetNetworkPrinterConnection();

        /// <summary>
        /// 選択されたUSBのプリンタに干渉関連情報を設定する
        /// </summary>
        /// <returns>
        /// 成功true / 失敗false / 中断false
        /// </returns>
        ViewProcessResult SearchTargetUsbPrinter();

        /// <summary>
        /// 選択されたIPアドレス指定のプリンタに干渉関連情報を設定する
        /// </summary>
        /// <returns>
        /// 成功true / 失敗false / 中断false
        /// </returns>
        ViewProcessResult SearchTargetPrinterByIpAddress(IESetupIPSearchInfo iPSearchInfo);

        /// <summary>
        /// APリストを検出する
        /// </summary>
        /// <remarks>
        ///   選択位置によって、AP情報リストを表示する
        ///   Clsボタン押下（内部無選択）で、AP一覧を表示する全て通常動作となる
        /// </remarks>
        /// <returns>
        /// 成功true / 失敗false
        /// </returns>
        ViewProcessResult ConnectAndApSearchByPrinter();

        /// <summary>
        /// プリンタとの接続を切り詰めてから、「ToAPボタン押下」 に戻り、フロントの上位で何らかの処理を伴って、ConnectAndApSearchをする
        /// </summary>
        /// <returns>成功true / 失敗false / 中断false</returns>
        ViewProcessResult DisconnectClsAndReconnectAp();

        /// <summary>
        /// ESDKでプリンタに対して、APと接続開始を依頼する(Cls(WPS)接続状態)
        /// </summary>
        /// <remarks>
        /// Connectまで
        /// </remarks>
        /// <returns>成功true / 失敗false</returns>
        ViewProcessResult SendApInfoToPrinter();

        /// <summary>
        /// AP検索：SSIDを検索しAP情報を更新する
        /// </summary>
        /// <param name="esetupAp">AP情報</param>
        /// <returns>検索結果</returns>
        ViewProcessResult SearchSelectedSsid(IESetupAccessPoint esetupAp);

        /// <summary>
        /// パスワードの有効性を確認するためにAPへ接続する
        /// </summary>
        /// <param name="esetupAp">AP情報</param>
        /// <param name="apPassword">入力パスワード</param>
        /// <returns>結果</returns>
        ViewProcessResult ConnectApForPasswordCheck(IESetupAccessPoint esetupAp, String apPassword);

        /// <summary>
        /// CLSできるAPを確認する
        /// </summary>
        /// <returns>確認結果</returns>
        bool ConnectApToCLSPrinter();

        /// <summary>
        /// パスワードの文字数が適切かを確認する
        /// </summary>
        /// <param name="esetupAp">AP情報</param>
        /// <param name="apPassword">入力パスワード</param>
        /// <returns>パスワードの書式確認の成否</returns>
        bool CheckPasswordFormat(IESetupAccessPoint esetupAp, string apPassword);

        /// <summary>
        /// CLSに成功しているかをを確認する
        /// </summary>
        /// <returns>CLS成否</returns>
        bool ClsConnectionCheck();

        /// <summary>
        /// 操作方法を開く
        /// </summary>
        /// <param name="viewModelName">戻り先画面ViewModel名</param>
        void OpenWebViaBrowser(string viewModelName);

        /// <summary>
        ///  プリンタをCLSキャンセルの対象外として追加し、Wifi(インフラ)設定、無しor両方で設定する(周辺機器も考慮)
        /// </summary>
        /// <param name="printer">対象プリンタ</param>
        void SetIgnorePrinters(IESetupPrinter printer);

        /// <summary>
        /// 操作後にプリンタをCLSの結果で更新する
        /// </summary>
        /// <param name="isClsSuccess">CLS成否</param>
        void SetClsSuccessOrFailureToTarget(bool isClsSuccess);

        /// <summary>
        /// IF選択画面で選択したIFに対し、IFサポート情報を設定
        /// </summary>
        /// <returns>成功true / 失敗false / 中断false</returns>
        ViewProcessResult SetIFSupportInfoOfTargetPrinter();

        /// <summary>
        /// 対象プリンタに無線情報設定
        /// </summary>
        /// <remarks>
        /// 対象プリンタの無線情報を設定する
        /// 対象プリンタに対してI/Fサポート状態と優先順位を設定する
        /// </remarks>
        void SetWifiIFSupportInfoOfTargetPrinter();

        /// <summary>
        /// 選択されたIF
        /// </summary>
        ConnectAllIF SelectedIF { get; set; }

        /// <summary>
        /// PCのWiFiでCLSプリンタを探す
        /// </summary>
        /// <param name="cancelToken">キャンセルトークン (viewmodelから渡される)</param>
        /// <returns>CLS成否</returns>
        IESetupPrinter DetectSpecificClsPrinter(CancellationTokenSource cancelToken);

        /// <summary>
        /// 特定機能でNewハード管理プリンタ対象機器のCLS処理用
        /// </summary>
        /// <param name="cancelToken">キャンセルトークン (viewmodelから渡される)</param>
        /// <returns>CLS成否</returns>
        IESetupPrinter DetectSpecificClsPrinterWithUnsupport(CancellationTokenSource cancelToken);

        /// <summary>
        /// 一時USB設定
        /// </summary>
        bool SetTargetPrinterAsUsb();

        /// <summary>
        /// 選択したIFがSearchWifiINFRAの場合のCLS誘導の必要性を返却する。
        /// </summary>
        /// <returns>判定値</returns>
        AppCLSInductionResult IsInductionToCLSBeforeSelectIF();

        /// <summary>
        /// 選択したIF設定後のCLS誘導の必要性を返却する。
        /// </summary>
        /// <returns>判定値</returns>
        AppCLSInductionResult IsInductionToCLSAfterSelectIF();

        /// <summary>
        /// 播種プロダクトキーホルダー情報確認
        /// </summary>
        /// <param name="deviceID">確認対象のデバイスID</param>
        /// <returns>プロダクトキーホルダーの情報</returns>
        bool IsBlockProductExisted(string deviceID = null);

        /// <summary>
        /// ロケーションサービスON
        /// </summary>
        void OpenLocationService();

        /// <summary>
        /// ロケーションサービスOFF
        /// </summary>
        bool IsDeniedLocationService();

        /// <summary>
        /// 管理者権限判定処理
        /// </summary>
        bool IsAdminAccount();

        /// <summary>
        /// ConnectionSuccessViewModelBase consults this only when the initial-setup use case yields
        /// no PDL count, including when Initialize or GetDeviceInfo fails. A true result shows the
        /// PDL selection on that screen and stops the screen from moving on by itself.
        /// </summary>
        bool IsAvailablePDLSelection();
    }
}
