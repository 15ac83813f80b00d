using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// ドライバインストールUseCaseI/F
    /// </summary>
    public interface IESetupDriverSetupUseCase : IESetupCommonAction
    {
        /// <summary>
        /// プリンタカテゴリ
        /// </summary>
        PrinterCategory PrinterCategory { get; }

        /// <summary>
        /// ドライバインストール処理ステップ
        /// </summary>
        DriverInstallProcessStep DriverInstallProcessStep { get; set; }

        /// <summary>
        /// アプリのプリンタドライバに登録されているプリンタ名
        /// </summary>
        string DefaultPrinterDriver { get; set; }

        /// <summary>
        /// PDL方式一覧更新
        /// </summary>
        /// <param name="pdls">更新したPDL一覧を格納する参照渡し配列</param>
        /// <param name="defaultPdl">defaultに設定されるPDL</param>
        ViewProcessResult UpdateSupportPdlList(out Properties.PdlType[] pdls, out PdlType defaultPdl);

        /// <summary>
        /// PCに対応したPDL方式でセット
        /// </summary>
        ViewProcessResult SetSelectPdl(Properties.PdlType[] pdls);

        /// <summary>
        /// プリンタドライバのインストール
        /// </summary>
        ViewProcessResult InstallDriver();

        /// <summary>
        /// PCにインストールされているプリンタのドライバ名の一覧を取得
        /// </summary>
        /// <returns>ドライバ名</returns>
        string[] GetInstalledPrinterDrivers();

        /// <summary>
        /// プリンタドライバ インストール後処理
        /// </summary>
        ViewProcessResult AfterInstallDriver();

        /// <summary>
        /// インストーラー終了
        /// </summary>
        void TerminateInstaller();

        /// <summary>
        /// 標準のプリンタアイコンを設定する
        /// </summary>
        /// <param name="isSetInstalledIconAsDefault">true:インストールドライバのアイコンをデフォルトに設定する</param>
        void SetPrinterIconAsDefault(bool isSetInstalledIconAsDefault);

        /// <summary>
        /// テストプリントを送信する
        /// </summary>
        void SendTestPrint();

        /// <summary>
        /// 対象OSが標準プリンタの登録を自動で行うか？
        /// </summary>
        /// <remarks>
        /// Win8以降は自動で行ってくれるため、アプリ側で標準プリンタの登録を行わない
        /// </remarks>
        bool IsAvailableDefaultPrinterSetting();

        /// <summary>
        /// 標準プリンタ登録を行うか
        /// </summary>
        bool IsCheckedDefaultPrinterSetting();

        /// <summary>
        /// テストプリントを行うか？
        /// </summary>
        /// <returns>テストプリントを行うか？</returns>
        bool IsAvailableTestPrint();

        /// <summary>
        /// ドライバインストール成功時のjsonの作成をする
        /// </summary>
        /// <param name="isNeedReboot">再起動が必要か</param>
        /// <param name="isNetWork">ネットワークプリンタを選択して接続する</param>
        /// <param name="defaultPrt">デフォルトプリンタ</param>
        void CreateJsonForSuccess(bool isNeedReboot, bool isNetWork, string defaultPrt);

        /// <summary>
        /// 証明書インストール処理が必要か
        /// </summary>
        bool IsInstallPackSelnevelCert();

        /// <summary>
        /// ドライバインストール前準備
        /// </summary>
        ///<returns>成功か失敗</returns>
        bool InstallDriverPrepare();
    }
}
