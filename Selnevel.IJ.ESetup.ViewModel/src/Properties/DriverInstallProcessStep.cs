namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    /// <summary>
    /// ドライバインストール処理ステップ
    /// </summary>
    /// <remarks>
    /// ドライバインストール処理に長時間必要とするため、
    /// ドライバインストールの処理完了と同等の
    /// 標準アイコン保存の処理を別で行う必要がある
    /// </remarks>
    public enum DriverInstallProcessStep
    {
        /// <summary>
        /// 初期化
        /// </summary>
        Empty,
        /// <summary>
        /// ドライバインストール中
        /// </summary>
        DriverInstalling,
        /// <summary>
        /// ドライバインストール完了
        /// </summary>
        ProcessComplete
    }
}
