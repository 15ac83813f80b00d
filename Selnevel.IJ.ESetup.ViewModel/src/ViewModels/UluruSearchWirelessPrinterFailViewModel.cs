using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>無線 ULURUでのプリンタ検索失敗画面のViewModelクラス</summary>
    public class UluruSearchWirelessPrinterFailViewModel : InductionToTRLViewModelBase
    {
        /// <summary>引数の初期化処理をする<see cref="UluruSearchWirelessPrinterFailViewModel" />クラスの新しいインスタンスを初期化</summary>
        /// <param name="objectArgs">UC間やWindowで渡す引数</param>
        public UluruSearchWirelessPrinterFailViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            //処理なし
        }
    }
}
