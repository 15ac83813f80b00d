namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// 初期設定UseCaseI/F
    /// </summary>
    public interface IESetupInitialSetupUseCase
    {
        /// <summary>
        /// 対応PDL数
        /// </summary>
        int PdlTypeListCount { get; }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <returns>結果</returns>
        bool Initialize();

        /// <summary>
        /// 端末の情報取得
        /// </summary>
        /// <returns>結果</returns>
        bool GetDeviceInfo();

        /// <summary>
        /// 選択したPDL/ドライバ名を返却する
        /// </summary>
        /// <param name="isShowDialog">表示するか</param>
        void CreateSelectDriverInfo(bool isShowDialog);
    }
}
