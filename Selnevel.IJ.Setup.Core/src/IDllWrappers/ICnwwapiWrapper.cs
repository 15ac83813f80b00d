using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    using IntPtr = System.IntPtr;

    /// <summary>
    /// Win32API data
    /// </summary>
    public interface ICnwwapiWrapper
    {
        // プロセス起動 (共通権限)
        CnwwapiError CnwwapiCreateProcess(
            string cmdLine,
            string currentDir,
            out uint exitCode,
            uint waitProcessTimeout);

        // プロセス起動 (ユーザー権限)
        CnwwapiError CnwwapiCreateProcessUserAuthority(
            string cmdLine,
            string currentDir,
            out uint exitCode,
            uint waitProcessTimeout);

        // レジストリキー作成
        bool CnwwapiCreateRegKey(CnwwapiHkeyFlag cnwwapiKey, string subKey);

        // レジストリキー存在チェック
        bool CnwwapiIsExistsRegKey(CnwwapiHkeyFlag cnwwapiKey, string subKey);

        // レジストリ書き込み (文字列, 数値)
        bool CnwwapiSetRegValue<T>(
            CnwwapiHkeyFlag cnwwapiKey,
            string subKey,
            string entry,
            T setValue) where T : System.IComparable;

        // レジストリ書き込み (複数行文字列)
        bool CnwwapiSetRegMultiString(
            CnwwapiHkeyFlag cnwwapiKey,
            string subKey,
            string entry,
            string[] setString);

        // レジストリ読み込み（文字列、数値）
        bool CnwwapiGetRegValue<T>(
            CnwwapiHkeyFlag cnwwapiKey,
            string subKey,
            string entry,
            out T getValue) where T : System.IComparable;

        // レジストリ読み込み（複数行文字列）
        bool CnwwapiGetRegMultiString(
            CnwwapiHkeyFlag cnwwapiKey,
            string subKey,
            string entry,
            out string[] getString);

        // レジストリキー削除
        bool CnwwapiDeleteRegKey(CnwwapiHkeyFlag cnwwapiKey, string subKey);

        // レジストリ値削除
        bool CnwwapiSHDeleteValue(CnwwapiHkeyFlag cnwwapiKey, string subKey, string value);

        // プロキシ認証情報 読み込み
        bool CnwwapiReadProxy(string target, out string userName, out string password);

        // プロキシ認証情報 書き込み
        bool CnwwapiWriteProxy(string target, string userName, string password);

        // プロキシ認証情報 入力画面表示
        bool CnwwapiShowUIInputProxy(
            IntPtr hWnd,
            string caption,
            string message,
            out string userName,
            out string password,
            ref bool isSave);

        // プロキシ認証情報 削除
        bool CnwwapiDeleteProxy(string targetName);

        // Windowsファイアウォールの設定を登録
        bool CnwwapiAddFirewallSetting(
            string path,
            string name,
            CnwwapiFirewallProfile fwProfile,
            string description);

        // Windowsファイアウォールの設定を登録解除
        bool CnwwapiRemoveFirewallSetting(
            string path,
            string name);

        // 標準プリンタ設定の取得
        bool CnwwapiGetDefaultPrinter(out string printerName);

        // 標準プリンタ設定
        bool CnwwapiSetDefaultPrinter(string setPrinterName);

        // テスト印刷
        bool CnwwapiTestPrint(string printerName);

        // 指定したフォルダを作成する
        void CreateDirectory(string folderPath);

        // 標準プリンタの機能の有効/無効の判定
        bool CnwwapiIsEnableOSDefaultPrinterFuncStatus();

        // 指定したiniファイルからセクションとキーを指定して文字列を取得する
        bool CnwwapiGetStringFromINI(
            string iniPath,
            string section,
            string key,
            out string retString);

        // ネットワークアダプタ情報取得
        bool CnwwapiGetAdaptersInfo(out List<ICnwwapiNicInfo> nicInfo);

        // デフォルトブラウザのパスを取得する
        bool CnwwapiGetDefaultBrowserPath(out string path);

        // ショートカットを作成する
        bool CnwwapiCreateLink(
            string destPath,
            string linkURL,
            bool isNeedUpdate,
            bool isCreateDesktop);

        // システム時間をファイル時刻形式で取得する
        bool CnwwapiGetSystemTimeAsFileTime(out string timeStr);

        // プリンターのポートを取得する
        bool CnwwapiEnumPorts(out List<string> portName);

        // ショートカット
        void CreateInternetShortcut(string fullPath, string url);

        // インターネット接続状態取得
        bool CnwwapiIsInternetEnabled();

        // OSの位置情報許可設定
        bool CnwwapiIsDeniedLocationService();

        // 位置情報サービスがONで位置情報がアプリで有効かどうかを位置情報サービスから判定する
        bool CnwwapiIsDeniedLocationServiceForOtherProcess();
    }
}
