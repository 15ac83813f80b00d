/*
 * Shows the network-printer connection success screen; all behaviour comes from
 * ConnectionSuccessViewModelBase, and the constructor only passes the arguments on.
 */
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public class ConnectionCheckForNWPrinterSuccessViewModel : ConnectionSuccessViewModelBase
    {
        public ConnectionCheckForNWPrinterSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
