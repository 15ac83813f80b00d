using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// B001 無線LAN探索成功
    /// </summary>
    public class SearchWirelessPrinterSuccessViewModel : SearchNetworkPrinterSuccessViewModelBase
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
        public SearchWirelessPrinterSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
