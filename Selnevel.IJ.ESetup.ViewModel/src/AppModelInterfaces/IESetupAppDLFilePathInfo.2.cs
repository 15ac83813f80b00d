namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// プリンターポップアップアプリの管理のインターフェースです。
    /// </summary>
    public interface IESetupAppDLFilePathInfo
    {
        /// <summary>
        /// アプリケーションIDの取得を行います。
        /// </summary>
        string AppID
        { get; set; }

        /// <summary>
        /// アプリケーションのファイルパスを取得または設定します。
        /// </summary>
        string AppFileFullPath
        { get; set; }
    }
}
