using System;
using System.Diagnostics.CodeAnalysis;

namespace Selnevel.IJ.ESetup.AppModel.Properties
{
    /// <summary>
    /// Auto-generated class containing the application model's STC settings.  
    /// </summary>
    [SuppressMessage("Design", "CA1052:静的ホルダータイプは Static または NotInheritable である必要があります", Justification = "<保留中>")]
    [SuppressMessage("Style", "IDE0040:アクセス修飾子を追加します", Justification = "<保留中>")]
    [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
    public static class AppModelSettings
    {
        #region postbuild
        /// <summary>
        /// AppModelで使用するIAppModelSettings
        /// </summary>
        public static IAppModelSettings Settings { get; set; } = null!;

        /// <summary>
        /// Appのウィンドウハンドル
        /// </summary>
        public static IntPtr ApplicationWindowHandle => Settings?.ApplicationWindowHandle ?? IntPtr.Zero;

        /// <summary>
        /// 地域モデル
        /// </summary>
        public static string Market => Settings?.Market ?? "jp";

        /// <summary>
        /// ログインユーザのアカウント種別
        /// </summary>
        public static AccountType LoginUserAccount => Settings?.LoginUserAccount ?? AccountType.Admin;
        #endregion
    }
}
