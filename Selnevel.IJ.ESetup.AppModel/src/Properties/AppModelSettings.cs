/*
 * Exposes runtime settings as static properties that forward to the IAppModelSettings in Settings.
 * While Settings is null they fall back to a zero window handle, market "jp" and an Admin account.
 * DriverMarket is a plain static value with no fallback and starts as null.
 */
namespace Selnevel.IJ.ESetup.AppModel.Properties
{
    using System;

    /// <summary>
    /// モジュール内部で使用する動的に変化する設定値を持つクラス
    /// </summary>
    public static class AppModelSettings
    {
        /// <summary>
        /// AppModel 設定情報クラスインターフェース
        /// </summary>
        public static IAppModelSettings Settings { get; set; } = null;

        /// <summary>
        /// Gets のみ
        /// </summary>
        public static IntPtr ApplicationWindowHandle
        {
            get
            {
                return Settings?.ApplicationWindowHandle ?? IntPtr.Zero;
            }
        }

        /// <summary>
        /// 市場を示す文字列 gets only
        /// </summary>
        public static string Market
        {
            get
            {
                return Settings?.Market ?? "jp";
            }
        }

        /// <summary>
        /// ログインユーザのアカウント種別を取得する
        /// </summary>
        public static AccountType LoginUserAccount
        {
            get
            {
                // Because the fallback is Admin, the account mapping in AppModelDictionaries never
                // reaches its throw while Settings is unset.
                return Settings?.LoginUserAccount ?? AccountType.Admin;
            }
        }

        /// <summary>
        ///  市場を示す文字列
        /// </summary>
        public static string DriverMarket { get; set; }
    }
}
