namespace Selnevel.IJ.ESetup.AppModel.Properties
{
    public enum AccountType
    {
        Empty,
        Admin,
        Standard,
    }

    /// <summary>
    /// Result code written to the JSON result file for a launch from Uluru.
    /// </summary>
    public enum UluruResultType : int
    {
        SUCCESS = 0,
        LOWRESOLUTION,
        UNSUPPORTOS,
        PARAMERROR,
        SETUPFAIL,
    }

    /// <summary>
    /// DeleteRoamingFolder loops over every value, so a new value needs a folder entry or it is
    /// never cleaned up.
    /// </summary>
    public enum DLProcessType
    {
        LATEST,
        SENDDETAILS,
        APPXML,
        APPMODULE,
    }

    /// <summary>
    /// 既定のプリンタ設定用のタイプ
    /// </summary>
    internal enum DefaultPrinterSettingType
    {
        /// <summary>
        /// Only the enum values are defined here.
        /// </summary>
        NOTSUPPORT, // 対応しない
        DEFAULT_ON, // 既定プリンタに設定あり
        DEFAULT_OFF, // 既定プリンタに設定なし
    }

    /// <summary>
    /// スタートメニュー アプリ ダウンロード・ダウンロード後のショートカット種別
    /// </summary>
    internal enum StartmenuAppDLShortcutType
    {
        NOTSUPPORT, //対応しない
        STARTMENU2_TYPE1, // スタートメニュー以下にフォルダを作成しない
        STARTMENU2_TYPE2, // スタートメニュー以下にフォルダを作成する　Type2
    }

    /// <summary>
    /// OSバージョンチェックの結果
    /// </summary>
    internal enum OSCompareResult
    {
        /// <summary>
        /// OSバージョンと一致
        /// </summary>
        OS_COMPARE_MATCH,

        /// <summary>
        /// OSバージョンよりも高い
        /// </summary>
        OS_COMPARE_HIGH,

        /// <summary>
        /// OSバージョンよりも低い
        /// </summary>
        OS_COMPARE_LOW,

        /// <summary>
        /// OSバージョンがSPの数値で低い
        /// </summary>
        OS_COMPARE_LOW_SP,

        /// <summary>
        /// OSバージョンが対象外の数値で低い
        /// </summary>
        OS_COMPARE_LOW_LIMIT,
    }
}
