using System.Diagnostics.CodeAnalysis;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// 対象プリンター検索画面（有線LAN）結果成功時の画面ViewModel
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "analysis disable once InvalidXmlDocComment")]
    public  class SearchTargetWiredPrinterSuccessViewModel : ConnectionSuccessViewModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">画面引数</param>
        public SearchTargetWiredPrinterSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
