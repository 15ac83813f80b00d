using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using CommonViewModel = Selnevel.IJ.Common.ViewModel.Base.CommonViewModel;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>Step2「Wired LANで接続」で、プリンター検索完了後に遷移する画面。</summary>
    /// <remarks>新しいプリンター検索を開始するので、直戻りとさせないようにする。</remarks>
    public class SearchTargetWiredPrinterSuccessViewModel : ConnectionSuccessViewModelBase
    {
        /// <summary>コンストラクタ</summary>
        /// <param name="objectArgs"> 引数 </param>
        public SearchTargetWiredPrinterSuccessViewModel(object[] objectArgs)
            :base(objectArgs)
        {
        }
    }
}
