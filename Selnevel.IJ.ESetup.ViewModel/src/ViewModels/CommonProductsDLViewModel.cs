/*
 * Downloads the shared software while driving a progress bar, then decides where the wizard goes
 * next. The startup process runs the use case's download and listens to its progress changes only
 * while that call runs. The progress handler paces updates so the bar changes at most about once a
 * second, and holds the full bar for two seconds. After the download, the screen reads how
 * usage-data sending should be presented. OnNavigatedAsync uses that together with the download
 * result to show the error popup, run one of the sending-information commands, or navigate on
 * automatically.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>共通製品ダウンロード画面のViewModelです。</summary>
    public sealed class CommonProductsDLViewModel : Common.DownloadViewModelBase
    {
        #region application use cases

        /// <summary>
        /// Use case that supplies the sending-information presentation type and stores the age
        /// answer; it stays null when it cannot be extracted, which is why the command bodies call
        /// it with ?. .
        /// </summary>
        private readonly IESetupMyPreparationUseCase esMyPreparationUseCase;

        #endregion application use cases

        /// <summary>変更UI時刻</summary>
        private DateTime changeUITime;

        /// <summary>プログレスバーの全項目数</summary>
        private int totalProcessCount;

        /// <summary>プログレスバーの項目数</summary>
        private int currentProcessCount;

        /// <summary>ダウンロード結果</summary>
        private ViewProcessResult downloadResult;

        /// <summary>情報送信状態</summary>
        private SendingInfoDetailsType showSendingInfoDetailsType;
        
        /// <summary>プログレスバーのマーキー状態の有無を取得または設定します。</summary>
        private bool isMarquee = true;

        #region コンストラクター

        /// <summary>初期化処理をする<see cref="CommonProductsDLViewModel"/>クラスの新しいインスタンスを初期化します。</summary>
        /// <param name="objectArgs">UC間やWindowで渡す引数</param>
        public CommonProductsDLViewModel(object[] objectArgs) : base(objectArgs, PopupType.CommonDownloadError)
        {
            this.esMyPreparationUseCase = this.ExtractAppUseCase<IESetupMyPreparationUseCase>();

            // The startup and cancel processes are assigned only when both use cases were
            // extracted; otherwise the screen performs no download.
            if (this.MsOnlineProcessUseCase != null && this.esMyPreparationUseCase != null)
            {
                this.StartupProcess = () =>
                {
                    // The clock starts here, so the first progress change waits until at least one
                    // second after the download began.
                    this.changeUITime = DateTime.Now;

                    // The handler is attached only for the length of the download call, so
                    // progress events reach this screen only while it is downloading.
                    this.MsOnlineProcessUseCase.PropertyChanged += this.ESetupOnlineProcessUseCase_PropertyChanged;

                    this.downloadResult = this.MsOnlineProcessUseCase.ExecuteCommonLatestDLProcess();

                    this.MsOnlineProcessUseCase.PropertyChanged -= this.ESetupOnlineProcessUseCase_PropertyChanged;

                    // This is read after the download and kept for OnNavigatedAsync, which decides
                    // the next screen from it.
                    this.showSendingInfoDetailsType = this.esMyPreparationUseCase.GetShowSendingInformationDetailsType();

                    return this.downloadResult;
                };

                this.CancelStartupProcess = () =>
                {
                    this.MsOnlineProcessUseCase.CancelProcess();
                };
            }

            this.CancelCommand = this.RegisterCommand(
                () =>
                {
                    // The ?. skips the call when no startup token exists.
                    this.OnStartupCancelToken?.Cancel();
                },
                nameof(this.CancelCommand),
                ViewCommandType.Normal);

            this.ShowAskAgeDialogCommand = this.RegisterCommand(
                () =>
                {
                    // The answer is stored before navigating, so the choice is saved whichever
                    // inner command then runs.
                    if (this.ShowMessageBox(MessageBoxType.AskAgeForSendingInformation) == MessageBoxReturnType.Yes)
                    {
                        this.esMyPreparationUseCase?.SaveAskAgeResultForSendingInformation(true);

                        this.InnerCommandForSelectYes.Execute();
                    }
                    else
                    {
                        this.esMyPreparationUseCase?.SaveAskAgeResultForSendingInformation(false);

                        this.InnerCommandForSelectNo.Execute();
                    }
                },
                nameof(this.ShowAskAgeDialogCommand),
                ViewCommandType.ShowDialog);

            // The Yes and No inner commands both only go to the next screen and differ only in the
            // name they are registered under.
            this.InnerCommandForSelectYes = this.RegisterInnerCommand(
                () =>
                {
                    this.GoToNext();
                },
                nameof(this.InnerCommandForSelectYes),
                ViewCommandType.Normal);

            this.InnerCommandForSelectNo = this.RegisterInnerCommand(
                () =>
                {
                    this.GoToNext();
                },
                nameof(this.InnerCommandForSelectNo),
                ViewCommandType.Normal);

            // This and the China variant both only go to the next screen; they are told apart by
            // the name they are registered under.
            this.ShowSendingInfoDetailsCommand = this.RegisterCommand(
                () =>
                {
                    this.GoToNext();
                },
                nameof(this.ShowSendingInfoDetailsCommand),
                ViewCommandType.Normal);

            this.ShowSendingInfoDetailsForChinaCommand = this.RegisterCommand(
                () =>
                {
                    this.GoToNext();
                },
                nameof(this.ShowSendingInfoDetailsForChinaCommand),
                ViewCommandType.Normal);
        }

        #endregion コンストラクター
        
        #region プロパティ

        /// <summary>
        /// プログレスバーのマーキー状態の有無を取得または設定します。
        /// </summary>
        /// <value>マーキー状態の有無</value>
        public bool IsMarquee
        {
            get
            {
                return this.isMarquee;
            }

            set
            {
                this.SetProperty(ref this.isMarquee, value);
            }
        }

        /// <summary>プログレスバーの項目数を取得または設定します。</summary>
        /// <value>プログレスバーの項目数</value>
        public int CurrentProcessCount
        {
            get
            {
                return this.currentProcessCount;
            }

            set
            {
                this.SetProperty(ref this.currentProcessCount, value);
            }
        }

        /// <summary>
        /// プログレスバーの全項目数を取得または設定します。
        /// </summary>
        /// <value>プログレスバーの全項目数</value>
        public int TotalProcessCount
        {
            get
            {
                return this.totalProcessCount;
            }

            set
            {
                this.SetProperty(ref this.totalProcessCount, value);
            }
        }

        /// <summary>Cancelコマンドを取得または設定します。</summary>
        /// <value>Cancelコマンド</value>
        public CommandExecutor CancelCommand
        {
            get;
            set;
        }

        /// <summary>同意ダイアログ開始のコマンドを取得または設定します</summary>
        public CommandExecutor ShowAskAgeDialogCommand
        {
            get;
            set;
        }

        /// <summary>同意ダイアログ⇒Yes のコマンドを取得または設定します</summary>
        public CommandExecutor InnerCommandForSelectYes
        {
            get;
            set;
        }

        /// <summary>同意ダイアログ⇒No のコマンドを取得または設定します</summary>
        public CommandExecutor InnerCommandForSelectNo
        {
            get;
            set;
        }

        /// <summary>情報送信ありの説明表示⇒情報送信ありの説明 のコマンドを取得または設定します</summary>
        public CommandExecutor ShowSendingInfoDetailsCommand
        {
            get;
            set;
        }

        /// <summary>情報送信ありの説明表示⇒情報送信ありの説明（中国用） のコマンドを取得または設定します</summary>
        public CommandExecutor ShowSendingInfoDetailsForChinaCommand
        {
            get;
            set;
        }

        #endregion プロパティ

        #region メソッド

        /// <summary>
        /// 子のUCが読み込まれた時点のイベントです
        /// </summary>
        /// <returns>java的なTask構造体</returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(continueOnCapturedContext: false);

            // Errors take precedence: the error popup is shown and nothing else runs.
            if (this.downloadResult.Equals(ViewProcessResult.ERROR))
            {
                this.ShowErrorPopupCommand.Execute();
                return;
            }
            else if (this.downloadResult.Equals(ViewProcessResult.COMPLETE) && HasExecutedCommandForSendingInfoDetailsType(this.showSendingInfoDetailsType))
            {
                return;
            }

            // Reached for any result other than ERROR, and for COMPLETE when the sending type is
            // NoNeed or unknown.
            this.AutoNavigateCommand.Execute();
        }

        /// <summary>引数の情報送信状態に応じたCommandを実行する</summary>
        /// <param name="showSendingInfoDetailsType">情報送信状態</param>
        /// <returns>実行するかどうか</returns>
        private bool HasExecutedCommandForSendingInfoDetailsType(SendingInfoDetailsType showSendingInfoDetailsType)
        {
            // Starts as true and is cleared only for NoNeed or an unrecognized type, so the result
            // says whether a command was run.
            bool hasExecutedCommand = true;

            switch (showSendingInfoDetailsType)
            {
                case SendingInfoDetailsType.NeedAskAgeBeforeShowDetails:
                    this.ShowAskAgeDialogCommand.Execute();
                    break;
                case SendingInfoDetailsType.ShowSendingInfoDetails:
                    this.ShowSendingInfoDetailsCommand.Execute();
                    break;
                case SendingInfoDetailsType.ShowSendingInfoDetailsForChina:
                    this.ShowSendingInfoDetailsForChinaCommand.Execute();
                    break;
                case SendingInfoDetailsType.NoNeed:
                default:
                    hasExecutedCommand = false;
                    break;
            }

            return hasExecutedCommand;
        }

        /// <summary>UseCaseのPropertyChangedを受け取ります。</summary>
        /// <param name="sender">> IOnlineProcessUseCaseのインスタンス</param>
        /// <param name="e">UseCaseのPropertyChanged Event</param>
        private void ESetupOnlineProcessUseCase_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Events from any other sender type are ignored.
            var useCase = sender as IESetupOnlineProcessUseCase;

            if (useCase != null)
            {
                if (e.PropertyName == nameof(IESetupOnlineProcessUseCase.TotalProcessCount))
                {
                    // A total of zero is ignored, so the bar stays in marquee mode until a real
                    // total is known.
                    if (useCase.TotalProcessCount == 0)
                    {
                        return;
                    }

                    this.WaitProgressBarUIChange();
                    this.TotalProcessCount = useCase.TotalProcessCount;
                    // Leaving marquee mode here is what lets CurrentProcessCount updates through
                    // below.
                    this.IsMarquee = false;
                    this.changeUITime = DateTime.Now;
                }
                else if (e.PropertyName == nameof(IESetupOnlineProcessUseCase.CurrentProcessCount))
                {
                    // Counts that arrive before a nonzero total are dropped, because a determinate
                    // bar has nothing to measure them against.
                    if (this.IsMarquee)
                    {
                        return;
                    }

                    this.WaitProgressBarUIChange();
                    this.CurrentProcessCount = useCase.CurrentProcessCount;
                    this.changeUITime = DateTime.Now;

                    // When the count reaches the total, for example 5 of 5, the raising thread
                    // sleeps two seconds so the full bar stays visible before the download call
                    // returns.
                    if (this.CurrentProcessCount == this.TotalProcessCount)
                    {
                        Thread.Sleep(2000);
                    }
                }
            }
        }

        /// <summary>変更UI時刻から1秒経過しているか確認し、経過していなかったら待つ処理</summary>
        private void WaitProgressBarUIChange()
        {
            // This gives the milliseconds since the last bar change. For example, a change 300 ms
            // ago makes the sleep 1000 - 300 = 700 ms. A gap of 1000 ms or more, or a negative gap
            // after the system clock moves back, means no wait. The sleep blocks the thread that
            // raised the progress event.
            var progressBarUIChangeTimeSpan = (DateTime.Now - this.changeUITime).TotalMilliseconds;
            if (progressBarUIChangeTimeSpan >= 0 && progressBarUIChangeTimeSpan < 1000)
            {
                Thread.Sleep(1000 - Convert.ToInt32(progressBarUIChangeTimeSpan));
            }
        }
        #endregion メソッド
    }
}
