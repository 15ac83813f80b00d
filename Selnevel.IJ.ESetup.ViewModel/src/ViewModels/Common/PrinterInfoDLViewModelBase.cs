/*
 * Base for screens that fetch the latest model information and then record the target printer's
 * connection support. Its startup process downloads and parses that data. Only on a Normal result
 * does it set the interface and Wi-Fi interface support info. Its error popup type is
 * PrinterInfoDownloadError.
 */
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common {
    /// <summary>
    /// 汎用/登録済機種選択待機画面ViewModelクラスです
    /// </summary>
    public class PrinterInfoDLViewModelBase : DownloadViewModelBase {
        #region protected property

        protected IESetupConnectionUseCase MsConnectionUsecase { get; }

        #endregion protected property

        /// <summary>
        /// クラス　初期化
        /// </summary>
        /// <param name="objectArgs">ゼロ配列</param>
        public PrinterInfoDLViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null) : base(objectArgs, PopupType.PrinterInfoDownloadError, caller) {
            this.MsConnectionUsecase = base.ExtractAppUseCase<IESetupConnectionUseCase>();
            this.StartupProcess =  () => {
                                       // On Normal, the step's result is replaced by the result of
                                       // SetIFSupportInfoOfTargetPrinter, and the Wi-Fi call's
                                       // outcome is not checked. Any other download result is
                                       // returned as is.
                                       var subSeq = this.MsOnlineProcessUseCase.ExecuteOnlyModelLatestDLAndParse();

                                       if (subSeq == ViewProcessResult.Normal) {                                           
                                           subSeq = this.MsConnectionUsecase.SetIFSupportInfoOfTargetPrinter();
                                           this.MsConnectionUsecase.SetWifiIFSupportInfoOfTargetPrinter();
                                       }

                                       return subSeq;
                                   };
        }
    }
}
