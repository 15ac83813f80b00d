/*
 * Shows the success screen after finding a printer by IP address; all behaviour comes from
 * ConnectionSuccessViewModelBase.
 */
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public class SearchPrinterWithIPAddressSuccessViewModel : ConnectionSuccessViewModelBase
    {
        public SearchPrinterWithIPAddressSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
        }

    }
}
