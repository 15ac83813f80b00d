/*
 * Shows the connection-success screen and then moves on, either straight away or after a minimum
 * display time. The constructor records its own creation time and asks the connection use case
 * once whether PDL selection is offered. When it is, OnNavigatedAsync returns at once and
 * PreNextProcess later passes the user's choice to InitSelectDriverInfo. Otherwise
 * OnNavigatedAsync waits out the rest of WaitTimeForConnectionSuccess, calls
 * InitSelectDriverInfo(false) and triggers auto-navigation.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using SE = Selnevel.IJ.ESetup.ViewModel.Properties;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common
{
    /// <summary>
    /// 「接続成功」画面のベースViewModelです。
    /// </summary>
    public abstract class ConnectionSuccessViewModelBase : ESetupViewModelBase
    {
        /// <summary>
        /// Taken in the constructor, so the minimum display time counts from creation of the view
        /// model rather than from navigation.
        /// </summary>
        private readonly DateTime startTime;

        private bool isShowSelectPDL;
        private bool isSelectPDL;
        private IESetupConnectionUseCase esUseCaseConnection;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="objectArgs">パラメータ</param>
        /// <param name="caller">呼び出し元（不要）</param>
        public ConnectionSuccessViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null)
            : base(objectArgs, SkipBackState.SkipOnce, caller)
        {
            // 開始時間の取得。
            startTime = DateTime.Now;

            // ESsクラスの取得
            esUseCaseConnection = ExtractAppUseCase<IESetupConnectionUseCase>();
            // Read only once, here; OnNavigatedAsync branches on this field, so a later change in
            // the use case's answer does not change the flow of this screen.
            isShowSelectPDL = esUseCaseConnection.IsAvailablePDLSelection();

            // 一定時間画面表示を確保してから、PDL選択の有無によって遷移
            this.PreNextProcess = (() =>
            {
                // isSelectPDL holds whatever was last set through IsSelectPDL, and false if the
                // user never touched it.
                esUseCaseConnection.InitSelectDriverInfo(isSelectPDL);

                return true;
            });
        }

        /// <summary>
        /// PDL選択を表示するか
        /// </summary>
        public bool IsShowSelectPDL
        {
            get
            {
                // The property has no setter, so the view only sees the value fixed in the
                // constructor.
                return GetViewStateProperty(ref isShowSelectPDL, isShowSelectPDL);
            }
        }

        /// <summary>
        /// PDL選択するかどうかのフラグです。
        /// </summary>
        public bool IsSelectPDL
        {
            set
            {
                SetViewStateProperty(ref isSelectPDL, value);
            }
            get
            {
                return GetViewStateProperty(ref isSelectPDL, false);
            }
        }

        /// <summary>
        /// ナビゲート開始時の処理を呼び出します。
        /// </summary>
        /// <returns>処理結果</returns>
        public override async Task OnNavigatedAsync()
        {
            // PDL選択がある場合、一定時間画面表示して、PreNextProcess()で遷移
            if (isShowSelectPDL)
            {
                // Neither base.OnNavigatedAsync nor auto-navigation runs on this path; moving on
                // is left to the user's next action and PreNextProcess.
                return;
            }

            // 表示したあと一定時間経つまでスリープ
            await base.OnNavigatedAsync().ConfigureAwait(false);

            var nowTime = DateTime.Now;
            var diffTime = (nowTime - startTime).TotalMilliseconds;

            // Remaining display time. With the default 3000 ms and 800 ms already elapsed,
            // waitTime is 2200; when more than 3000 ms have passed it is negative and no sleep
            // happens.
            var waitTime = SE.ViewModelSettings.WaitTimeForConnectionSuccess - (int)diffTime;
            if (waitTime > 0)
            {
                // Blocks the current thread instead of awaiting a delay.
                System.Threading.Thread.Sleep(waitTime);
            }

            // No PDL selection screen was shown, so false is passed.
            esUseCaseConnection.InitSelectDriverInfo(false);
            this.AutoNavigateCommand.Execute();
        }
    }
}
