using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// 有線探索成功
    /// </summary>
    public class SearchWiredPrinterSuccessViewModel : SearchNetworkPrinterSuccessViewModelBase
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
        public SearchWiredPrinterSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
