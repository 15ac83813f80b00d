using System.Diagnostics.CodeAnalysis;

namespace Selnevel.IJ.ESetup.AppModel.Properties
{
    /// <summary>
    /// This class contains the application model's built-in resources.
    /// </summary>
    [SuppressMessage("Style", "IDE0040:アクセス修飾子を追加します", Justification = "<保留中>")]
    [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
    public static class AppModelResources
    {
        #region default
        /// <summary>
        /// プロキシ認証のtitle
        /// </summary>
        public static string ProxyTitle { get; set; } = string.Empty;

        /// <summary>
        /// プロキシ認証のdescription
        /// </summary>
        public static string ProxyDescription { get; set; } = string.Empty;

        /// <summary>
        /// ESP郵送・ショートカット作成で利用するオンラインマニュアルのショートカット名
        /// 既定「オンラインマニュアル」
        /// </summary>
        /// <remarks>コンフィグ src/App/ESetup/ESetup.Match/Properties/AppModelDic.cs で定義上書きできる</remarks>
        public static string DesktopShortString { get; set; } = "DesktopShortString";

        /// <summary>
        /// StartMenuWebManualString : オンラインマニュアルメニュー名
        /// </summary>
        /// <remarks>コンフィグ src/App/ESetup/ESetup.Match/Properties/AppModelDic.cs で定義上書きできる</remarks>
        public static string StartMenuWebManualString { get; set; } = "StartMenuWebManualString";

        /// <summary>
        /// StartMenuAppDLString : アプリケーション名
        /// </summary>
        /// <remarks>コンフィグ src/App/ESetup/ESetup.Match/Properties/AppModelDic.cs で定義上書きできる</remarks>
        public static string StartMenuAppDLString { get; set; } = "StartMenuAppDLString";

        /// <summary>
        /// StartMenuLearnMorePrinterString : 取説CD
        /// </summary>
        /// <remarks>コンフィグ src/App/ESetup/ESetup.Match/Properties/AppModelDic.cs で定義上書きできる</remarks>
        public static string StartMenuLearnMorePrinterString { get; set; } = "StartMenuLearnMorePrinterString";

        /// <summary>
        /// StartMenuManualFolderString : オンラインマニュアルフォルダ名称
        /// </summary>
        /// <remarks>コンフィグ src/App/ESetup/ESetup.Match/Properties/AppModelDic.cs で定義上書きできる</remarks>
        public static string StartMenuManualFolderString { get; set; } = "StartMenuManualFolderString";

        /// <summary>
        /// eisで利用するオンラインマニュアルのショートカット名
        /// コンフィグ src/App/ESetup/ESetup.Match/Properties/AppModelDic.cs で定義上書きできる
        /// </summary>
        public static string DesktopShortWebManualString { get; set; } = "DesktopShortWebManualString";
        #endregion
    }
}
