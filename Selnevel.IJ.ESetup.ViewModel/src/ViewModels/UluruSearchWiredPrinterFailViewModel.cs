using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>有線 ULURUでのプリンタ検索失敗画面のViewModelクラス</summary>
    public class UluruSearchWiredPrinterFailViewModel : InductionToTRLViewModelBase
    {
        /// <summary>引数の初期化処理をした<see cref="UluruSearchWiredPrinterFailViewModel" />クラスの新しいインスタンスを初期化</summary>
        /// <param name="objectArgs">UC間やWindowで渡す引数</param>
        public UluruSearchWiredPrinterFailViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
    }
}
