using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;

namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// 接続の処理の投影インターフェースです。
    /// </summary>
    public interface IESetupConnectionUseCase
    {
        /// <summary>
        /// 対象のプリンターを取得または設定します。
        /// </summary>
        IESetupPrinter TargetPrinter
        { set; get; }

        /// <summary>
        /// CLS誘導時に利用するアクセスポイントを取得します。
        /// </summary>
        /// <remarks>モデル判定の時操作されそうなので、setで変更ができるのをやめる</remarks>
        IESetupAccessPoint ApConnectedBeforeCls
        { get; }

        /// <summary>
        /// プリンターに登録するためアクセスポイントを取得または設定します。
        /// </summary>
        IESetupAccessPoint ApSelectedForCls
        { get; set; }

        /// <summary>
        /// 検索したプリンターの一覧を取得します。
        /// </summary>
        ObservableCollection<IESetupPrinter> DetectedAllPrinters { get; }

        /// <summary>
        /// 消えないでほしいプリンターの一覧を取得します。
        /// </summary>
        IReadOnlyList<IESetupPrinter> IgnorePrinters { get; }

        /// <summary>
        /// プリンターが検出したAPの一覧を取得します。
        /// </summary>
        /// <remarks>APリストの更新は、プリンターではなくパソコンが実施したAPの情報を表示する
        /// （プリンターが最新の情報を取得しにくい、見つけにくいため）。
        /// プリンターの情報は、「更新済みだったら内部に展開する」ことにしている。</remarks>
        List<IESetupAccessPoint> ApsDetectedByPrinter { get; }

        /// <summary>
        /// 取得したIP検索をする場合に必要な情報を取得します。
        /// </summary>
        IESetupIPSearchInfo IPSearchInfo { get; }

        /// <summary>
        /// WIFI接続しているNICの数を取得します。
        /// </summary>
        int CountConnectedWifiNic { get; }

        /// <summary>
        /// WIFI接続しているNICの状態を取得します。
        /// </summary>
        WifiNicState LatestWifiNicState { get; }

        /// <summary>
        /// 有線接続しているNICの状態を取得します。
        /// </summary>
        WiredNicState LatestWiredNicState { get; }

        /// <summary>
        /// プリンターに表示しているアクセスポイント情報を予測に紐づけできたか。
        /// </summary>
        bool HasDetectedTargetApByPrinter
        {
            get;
        }

        /// <summary>
        /// ネットワーク帯域判定の結果を取得します。
        /// </summary>
        bool IsMismatchFrequency
        {
            get;
        }

        /// <summary>
        /// パソコンのネットワーク設定の変更による状態変更を地域判定より先に実施します
        /// </summary>
        void CheckNicState();

        /// <summary>
        /// すべてのプリンターとアクセスポイントの検索を呼び出します。
        /// </summary>
        /// <param name="cancelToken">中断処理の情報</param>
        /// <returns>処理結果</returns>
        ViewProcessResult SearchAllPrintersAndAps(CancellationTokenSource cancelToken);

        /// <summary>
        /// USB接続でプリンターの検索を呼び出します。
        /// </summary>
        /// <returns>処理結果</returns>
        ViewProcessResult SearchUsbPrinters();

        /// <summary>
        /// LAN経由、無線接続した時のプリンターの検索を呼び出します。
        /// </summary>
        /// <param name="cancelToken">中断処理の情報</param>
        /// <returns>処理結果</returns>
        ViewProcessResult SearchWifiLanPrinters(CancellationTokenSource cancelToken);

        /// <summary>
        /// Wifi以外のLAN経由、有線接続した時のプリンターの検索を呼び出します。
        /// </summary>
        /// <param name="cancelToken">中断処理の情報</param>
        /// <returns>処理結果</returns>
        ViewProcessResult SearchWiredLanPrinters(CancellationTokenSource cancelToken);

        /// <summary>
        /// CLSへの誘導後のAP情報を検索を呼び出します。
        /// </summary>
        /// <param name="cancelToken">中断処理の情報</param>
        /// <returns>処理結果</returns>
        ViewProcessResult SearchClsPrintersAndAps(CancellationTokenSource cancelToken);

        /// <summary>
        /// LAN経由、無線接続した時のターゲットのプリンターの検索を呼び出します。
        /// </summary>
        /// <remarks>データ保存も行います（「AS_一般」パターンで利用）</remarks>
        /// <returns>処理結果</returns>
        ViewProcessResult SearchTargetWifiLanPrinter();

        /// <summary>
        /// LAN経由、有線接続した時のターゲットのプリンターの検索を呼び出します。
        /// </summary>
        /// <remarks>データ保存も行います（「AS_一般」パターンで利用）</remarks>
        /// <returns>処理結果</returns>
        ViewProcessResult SearchTargetWiredLanPrinter();

        /// <summary>
        /// CLSへの誘導後のターゲットのプリンターの検索を呼び出します。
        /// </summary>
        /// <remarks>データ保存も行います（「AS_一般」パターンで利用）</remarks>
        /// <returns>処理結果</returns>
        ViewProcessResult SearchTargetWifiLanPrinterAfterCLS();

        /// <summary>
        /// USB接続した時のターゲットのプリンターの接続チェックを呼び出します。
        /// </summary>
        /// <returns>処理結果</returns>
        ViewProcessResult CheckTargetNetworkPrinterConnection();

        /// <summary>
        /// USB接続した時のターゲットのプリンターの検索を呼び出します。
        /// </summary>
        /// <remarks>データ保存も行います（「AS_一般」パターンで利用）</remarks>
        /// <returns>処理結果</returns>
        ViewProcessResult SearchTargetUsbPrinter();

        /// <summary>
        /// ターゲットのプリンターでIPアドレスで検索した結果を取得します。
        /// </summary>
        /// <remarks>成功でも失敗でもモデル保有情報は検索前を常に保持します（「AS_一般」パターンで利用）</remarks>
        /// <param name="iPSearchInfo">IP検索で必要な情報</param>
        /// <returns>処理の結果</returns>
        ViewProcessResult SearchTargetPrinterByIpAddress(IESetupIPSearchInfo iPSearchInfo);

        /// <summary>
        /// Apを取得するため、プリンターに接続します。
        /// </summary>
        /// <returns>処理結果</returns>
        ViewProcessResult ConnectAndApSearchByPrinter();

        /// <summary>
        /// CLSを切断して、APを連結します。
        /// </summary>
        /// <returns>処理結果</returns>
        ViewProcessResult DisconnectClsAndReconnectAp();

        /// <summary>
        /// プリンターにアクセスポイント情報を送信します。
        /// </summary>
        /// <returns>処理結果</returns>
        ViewProcessResult SendApInfoToPrinter();

        /// <summary>
        /// 選択したアクセスポイント情報をSDKの情報から補充する
        /// </summary>
        /// <param name="esetupAp">選択したアクセスポイント情報</param>
        /// <returns>処理結果</returns>
        ViewProcessResult SearchSelectedSsid(IESetupAccessPoint esetupAp);

        /// <summary>
        /// 指定したアクセスポイントで実際に接続できるか試験する
        /// </summary>
        /// <param name="esetupAp">選択したアクセスポイント情報</param>
        /// <param name="apPassword">入力された情報</param>
        /// <returns>処理結果</returns>
        ViewProcessResult ConnectApForPasswordCheck(IESetupAccessPoint esetupAp, string apPassword);

        /// <summary>
        /// アクセスポイントのパスワード形式チェック
        /// </summary>
        /// <param name="esetupAp">入力項目を持つアクセスポイント</param>
        /// <param name="apPassword">パスワード</param>
        /// <returns>判定結果</returns>
        bool CheckPasswordFormat(IESetupAccessPoint esetupAp, string apPassword);

        /// <summary>
        /// アクセスポイントの判定結果に関係なくスマフォ接続できているか確認する
        /// </summary>
        /// <returns>判定結果</returns>
        bool ClsConnectionCheck();

        /// <summary>
        /// ブラウザでウェブサイトを開きます。
        /// </summary>
        /// <param name="viewModelName">URL識別情報</param>
        void OpenWebViaBrowser(string viewModelName);

        /// <summary>
        /// グローバル情報を変更します。
        /// </summary>
        void SetIgnorePrinters(IESetupPrinter printer);

        /// <summary>
        /// CLS接続の成功場合、ターゲットに展開する。
        /// </summary>
        /// <param name="isClsSuccess">CLSに接続が成功しているか</param>
        void SetClsSuccessOrFailureToTarget(bool isClsSuccess);

        /// <summary>
        /// 選択されているプリンターのIF判定を更新します。
        /// </summary>
        /// <returns>処理結果</returns>
        ViewProcessResult SetIFSupportInfoOfTargetPrinter();

        /// <summary>
        /// WIFI選択_IF判定の結果を取得します。
        /// </summary>
        void SetWifiIFSupportInfoOfTargetPrinter();

        /// <summary>
        /// 選択されたインターフェースの種類を取得または設定します。
        /// </summary>
        ConnectAllIF SelectedIF
        { get; set; }

        /// <summary>
        /// 指定したクラウドの状態を取得する
        /// </summary>
        /// <param name="cancelToken">中断処理の情報</param>
        /// <returns>判定結果</returns>
        IESetupPrinter DetectSpecificClsPrinter(CancellationTokenSource cancelToken);

        /// <summary>
        /// 指定したクラウドの状態を取得する
        /// </summary>
        /// <param name="cancelToken">中断処理の情報</param>
        /// <returns>判定結果</returns>
        IESetupPrinter DetectSpecificClsPrinterWithUnsupport(CancellationTokenSource cancelToken);

        /// <summary>
        /// つなぎ替えで選ばれたプリンタをUSBにする
        /// </summary>
        /// <returns>処理結果</returns>
        bool SetTargetPrinterAsUsb();

        /// <summary>
        /// マスターインストーラー使用かつIF選択前のCLS誘導したかTemp.exeの戻り値から確認する
        /// </summary>
        AppCLSInductionResult IsInductionToCLSBeforeSelectIF();

        /// <summary>
        /// マスターインストーラー使用かつIF選択後のCLS誘導したかTemp.exeの戻り値から確認する
        /// </summary>
        AppCLSInductionResult IsInductionToCLSAfterSelectIF();

        /// <summary>
        /// 対象機種として通知が入った時にIFのチェックを走らせる
        /// </summary>
        bool IsBlockProductExisted(string deviceID = null);

        /// <summary>
        /// 位置情報サービスを開く
        /// </summary>
        void OpenLocationService();

        /// <summary>
        /// 位置情報サービス規制有無を取得する
        /// </summary>
        bool IsDeniedLocationService();

        /// <summary>
        /// 現在のアカウントが管理者アカウントか確認する
        /// </summary>
        bool IsAdminAccount();

        /// <summary>
        /// Driverのダウンロードの前に、PDLの表示のために情報取得をする
        /// ダイアログは準備の都合上、ViewModelの存在しないTemp.exeが実施左
        /// </summary>
        void InitSelectDriverInfo(bool isShowDialog);

        /// <summary>
        /// PDLを選択させる画面を表示するか
        /// </summary>
        bool IsAvailablePDLSelection();

    }
}
