using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// 無線探索失敗
    /// </summary>
    public class SearchWirelessPrinterFailViewModel : InductionToTRLViewModelBase
    {
        //
        // 機能概説： ViewModelクラスの初期化を行います。
        // 補足： -
        // 
        // 機能ID : -
        // 
        // 
        // </summary>
        // <param name="objectArgs">遷移元から渡されるパラメータ</param>
        public SearchWirelessPrinterFailViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            // 自動画面遷移なし
        }
    }
}
