/*
 * Download screen that fetches the latest printer model information and then refreshes the target
 * printer's interface support. StartupProcess runs the download through the online process use
 * case. Only on success does it ask the connection use case to update both the general and the
 * Wi-Fi interface support. Error display is left to the caller, through the
 * PrinterInfoDownloadError popup set up in the base class.
 */
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using SE = Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common
{
    /// <summary>
    /// プリンター情報DL慢のViewModelの基底クラスです。
    /// </summary>
    public class PrinterInfoDLViewModelBase : DownloadViewModelBase
    {
        public PrinterInfoDLViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null)
            : base(objectArgs, SE.PopupType.PrinterInfoDownloadError, caller)
        {
            // 接続ユースケースの取得。
            MsConnectionUsecase = ExtractAppUseCase<IESetupConnectionUseCase>();

            // フリー画面でのオンラインとして動作。
            StartupProcess = (() =>
            {
                // エラー処理は、呼び元で実施。
                var ret = MsOnlineProcessUseCase.ExecuteOnlyModelLatestDLAndParse();
                // On failure, the download result is returned as it is, and the target printer's
                // interface support is left untouched.
                if (ret == Selnevel.IJ.Common.ViewModel.Properties.ViewProcessResult.Success)
                {
                    // ダウンロードに成功場合のみ。
                    ret = MsConnectionUsecase.SetIFSupportInfoOfTargetPrinter();
                    // The result of this call does not affect ret, which comes from
                    // SetIFSupportInfoOfTargetPrinter.
                    MsConnectionUsecase.SetWifiIFSupportInfoOfTargetPrinter();
                }

                // The result seen by the caller is the download failure, or else the outcome of
                // the interface-support update.
                return ret;
            });
        }

        /// <summary>
        /// モデルの接続処理を取得します。
        /// </summary>
        protected IESetupConnectionUseCase MsConnectionUsecase { get; }
    }
}
