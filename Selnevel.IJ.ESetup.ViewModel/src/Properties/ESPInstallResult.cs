namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    /// <summary>
    /// インストール結果種別
    /// </summary>
    public enum ESPInstallResult
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success,

        /// <summary>
        /// 失敗
        /// </summary>
        Failed,

        /// <summary>
        /// 証明書エラー
        /// </summary>
        CertError
    }
}
