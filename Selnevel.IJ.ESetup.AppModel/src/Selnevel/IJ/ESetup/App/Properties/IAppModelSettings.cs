using System;


namespace Selnevel.IJ.ESetup.App.Properties
{
    /// <summary>
    /// アプリケーションモデル固有設定情報を保持するクラスです。<br />
    /// </summary>
    public interface IAppModelSettings
    {
        #region プロパティ

        /// <summary>
        /// アプリケーションモデルウィンドウハンドルを取得または設定します。<br />
        /// </summary>
        IntPtr ApplicationWindowHandle { get; set; }

        /// <summary>
        /// 市場コードを取得または設定します。<br />
        /// </summary>
        string Market { get; set; }

        #endregion
    }
}
