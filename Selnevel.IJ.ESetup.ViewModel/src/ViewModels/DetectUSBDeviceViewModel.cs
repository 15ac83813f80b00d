/*
 * After the printer is detected, marks the target printer as a USB connection when USB is its only
 * supported interface and USB is connected, and always reports success.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>プリンター接続成功画面のViewModelクラス</summary>
    public class DetectUSBDeviceViewModel : Common.ConnectionSuccessViewModelBase
    {
        #region アプリケーションUseCase

        /// <summary>プリンター接続のUseCase「ESetupConnectionUseCase」を取得するプロパティ</summary>
        protected IESetupConnectionUseCase MsConnectionUsecase { get; }

        #endregion アプリケーションUseCase

        #region コンストラクタ

        /// <summary>引数の初期化処理をする<see cref="DetectUSBDeviceViewModel" />クラスの新しいインスタンスを初期化</summary>
        /// <param name="objectArgs">UC間で渡す引数</param>
        public DetectUSBDeviceViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            this.MsConnectionUsecase = this.ExtractAppUseCase<IESetupConnectionUseCase>();

            this.StartupProcess = () =>
            {
                // Having no target printer is not a failure; the startup process still returns
                // true.
                if (this.MsConnectionUsecase.TargetPrinter == null)
                {
                    return true;
                }
                else
                {

                    // All three must hold: exactly one supported interface, that interface is Usb,
                    // and the printer is connected by USB. For example, a printer listing Usb and
                    // Wi-Fi is left unchanged.
                    if (MsConnectionUsecase.TargetPrinter.SupportIFPriorityList.Count == 1
                        && MsConnectionUsecase.TargetPrinter.SupportIFPriorityList.Contains(SupportIF.Usb)
                        && MsConnectionUsecase.TargetPrinter.IsUsbConnected)
                    {

                        MsConnectionUsecase.SetTargetPrinterAsUsb();

                    }
                    return true;
                }
            };

        }

        #endregion コンストラクタ
    }
}
