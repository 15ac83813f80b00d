/*
 * Adapts an IOnlineProcessUseCase for a bound view. The constructor wraps it in a logging proxy,
 * initializes it with the ESetup XML check, source/destination and application-info handlers, and
 * subscribes to its PropertyChanged. Each progress change from the inner use case is copied into
 * this object's matching property, whose setter raises this object's own PropertyChanged, so a
 * view bound here sees counts and download sizes while a download runs. The three Execute methods
 * reset totals, run the inner common or model download, and turn every non-success result into
 * Failure. Cancellation marks IsCanceling at once and runs the inner cancel on a thread-pool task.
 */
#region using
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.AppModel.ESetupAppModels;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using ViewCommProperty = Selnevel.IJ.Common.ViewModel.Properties;
#endregion

namespace Selnevel.IJ.ESetup.AppModel.ESetupUseCases
{
    #region ESetupOnlineProcessUseCase
    /// <summary>
    /// This class provides use case actions for online process model.
    /// </summary>
    public sealed class ESetupOnlineProcessUseCase : AppUseCaseBase, IESetupOnlineProcessUseCase, INotifyPropertyChanged, IESetupCommonAction
    {
        #region private field
        /// <summary>
        /// Null when the constructor's object does not implement IOnlineProcessUseCase. In that
        /// case neither initialization nor the event subscription happens.
        /// </summary>
        private readonly IOnlineProcessUseCase onlineProcessUseCase;
        private bool isCanceling;
        /// <summary>
        /// The backing fields below change only through the property setters, except that
        /// InitializeTotalValue writes two of them directly.
        /// </summary>
        private int totalProcessCount;
        private int currentProcessCount;
        private ulong totalDownloadSize;
        private ulong alreadyDonwloadedSize;
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ESetupOnlineProcessUseCase"/> class.
        /// </summary>
        /// <param name="useCase">The use case object.</param>
        public ESetupOnlineProcessUseCase(object useCase) : base(useCase)
        {
            onlineProcessUseCase = UseCase as IOnlineProcessUseCase;
            if (onlineProcessUseCase != null)
            {
                onlineProcessUseCase = LoggerFactory.CreateAutoLogger<IOnlineProcessUseCase>(onlineProcessUseCase);
                // The handlers are given once here, before any Execute method can run.
                onlineProcessUseCase.Initialize(
                    new ESetupXMLCheckHandler(),
                    new ESetupDLSrcDstMakeHandler(),
                    new ESetupGetApplicationUniqueInfoHandler());
                // This subscription is the only route by which inner progress reaches this
                // object's properties.
                onlineProcessUseCase.PropertyChanged += OnlineProcessUseCase_PropertyChanged;
            }
        }
        #endregion

        #region public event
        /// <summary>
        /// Event for property change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets total process count
        /// </summary>
        public int TotalProcessCount
        {
            get
            {
                return totalProcessCount;
            }

            set
            {
                // BindingHelper.SetProperty is given the field, the new value, this object's
                // PropertyChanged delegate and this object as sender. The same pattern is used in
                // every setter below.
                BindingHelper.SetProperty(ref totalProcessCount, value, PropertyChanged, this);
            }
        }

        /// <summary>
        /// Gets or sets current process count
        /// </summary>
        public int CurrentProcessCount
        {
            get
            {
                return currentProcessCount;
            }

            set
            {
                BindingHelper.SetProperty(ref currentProcessCount, value, PropertyChanged, this);
            }
        }

        /// <summary>
        /// Gets or sets total download size
        /// </summary>
        public ulong TotalDownloadSize
        {
            get
            {
                return totalDownloadSize;
            }

            set
            {
                BindingHelper.SetProperty(ref totalDownloadSize, value, PropertyChanged, this);
            }
        }

        /// <summary>
        /// Gets or sets already donwloasded size
        /// </summary>
        public ulong AlreadyDownloadedSize
        {
            get
            {
                return alreadyDonwloadedSize;
            }

            set
            {
                BindingHelper.SetProperty(ref alreadyDonwloadedSize, value, PropertyChanged, this);
            }
        }

