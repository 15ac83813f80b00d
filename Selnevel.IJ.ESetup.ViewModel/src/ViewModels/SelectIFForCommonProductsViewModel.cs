/*
 * Lets the user choose USB, Wi-Fi or wired LAN without a specific target printer, and defaults to
 * Wi-Fi when nothing is selected yet. The Next command sends USB straight on. For network choices
 * it first reads the network adapter states and proceeds only when at least one adapter is
 * connected; otherwise it shows a popup. PreNextProcessForSelectNWIF packs CLS, location service,
 * account and Wi-Fi adapter information for the next screen.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// IF選択画面(共通)
    /// </summary>
    public class SelectIFForCommonProductsViewModel : SelectIFViewModelBase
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
        public SelectIFForCommonProductsViewModel(object[] objectArgs) : base(objectArgs)
        {
            // An existing selection is kept; only Empty is replaced with Wi-Fi.
            if (this.SelectedIF == ConnectIF.Empty)
            {
                this.SelectedIF = ConnectIF.Wifi;
            }

            // 通常検索画面へ遷移
            this.IPSearchButtonCommand = this.RegisterCommand(() =>
            {
                this.GoToNext();
            }, nameof(this.IPSearchButtonCommand));

            this.NextButtonCommand = this.RegisterCommand(
            () =>
            {
                // USB needs no network check, so it skips PrepareForNavigate and the adapter check
                // entirely.
                if (this.SelectedIF == ConnectIF.Usb)
                {
                    // USB
                    this.MsUseCase.SelectedIF = ConnectAllIF.Usb;
                    this.InnerGotoNextCommand.Execute();
                }
                else
                {
                    // 無線と有線
                    this.PrepareForNavigate();

                    this.MsUseCase.CheckNicState();
                    // Either adapter being connected is enough, so choosing Wi-Fi while only the
                    // wired adapter is connected still takes the Wi-Fi path.
                    if (this.MsUseCase.LatestWifiNicState == WifiNicState.Connected ||
                        this.MsUseCase.LatestWiredNicState == WiredNicState.Connected)
                    {
                        if (this.SelectedIF == ConnectIF.Wifi)
                        {
                            // 無線
                            this.MsUseCase.SelectedIF = ConnectAllIF.WifiInfra;
                            this.SelectWifiIfInnerCommand.Execute();
                        }
                        else if (this.SelectedIF == ConnectIF.WiredLan)
                        {
                            // 有線
                            this.MsUseCase.SelectedIF = ConnectAllIF.Wired;
                            this.SelectWiredIfInnerCommand.Execute();
                        }
                    }
                    else
                    {
                        // The preparation started above is ended before the popup is shown.
                        this.StopPreparingNavigate();
                        this.ShowPopupCommand.Execute();
                    }
                }
            },
            nameof(this.NextButtonCommand));
        }

        public CommandExecutor IPSearchButtonCommand
        {
            get;
            set;
        }

        /// <summary>
        /// 無線LAN/有線LAN選択画面へ遷移する直前に行う処理
        /// </summary>
        /// <returns></returns>
        public override object PreNextProcessForSelectNWIF()
        {
            // The values are identified only by position, so adding or reordering entries changes
            // which index each one occupies.
            return new object[]
            {
                this.MsUseCase.IsInductionToCLSAfterSelectIF(),
                this.MsUseCase.IsDeniedLocationService(),
                this.MsUseCase.IsAdminAccount(),
                // The navigator sends a PC whose Wi-Fi is not connected to the router check first.
                this.MsUseCase.LatestWifiNicState
            };
        }
    }
}
