namespace Selnevel.IJ.ESetup.AppModel.Properties
{
    /// <summary>
    /// リソースハードコーディングを隠蔽します
    /// </summary>
    public static class AppModelResources
    {
        /// <summary>
        /// プロキシタイトル
        /// </summary>
        public static string ProxyTitle { get; set; } = string.Empty;

        /// <summary>
        /// プロキシ説明
        /// </summary>
        public static string ProxyDescription { get; set; } = string.Empty;

        /// <summary>
        /// デスクトップショートカット文字列取得
        /// </summary>
        public static string DesktopShortString { get; set; } = "DesktopShortString";
        
        /// <summary>
        /// スタートメニュー Web取扱説明書文字列取得
        /// </summary>
        public static string StartMenuWebManualString { get; set; } = "StartMenuWebManualString";
        
        /// <summary>
        /// スタートメニュー アプリ・ドライバをダウンロード文字列取得
        /// </summary>
        public static string StartMenuAppDLString { get; set; } = "StartMenuAppDLString";
        
        /// <summary>
        /// スタートメニュー Canonプリンターをさらに活用 文字列取得
        /// </summary>
        public static string StartMenuLearnMorePrinterString { get; set; } = "StartMenuLearnMorePrinterString";
        
        /// <summary>
        /// スタートメニュー Canonマニュアルフォルダ文字列取得
        /// </summary>
        public static string StartMenuManualFolderString { get; set; } = "StartMenuManualFolderString";

        /// <summary>
        /// デスクトップショートカット WebマニュアルFAQ文字列取得
        /// </summary>
        public static string DesktopShortWebManualString { get; set; } = "DesktopShortWebManualString";
    }
}
