using System.ComponentModel;

using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// オンライン処理UseCaseI/F
    /// </summary>
    public interface IESetupOnlineProcessUseCase : INotifyPropertyChanged, IESetupCommonAction
    {
        /// <summary>
        /// 全ファイルDL量
        /// </summary>
        int TotalProcessCount { get; set; }

        /// <summary>
        /// 現在DL中のファイル
        /// </summary>
        int CurrentProcessCount { get; set; }

        /// <summary>
        /// 全ファイルサイズ[Byte]
        /// </summary>
        ulong TotalDownloadSize { get; set; }
        
        /// <summary>
        /// DL済みのファイルサイズ[Byte]
        /// </summary>
        ulong AlreadyDownloadedSize { get; set; }

        /// <summary>
        /// 中断中(カウントダウン中)か
        /// </summary>
        bool IsCanceling { get; set; }

        /// <summary>
        /// 最新ドライバ検索/DL/展開/パース
        /// </summary>
        /// <returns>結果</returns>
        ViewProcessResult ExecuteCommonLatestDLProcess();

        /// <summary>
        /// 最新機種情報検索/DL/展開/パース
        /// </summary>
        /// <returns>結果</returns>
        ViewProcessResult ExecuteModelLatestDLProcess();

        /// <summary>
        /// ドライバ選択ダイアログを表示するか？
        /// </summary>
        bool IsShowSelectDriverDialog();

        /// <summary>
        /// DL中断
        /// </summary>
        void CancelProcess();

        /// <summary>
        /// Uluruのみドライバ最新化/Dwld展開/パース
        /// </summary>
        /// <returns>結果</returns>
        ViewProcessResult ExecuteOnlyModelLatestDLAndParse();
    }
}
