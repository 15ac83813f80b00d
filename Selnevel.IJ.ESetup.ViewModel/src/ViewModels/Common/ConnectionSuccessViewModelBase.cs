/*
 * Shows the connection-success screen, decides once whether to offer PDL selection, and otherwise
 * moves on by itself after a minimum display time. The constructor records the start time, asks
 * the initial-setup use case for the supported PDL count, and sets PreNextProcess and
 * PreAutoNavigateProcess, which both return IsUluruPESPDownload. OnNavigatedAsync then either
 * waits for the user, when selection is shown, or waits out the rest of
 * WaitTimeForConnectionSuccess, builds the driver info without a dialog and fires
 * AutoNavigateCommand.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common
{
    /// <summary>
    /// Base class of ConnectionSuccess
    /// </summary>
    public abstract class ConnectionSuccessViewModelBase : ESetupViewModelBase
    {
        /// <summary>
        /// ビュー表示開始時刻
        /// </summary>
        private readonly DateTime startTime;

        /// <summary>
        /// 接続関連UseCase
        /// </summary>
        private readonly IESetupConnectionUseCase esUseCaseConnection;

        /// <summary>
        /// 初期設定UseCase
        /// </summary>
        private readonly IESetupInitialSetupUseCase esUseCaseInitial;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objectArgs">object arguments</param>
        /// <param name="caller">caller of this method</param>
        public ConnectionSuccessViewModelBase(object[] objectArgs, [System.Runtime.CompilerServices.CallerFilePath] string caller = null)
            : base(objectArgs, SkipBackState.SameView, caller)
        {
            // ビュー表示開始時刻を記録
            this.startTime = DateTime.Now;

            // usecase
            this.esUseCaseConnection = this.ExtractAppUseCase<IESetupConnectionUseCase>();
            // The PDL count is read only if both Initialize and GetDeviceInfo succeed; otherwise
            // it stays 0 and the connection use case's IsAvailablePDLSelection decides. For
            // example, 3 types shows the selection, 1 hides it, and 0 leaves the choice to the
            // connection use case. The manual Next path passes the checkbox value to
            // CreateSelectDriverInfo, while auto navigation always passes false.
            this.esUseCaseInitial = this.ExtractAppUseCase<IESetupInitialSetupUseCase>();

            // PDL数（取得できない場合は0）
            int countPdlType = 0;

            // 初期設定UseCase
            if (esUseCaseInitial.Initialize()
                && esUseCaseInitial.GetDeviceInfo())
            {
                // PDL数を取得
                countPdlType = esUseCaseInitial.PdlTypeListCount;
            }

            // PDL数が0の場合は、プリンタ設定情報「ReqPdlSel」参照で表示判定を行う
            this.isShowSelectPDL = (countPdlType == 0) ? esUseCaseConnection.IsAvailablePDLSelection() : (1 < countPdlType);

            // 次画面遷移前の処理を定義
            this.PreNextProcess = () =>
            {
                // 「次へ」ボタン後のダイアログ表示用のPDL情報を作成（AutoNavigate(次画面自動遷移)時は行われない）
                esUseCaseInitial.CreateSelectDriverInfo(this.isSelectPDL);

                // ビューが参照するプロパティ「IsUluruPESPDLAvailable」のセット処理を行う戻り値を返す（Uluru(ESPPackage持っているモデル)用に分岐する）
                return esUseCaseConnection.IsUluruPESPDownload;
            };

            // 自動画面遷移前の処理を定義
            this.PreAutoNavigateProcess = () =>
            {
                // ビューが参照するプロパティ「IsUluruPESPDLAvailable」のセット処理を行う戻り値を返す（Uluru(ESPPackage持っているモデル)用に分岐する）
                return esUseCaseConnection.IsUluruPESPDownload;
            };
        }

        #region 表示項目

        /// <summary>
        /// PDL選択：表示
        /// </summary>
        private bool isShowSelectPDL;

        /// <summary>
        /// IsShowSelectPDL getter
        /// </summary>
        public bool IsShowSelectPDL
        {
            // The view can only read this value, which is fixed in the constructor.
            get => this.GetViewStateProperty(ref this.isShowSelectPDL, this.isShowSelectPDL);
        }

        /// <summary>
        /// PDL選択：チェック
        /// </summary>
        private bool isSelectPDL;

        /// <summary>
        /// IsSelectPDL setter/getter
        /// </summary>
        public bool IsSelectPDL
        {
            get => this.GetViewStateProperty(ref this.isSelectPDL, false);
            set => this.SetViewStateProperty(ref this.isSelectPDL, value);
        }

        #endregion

        /// <summary>
        /// 遷移直後に呼ばれるメソッド
        /// </summary>
        public async override Task OnNavigatedAsync()
        {
            // PDL選択を表示する場合は、強制遷移しない
            if (this.isShowSelectPDL)
                return;

            // This runs only when no PDL selection is shown, because the user must then press
            // Next.
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // ビュー表示開始時刻からの所要時間を算出（ミリ秒）
            int elapsedTimeMsec = (int)(DateTime.Now - this.startTime).TotalMilliseconds;

            // 待ち時間 - 所要時間 する
            int waitTimeMsec = ViewModelSettings.WaitTimeForConnectionSuccess - elapsedTimeMsec;

            // 結果がマイナスじゃなかったら、スリープして待つ
            if (0 < waitTimeMsec)
            {
                // Example with the 3000 ms fallback: if 1200 ms have passed since construction,
                // this waits asynchronously for 1800 ms; after 3500 ms the result is negative and no
                // wait happens. The window stays live meanwhile, so the user may leave the screen.
                await Task.Delay(waitTimeMsec);

                if (this.IsStartupCancelledOrDisposed())
                {
                    return;
                }
            }

            // ダイアログ表示なしでPDL情報を作成
            this.esUseCaseInitial.CreateSelectDriverInfo(false);

            // 画面自動遷移
            this.AutoNavigateCommand.Execute();
        }
    }
}