        /// <summary>
        /// Gets or sets whether it is cancelling
        /// </summary>
        public bool IsCanceling
        {
            get
            {
                return isCanceling;
            }

            set
            {
                BindingHelper.SetProperty(ref isCanceling, value, PropertyChanged, this);
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Cancel process
        /// </summary>
        public void CancelProcess()
        {
            // The flag is set on the caller's thread before the inner cancel starts. The inner
            // cancel runs on a thread-pool task that is not awaited, so the caller does not wait
            // for it.
            IsCanceling = true;
            Task.Run(() =>
            {
                onlineProcessUseCase.CancelProcess();
            });
        }

        /// <summary>
        /// Execute common Latest Download Process
        /// </summary>
        /// <returns>View process result</returns>
        public ViewCommProperty.ViewProcessResult ExecuteCommonLatestDLProcess()
        {
            // The reset writes fields directly and raises no PropertyChanged. A bound view keeps
            // its old totals until the inner use case reports new ones.
            this.InitializeTotalValue();
            var result = onlineProcessUseCase.ExecuteLatestDLProcess(LatestType.Common);
            // Every DownloadSetupResult other than Completed maps to Failure, and the specific
            // result is not passed on.
            if (result != DownloadSetupResult.Completed)
            {
                return ViewCommProperty.ViewProcessResult.Failure;
            }

            return ViewCommProperty.ViewProcessResult.Success;
        }

        /// <summary>
        /// Execute model Latest Download Process
        /// </summary>
        /// <returns>View process result</returns>
        public ViewCommProperty.ViewProcessResult ExecuteModelLatestDLProcess()
        {
            this.InitializeTotalValue();
            // Same flow as the common download, but for model latest information.
            var result = onlineProcessUseCase.ExecuteLatestDLProcess(LatestType.Model);
            if (result != DownloadSetupResult.Completed)
            {
                return ViewCommProperty.ViewProcessResult.Failure;
            }

            return ViewCommProperty.ViewProcessResult.Success;
        }

        /// <summary>
        /// Execute only model online latestInfo Dl And Parse
        /// </summary>
        /// <returns>View process result</returns>
        public ViewCommProperty.ViewProcessResult ExecuteOnlyModelLatestDLAndParse()
        {
            this.InitializeTotalValue();
            // Runs the inner download-and-parse step for model information only, with the same
            // reset and result mapping.
            var result = onlineProcessUseCase.ExecuteOnlyLatestDLAndParse(LatestType.Model);
            if (result != DownloadSetupResult.Completed)
            {
                return ViewCommProperty.ViewProcessResult.Failure;
            }

            return ViewCommProperty.ViewProcessResult.Success;
        }

        /// <summary>
        /// Is Show Select Driver Dialog
        /// </summary>
        /// <returns>Is show select driver dialog</returns>
        public bool IsShowSelectDriverDialog()
        {
            // The last stored entry is taken, that is, the most recently added one. An empty store
            // means no dialog.
            var selectDriverInfo = StorageFactory.GetSharedInstance<IESelectDriverInfo>().ListAllAsReadOnly().LastOrDefault();
            if (selectDriverInfo == null)
            {
                return false;
            }

            return selectDriverInfo.IsShowDialog;
        }

        /// <summary>
        /// Action when process has error
        /// </summary>
        public void ErrorExitAction()
        {
            // When launch from Uluru, we need return error if setup has error
            if (ESetupJsonHandler.IsLaunchFromUluru)
            {
                // Outside Uluru, errors leave no result here. This only sets the result value, and
                // writing the JSON file happens elsewhere.
                ESetupJsonHandler.SetJsonParamResult(Properties.UluruResultType.SETUPFAIL);
            }
        }
        #endregion

        #region private method
        /// <summary>
        /// Only the totals are cleared. CurrentProcessCount and AlreadyDownloadedSize keep their
        /// values from any earlier run.
        /// </summary>
        private void InitializeTotalValue()
        {
            totalProcessCount = 0;
            totalDownloadSize = 0;
        }

        /// <summary>
        /// Matching is by property name. The process counts and IsCanceling share names with the
        /// inner properties, while the sizes are renamed. For example, an inner "DlTotalFilesSize"
        /// change sets TotalDownloadSize, which raises "TotalDownloadSize" to the view.
        /// </summary>
        private void OnlineProcessUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events from other senders are ignored. The setters run on whichever thread the inner
            // use case raised the event on.
            if (sender is IOnlineProcessUseCase useCase)
            {
                if (e.PropertyName == nameof(TotalProcessCount))
                {
                    TotalProcessCount = useCase.TotalProcessCount;
                }
                else if (e.PropertyName == nameof(CurrentProcessCount))
                {
                    CurrentProcessCount = useCase.CurrentProcessCount;
                }
                else if (e.PropertyName == nameof(useCase.DlTotalFilesSize))
                {
                    TotalDownloadSize = useCase.DlTotalFilesSize;
                }
                else if (e.PropertyName == nameof(useCase.AlreadyDownloadSize))
                {
                    AlreadyDownloadedSize = useCase.AlreadyDownloadSize;
                }
                else if (e.PropertyName == nameof(IsCanceling))
                {
                    IsCanceling = useCase.IsCanceling;
                }
            }
        }
        #endregion
    }
    #endregion
}
