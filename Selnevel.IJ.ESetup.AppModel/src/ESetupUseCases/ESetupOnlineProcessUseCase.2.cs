/*
 * Wraps an IOnlineProcessUseCase for the ESetup screens. The constructor hands it three ESetup
 * handlers and subscribes to its PropertyChanged event. Each change of a process count, download
 * size or cancel state is copied into this object's own properties, whose setters raise this
 * object's PropertyChanged through BindingHelper, so views can bind here. The download methods
 * return Succeeded only when the wrapped call reports Succeeded. IsShowSelectDriverDialog reads
 * the last IESelectDriverInfo entry in shared storage.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Linq;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Core.Storage.Extensions;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.AppModel.ESetupAppModels;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.Core.ICoreObjects;

namespace Selnevel.IJ.ESetup.AppModel.ESetupUseCases
{
    /// <summary>
    /// オンライン処理Useケース。
    /// </summary>
    public sealed class ESetupOnlineProcessUseCase : AppUseCaseBase, IESetupOnlineProcessUseCase, INotifyPropertyChanged
    {
        /// <summary>
        /// オンラインUseCaseインスタンスを取得します。
        /// </summary>
        private readonly IOnlineProcessUseCase onlineProcessUseCase = null;

        /// <summary>
        /// 処理中止中かを識別するフラグ。
        /// </summary>
        private bool isCanceling = false;

        /// <summary>
        /// 処理中ファイル数の総数。
        /// </summary>
        private int totalProcessCount = 0;

        /// <summary>
        /// 処理済みファイル数。
        /// </summary>
        private int currentProcessCount = 0;

        /// <summary>
        /// ダウンロード対象総サイズ。
        /// </summary>
        private ulong totalDownloadSize = 0;

        /// <summary>
        /// ダウンロード済みサイズ。
        /// </summary>
        private ulong alreadyDonwloadedSize = 0;

        /// <summary>
        /// プロパティが変更されるときに発生します。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Initializes a new instance of the ESetupOnlineProcessUseCase class.
        /// </summary>
        /// <param name="useCase">オンラインUseCaseのインスタンス。</param>
        public ESetupOnlineProcessUseCase(object useCase)
            : base(useCase)
        {
            // If the argument does not implement IOnlineProcessUseCase, no handlers are set, no
            // event is subscribed and the field stays null.
            if (this.UseCase is IOnlineProcessUseCase onlineMonitorUseCase)
            {
                this.onlineProcessUseCase = LoggerFactory.CreateAutoLogger(onlineMonitorUseCase);

                // Initialize runs before the event subscription, so changes raised during it are
                // not relayed.
                this.onlineProcessUseCase.Initialize(
                    new ESetupXMLCheckHandler(),
                    new ESetupDLSrcDstMakeHandler(),
                    new ESetupGetApplicationUniqueInfoHandler());
                this.onlineProcessUseCase.PropertyChanged += this.OnlineProcessUseCase_PropertyChanged;
            }
        }

        /// <inheritdoc />
        public int TotalProcessCount
        {
            get
            {
                return this.totalProcessCount;
            }

            set
            {
                // Every counter property uses BindingHelper.SetProperty with this object as the
                // sender, so listeners see this use case and not the wrapped one.
                BindingHelper.SetProperty(ref this.totalProcessCount, value, this.PropertyChanged, this, nameof(this.TotalProcessCount));
            }
        }

        /// <inheritdoc />
        public int CurrentProcessCount
        {
            get
            {
                return this.currentProcessCount;
            }

            set
            {
                BindingHelper.SetProperty(ref this.currentProcessCount, value, this.PropertyChanged, this, nameof(this.CurrentProcessCount));
            }
        }

        /// <inheritdoc />
        public ulong TotalDownloadSize
        {
            get
            {
                return this.totalDownloadSize;
            }

            set
            {
                BindingHelper.SetProperty(ref this.totalDownloadSize, value, this.PropertyChanged, this, nameof(this.TotalDownloadSize));
            }
        }

        /// <inheritdoc />
        public ulong AlreadyDownloadedSize
        {
            get
            {
                return this.alreadyDonwloadedSize;
            }

            set
            {
                BindingHelper.SetProperty(ref this.alreadyDonwloadedSize, value, this.PropertyChanged, this, nameof(this.AlreadyDownloadedSize));
            }
        }

        /// <inheritdoc />
        public bool IsCanceling
        {
            get
            {
                return this.isCanceling;
            }

            set
            {
                BindingHelper.SetProperty(ref this.isCanceling, value, this.PropertyChanged, this, nameof(this.IsCanceling));
            }
        }

        /// <inheritdoc />
        public void CancelProcess()
        {
            // The flag is set at once through the setter so bound views see it, while the wrapped
            // cancel runs on the thread pool and this method does not wait for it.
            this.IsCanceling = true;
            _ = Task.Run(() => this.onlineProcessUseCase.CancelProcess());
        }

        /// <inheritdoc />
        public ViewProcessResult ExecuteCommonLatestDLProcess()
        {
            // Any result other than Succeeded, whatever its kind, becomes Failed.
            var result = this.onlineProcessUseCase.ExecuteLatestDLProcess(Setup.Core.Properties.LatestType.Common);
            if (result != DownloadSetupResult.Succeeded)
            {
                return ViewProcessResult.Failed;
            }

            return ViewProcessResult.Succeeded;
        }

        /// <inheritdoc />
        public ViewProcessResult ExecuteModelLatestDLProcess()
        {
            // Same mapping as the common download, with the Model target.
            var result = this.onlineProcessUseCase.ExecuteLatestDLProcess(Setup.Core.Properties.LatestType.Model);
            if (result != DownloadSetupResult.Succeeded)
            {
                return ViewProcessResult.Failed;
            }

            return ViewProcessResult.Succeeded;
        }

        /// <inheritdoc />
        public ViewProcessResult ExecuteOnlyModelLatestDLAndParse()
        {
            // Uses ExecuteOnlyLatestDLAndParse for Model; the result is mapped the same way.
            var result = this.onlineProcessUseCase.ExecuteOnlyLatestDLAndParse(Setup.Core.Properties.LatestType.Model);
            if (result != DownloadSetupResult.Succeeded)
            {
                return ViewProcessResult.Failed;
            }

            return ViewProcessResult.Succeeded;
        }

        /// <inheritdoc />
        public bool IsShowSelectDriverDialog()
        {
            // The shared storage is cast to IReadOnlyStorage to list its entries, and the last one
            // is used.
            var info = ((IReadOnlyStorage<IESelectDriverInfo>)StorageFactory.GetSharedInstance<IESelectDriverInfo>())
                       .ListAllAsReadOnly().LastOrDefault();
            if (info == null)
            {
                // With no stored entry the dialog is not shown.
                return false;
            }

            return info.IsShowDialog;
        }

        /// <summary>
        /// 「アプリケーションアップデート状態確認」処理ユースケースインターフェースのPropertyChangedイベント
        /// に対応するためのEventHandlerです。
        /// </summary>
        /// <param name="sender">PropertyChangedイベントセンダーです。</param>
        /// <param name="e">PropertyChangedEventArgsオブジェクトです。</param>
        private void OnlineProcessUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Values are read from the sender, not from the field, and events from any other
            // sender type are ignored.
            if (sender is IOnlineProcessUseCase onlineProcessUseCase)
            {
                if (e.PropertyName == nameof(IOnlineProcessUseCase.TotalProcessCount))
                {
                    // The backing field is zeroed without the setter, so before SetProperty the
                    // stored value is 0 rather than the previous total; a repeated equal total
                    // still counts as a change unless it is 0.
                    this.totalProcessCount = 0; // For binding update.
                    this.TotalProcessCount = onlineProcessUseCase.TotalProcessCount;
                }
                else if (e.PropertyName == nameof(IOnlineProcessUseCase.CurrentProcessCount))
                {
                    // Progress counts go straight through the setter, with no zeroing first.
                    this.CurrentProcessCount = onlineProcessUseCase.CurrentProcessCount;
                }
                else if (e.PropertyName == nameof(IOnlineProcessUseCase.DlTotalFilesSize))
                {
                    // Same zeroing step as for TotalProcessCount, applied to the total download
                    // size.
                    this.totalDownloadSize = 0; // For binding update.
                    this.TotalDownloadSize = onlineProcessUseCase.DlTotalFilesSize;
                }
                else if (e.PropertyName == nameof(IOnlineProcessUseCase.AlreadyDownloadSize))
                {
                    this.AlreadyDownloadedSize = onlineProcessUseCase.AlreadyDownloadSize;
                }
                else if (e.PropertyName == nameof(IOnlineProcessUseCase.IsCanceling))
                {
                    // Copies the wrapped cancel state, so a false value from it clears the flag
                    // set by CancelProcess.
                    this.IsCanceling = onlineProcessUseCase.IsCanceling;
                }
            }
        }
    }
}
