/*
 * Success screen after a network printer search; its Next button either blocks the chosen printer
 * or commits it. When the use case reports a block for the selected printer's DeviceID, a popup is
 * shown and nothing else changes. Otherwise the printer becomes the connection use case's
 * TargetPrinter before IgnorePrinters(false) and the move to the next screen.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Dic = Selnevel.IJ.ESetup.ViewModel.Properties.ViewModelDictionaries;
using System.Runtime.CompilerServices;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common
{
    /// <summary>
    /// ネットワークプリンター検索成功画面のベースViewModelです。
    /// </summary>
    public class SearchNetworkPrinterSuccessViewModelBase : SearchPrinterSuccessViewModelBase
    {
        public SearchNetworkPrinterSuccessViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null) 
            : base(objectArgs, caller)
        {
            /// 次へボタンの起動。
            NextButtonCommand = RegisterCommand(() =>
            {
                // Uses the device ID of the printer the user selected. A blocked product stops
                // here, with TargetPrinter unchanged.
                if (MsUseCase.IsBlockProductExisted(this.SelectedPrinter.DeviceID))
                {
                    this.ShowPopupCommand.Execute();
                }
                else
                {
                    // TargetPrinter is assigned before IgnorePrinters and navigation, so the
                    // following steps see the printer just chosen.
                    MsUseCase.TargetPrinter = this.SelectedPrinter;
                    IgnorePrinters(false);
                    InnerGotoNextCommand.Execute();
                }
            }, nameof(NextButtonCommand), ViewCommandType.AsQuickest);
        }
    }
}
