using System.Collections.Generic;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// 事前準備画面UseCaseI/F
    /// </summary>
    public interface IESetupMyPreparationUseCase
    {
        /// <summary>
        /// ファイアウォールブロック解除設定登録
        /// </summary>
        void RegisterFirewallUnblock();

        /// <summary>
        /// ファイアウォールブロック解除設定削除
        /// </summary>
        void ResetFirewallUnblock();

        /// <summary>
        /// 送信情報表示タイプ参照
        /// </summary>
        SendingInfoDetailsType GetShowSendingInformationDetailsType();

        /// <summary>
        /// 指定言語でのEulaメッセージ取得
        /// </summary>
        /// <param name="exeLangID">言語ID(lang_id)文字列</param>
        /// <returns>Eulaメッセージ</returns>
        string GetEulaTextFromFile(string exeLangID);

        /// <summary>
        /// ディレクトリ:AppFolder直下のESPパッケージを起動する
        /// </summary>
        /// <returns>インストール結果</returns>
        ESPInstallResult InstallESP();

        /// <summary>
        /// ディレクトリ:AppFolder直下のESPパッケージを、PESPインストールへの同意の有無を渡して起動する
        /// </summary>
        /// <param name="isAgree">同意した場合true、同意しない場合false</param>
        /// <returns>インストール結果</returns>
        ESPInstallResult InstallESP(bool isAgree);

        /// <summary>
        /// 指定言語でのESP文言を取得する
        /// </summary>
        /// <param name="langCultureId">言語のカルチャ名(例: ja-JP)</param>
        /// <param name="resourceIDs">取得するESP文言のリソースID一覧</param>
        /// <returns>リソースIDをキーとするESP文言の辞書</returns>
        Dictionary<string, string> GetShowSendInfoEULA(string langCultureId, List<string> resourceIDs);

        /// <summary>
        /// プリンター製品マスタファイルロード
        /// </summary>
        void LoadSupportedDeviceList();

        /// <summary>
        /// 送信情報のチェック状態を保存
        /// </summary>
        void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis);

        /// <summary>
        /// 送信情報の年齢認証の可否を保存
        /// </summary>
        void SaveAskAgeResultForSendingInformation(bool isAgree);

        /// <summary>
        /// 指定URLのWebページをアプリ内リダイレクト表示
        /// </summary>
        void OpenWebViaBrowser(WebManualPrivacyPolicyType webManualType);

        /// <summary>
        /// ESP起動用 立ち上げチェック(送信情報同意前)
        /// </summary>
        /// <returns>判定</returns>
        MessageBoxType StartupCheck_Uluru();
    }
}
