/*
 * Runs the driver-install steps of the setup screens by passing work to an injected
 * IDriverSetupUseCase and exchanging data through records in StorageFactory shared instances
 * (download paths, the selected-driver record, printers, installers, and the latest XML step
 * list). The driver's AppID is looked up lazily and cached, and the category and driver path
 * derived from it are cached in turn. InstallDriver, AfterInstallDriver and TerminateInstaller
 * each run their work once under their own lock and return the stored outcome on later calls. The
 * default-printer options depend on this order: InstallDriver saves the default printer icon from
 * before the install, and AfterInstallDriver records the new default printer driver.
 * SetPrinterIconAsDefault later sets one of those two values as the default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.ESetup.AppModel.ESetupUseCases
{
    /// <summary>
    /// ESetupのドライバインストール処理UseCaseのクラスです。
    /// </summary>
    public sealed class ESetupDriverSetupUseCase : AppUseCaseBase, IESetupDriverSetupUseCase
    {
        #region private変数 - 定数

        #endregion

        #region private変数 - 公開プロパティ

        /// <summary>
        /// [Core層被注入]：ドライバインストール処理UseCase
        /// </summary>
        private readonly IDriverSetupUseCase driverSetupUseCase = null;

        /// <summary>
        /// ドライバ起動処理の実行結果
        /// </summary>
        private ViewProcessResult installDriverResult = ViewProcessResult.None;

        /// <summary>
        /// プリンター接続確認の実行結果
        /// </summary>
        private ViewProcessResult checkPrinterConnectionResult = ViewProcessResult.None;

        /// <summary>
        /// インストール後処理の実行結果
        /// </summary>
        private ViewProcessResult afterInstallDriverResult = ViewProcessResult.None;

        /// <summary>
        /// ドライバ起動処理が完了済みか否かのステータス
        /// </summary>
        private bool isInstallDriverComplete = false;

        /// <summary>
        /// インストール後処理が完了済みか否かのステータス
        /// </summary>
        private bool isAfterInstallDriverComplete = false;

        /// <summary>
        /// 強制終了処理が完了済みか否かのステータス
        /// </summary>
        private bool isTerminateInstallerComplete = false;

        /// <summary>
        /// プリンター種類 - printerCategory属性
        /// </summary>
        private PrinterCategory printerCategory = PrinterCategory.None;

        #endregion

        #region private変数 - 内部フィールド

        #endregion

        #region private変数 - 保護プロパティ

        #endregion

        #region private変数 - オブジェクト

        /// <summary>
        /// 排他処理用オブジェクト（ドライバインストール） - syncInstallDriver属性
        /// </summary>
        private readonly object syncInstallDriver = new object();

        /// <summary>
        /// 排他処理用オブジェクト（プリンター検索） - syncPrinterSearch属性
        /// </summary>
        private readonly object syncPrinterSearch = new object();

        /// <summary>
        /// 排他処理用オブジェクト（キュー作成） - syncQueueCreate属性
        /// </summary>
        private readonly object syncQueueCreate = new object();

        /// <summary>
        /// 排他処理用オブジェクト（インストール完了処理） - syncInstallComplete属性
        /// </summary>
        private readonly object syncInstallComplete = new object();

        #endregion

        #region private変数 - その他

        /// <summary>
        /// ドライバパス - driverPath属性
        /// </summary>
        private string driverPath = string.Empty;

        /// <summary>
        /// AppID - appID属性
        /// </summary>
        private string appID = string.Empty;

        #endregion

        #region プロパティ
        /// <summary>
        /// インストール方式：種別 - InstallModeType属性
        /// </summary>
        public CnwiimmModeType InstallModeType { get; set; } = CnwiimmModeType.INSTALL_MODETYPE_NOMAL;

        #endregion

        #region private 変数 - プロパティ

        /// <summary>
        /// ドライバインストール前の既定プリンターアイコン - BeforeDefPrinterIcon属性
        /// </summary>
        private string BeforeDefPrinterIcon { get; set; } = string.Empty;

        #endregion

        #region public メソッド

        /// <summary>
        /// ESetupのドライバインストール処理UseCaseのインスタンスを初期化します。
        /// </summary>
        /// <param name="useCase">UseCaseオブジェクト</param>
        public ESetupDriverSetupUseCase(object useCase) : base(useCase)
        {
            // The constructor argument must implement IDriverSetupUseCase; otherwise
            // driverSetupUseCase stays null and every method that calls it throws
            // NullReferenceException.
            if (this.UseCase is IDriverSetupUseCase)
            {
                this.driverSetupUseCase = LoggerFactory.CreateAutoLogger<IDriverSetupUseCase>(this.UseCase as IDriverSetupUseCase);
            }
        }

        #endregion

        #region IESetupDriverSetupUseCaseインターフェース実装

        /// <summary>
        /// プリンター種類 - PrinterCategory属性
        /// </summary>
        public PrinterCategory PrinterCategory
        {
            // Maps the AppID to a category through DriverAppDictionary, whose values are compared
            // with "MFP" and "SFP"; for example, an AppID whose entry holds "SFP" yields
            // PrinterCategory.SFP.
            get
            {
                // With no AppID, no category can be found, so None is returned and nothing is
                // cached.
                if (string.IsNullOrEmpty(this.AppID))
                {
                    return PrinterCategory.None;
                }
                // The result is cached only once it differs from None, so an unmatched or
                // unrecognised entry is looked up again on every read.
                if (this.printerCategory == PrinterCategory.None)
                {
                    foreach (KeyValuePair<string, string> drvAppID in AppModelDictionaries.DriverAppDictionary)
                    {
                        if (this.AppID == drvAppID.Key)
                        {
                            if (drvAppID.Value == "MFP")
                            {
                                this.printerCategory = PrinterCategory.MFP;
                                break;
                            }
                            else if (drvAppID.Value == "SFP")
                            {
                                this.printerCategory = PrinterCategory.SFP;
                                break;
                            }
                            // The key matched but its value is neither "MFP" nor "SFP", so the
                            // scan stops and the category stays None.
                            break;
                        }
                    }
                }
                return this.printerCategory;
            }
        }

        /// <summary>
        /// ドライバインストール処理種別 - DriverInstallProcessStep属性
        /// </summary>
        public DriverInstallProcessStep DriverInstallProcessStep { get; set; }

        /// <summary>
        /// 既定プリンターのドライバ - DefaultPrinterDriver属性
        /// </summary>
        public string DefaultPrinterDriver { get; set; }

        /// <summary>
        /// ドライバパス - DriverPath属性
        /// </summary>
        private string DriverPath
        {
            get
            {
                if (string.IsNullOrEmpty(this.AppID))
                {
                    return string.Empty;
                }

                // The path is cached once it is non-empty; an empty result is not stored, so a
                // later read retries the lookup.
                if (string.IsNullOrEmpty(this.driverPath))
                {
                    // Takes the first download-file record whose AppID equals the resolved AppID
                    // and uses its full file path.
                    var dlFileInfo = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly().Where(x => x.AppID == this.AppID).FirstOrDefault();
                    if (dlFileInfo == null)
                    {
                        return string.Empty;
                    }
                    this.driverPath = dlFileInfo.AppFileFullPath;
                }
                return this.driverPath;
            }
        }

        /// <summary>
        /// AppID - AppID属性
        /// </summary>
        private string AppID
        {
            get
            {
                // The scan runs only while no AppID is cached, so once an AppID is found it never
                // changes for this instance.
                if (string.IsNullOrEmpty(this.appID))
                {
                    // Dictionary keys are tried in enumeration order, and the first key that has a
                    // stored download-file record wins; if no key has one, the result is an empty
                    // string and the next read scans again.
                    foreach (KeyValuePair<string, string> drvAppID in AppModelDictionaries.DriverAppDictionary)
                    {
                        var dlFileInfo = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly().Where(x => x.AppID == drvAppID.Key).FirstOrDefault();
                        if (dlFileInfo != null)
                        {
                            this.appID = dlFileInfo.AppID;
                            break;
                        }
                    }
                }
                return this.appID;
            }
        }

        /// <summary>
        /// 終了処理を行います。
        /// </summary>
        public override void Terminate()
        {
            // Stops the installer before the base cleanup; TerminateInstaller's once-only flag
            // makes this a no-op if it has already run.
            this.TerminateInstaller();
            base.Terminate();
        }

        /// <summary>
        /// インストールドライバの対応PDL情報を取得します。
        /// </summary>
        /// <param name="pdls">対応PDL一覧</param>
        /// <param name="defaultPdl">既定のPDL</param>
        /// <returns>処理結果</returns>
        public ViewProcessResult GetSupportPdl(out PdlType[] pdls, out PdlType defaultPdl)
        {
            // The outputs are set first so that every Failure return leaves callers with an empty
            // array and PdlType.None, except the invalid-PDL case below.
            pdls = new PdlType[] { };
            defaultPdl = PdlType.None;

            if (string.IsNullOrEmpty(this.AppID) || string.IsNullOrEmpty(this.DriverPath))
            {
                return ViewProcessResult.Failure;
            }

            // Needs an existing selected-driver record in storage; if none is stored, the method
            // fails before anything is written.
            IESelectDriverInfo info = StorageFactory.GetSharedInstance<IESelectDriverInfo>().ListAllAsReadOnly().LastOrDefault();
            if (info == null)
            {
                return ViewProcessResult.Failure;
            }

            // Fills the path and language into the last record, then clears storage and re-adds
            // only that record, so storage afterwards holds exactly one selected-driver record.
            info.DriverPath = this.DriverPath;
            // ExeLangID is parsed as a base-10 unsigned integer, for example "123" becomes 123;
            // text that is not digits throws FormatException.
            info.LangID = Convert.ToUInt32(CommonAppModelSettings.ExeLangID, 10);
            StorageFactory.GetSharedInstance<IESelectDriverInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<IESelectDriverInfo>().Add(info);

            // 処理時間が短いため、Threadは使用しない

            IDrvInstaller installer = this.driverSetupUseCase.CreateDrvInstallerInfo();
            // Only the null result of CreateDrvInstallerInfo is checked; a null result counts as
            // failure.
            if (installer == null)
            {
                return ViewProcessResult.Failure;
            }

            // The record is read again after the installer-info call, so the PDL values converted
            // below are those in storage at this point.
            info = StorageFactory.GetSharedInstance<IESelectDriverInfo>().ListAllAsReadOnly().LastOrDefault();

            // Enum.ToObject converts the stored integer without range checking, so a number with
            // no named PdlType member still becomes a PdlType value.
            defaultPdl = (PdlType)Enum.ToObject(typeof(PdlType), (int)info.DefaultPdl);

            // An empty list leaves pdls as the empty array and still returns Success.
            if (info.SelectedPdlList.Count > 0)
            {
                // If any entry converts to PdlType.None, the method fails; pdls is still empty,
                // but defaultPdl has already been set from the record.
                if (info.SelectedPdlList.Any(p => (PdlType)Enum.ToObject(typeof(PdlType), p) == PdlType.None)) // 念のため
                {
                    return ViewProcessResult.Failure;
                }

                // Converts the entries in their stored order; for example, a list of [2, 5] gives
                // a two-element array holding (PdlType)2 and (PdlType)5.
                pdls = new PdlType[info.SelectedPdlList.Count];
                for (int index = 0; index < info.SelectedPdlList.Count; index++)
                {
                    pdls[index] = (PdlType)Enum.ToObject(typeof(PdlType), info.SelectedPdlList[index]);
                }
            }

            return ViewProcessResult.Success;
        }

        /// <summary>
        /// インストールドライバの選択PDL情報を設定します。
        /// </summary>
        /// <param name="pdls">選択PDL一覧</param>
        /// <returns>処理結果</returns>
        public ViewProcessResult SetSelectPdl(PdlType[] pdls)
        {
            // A null array fails, while an empty array is accepted and clears the stored
            // selection.
            if (pdls == null)
            {
                return ViewProcessResult.Failure;
            }

            IESelectDriverInfo info = StorageFactory.GetSharedInstance<IESelectDriverInfo>().ListAllAsReadOnly().LastOrDefault();
            // This needs a stored record; GetSupportPdl creates and stores one, so it
            // should run first.
            if (info == null)
            {
                // GetSupportPdl also fails when no record is stored, so a selected-driver record
                // must already be in storage before either method can succeed.
                return ViewProcessResult.Failure;
            }
            // The stored selection is replaced rather than merged, and each PdlType is stored as
            // its integer value.
            info.SelectedPdlList.Clear();
            for (int index = 0; index < pdls.Length; index++)
            {
                info.SelectedPdlList.Add((int)pdls[index]);
            }
            // As in GetSupportPdl, storage is reset to hold only this one updated record.
            StorageFactory.GetSharedInstance<IESelectDriverInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<IESelectDriverInfo>().Add(info);

            return ViewProcessResult.Success;
        }

        /// <summary>
        /// ドライバ起動処理を行います。<br />
        /// 本処理では、DefaultPortやDefaultPrinterの存在チェック等、起動ドライバの事前情報設定処理も行います。
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult InstallDriver()
        {
            // Serialises callers so that the install runs once; the other operations use separate
            // locks and are not blocked by this one.
            lock (this.syncInstallDriver)
            {
                // After the first attempt, whether it succeeded or failed, later calls return the
                // stored result and the install is never retried.
                if (!this.isInstallDriverComplete)
                {
                    // The step is marked before the work starts, so the step can be read as
                    // InstallDriverProcess while the install is running.
                    this.DriverInstallProcessStep = DriverInstallProcessStep.InstallDriverProcess;
                    if (this.InstallDriverProcess())
                    {
                        this.installDriverResult = ViewProcessResult.Success;
                    }
                    else
                    {
                        this.installDriverResult = ViewProcessResult.Failure;
                    }
                    this.isInstallDriverComplete = true;
                }
                return this.installDriverResult;
            }
        }

        /// <summary>
        /// 検出したプリンターのドライバ（PDL種）を取得します。
        /// </summary>
        /// <returns>プリンターのドライバ（PDL種）一覧</returns>
        public string[] GetInstalledPrinterDrivers()
        {
            // Reads the last selected-driver record; when it is missing or its printer list is
            // null, an empty array is returned instead of null.
            IESelectDriverInfo selectDriverInfo = StorageFactory.GetSharedInstance<IESelectDriverInfo>().ListAllAsReadOnly().LastOrDefault();
            if (selectDriverInfo != null && selectDriverInfo.InstalledPrinterList != null)
            {
                // ToArray creates a new array, so callers that change it do not touch the stored
                // list.
                return selectDriverInfo.InstalledPrinterList.ToArray();
            }

            return new String[] { };
        }

        /// <summary>
        /// インフラ情報取得の要否を取得する
        /// </summary>
        /// <returns>インフラ情報を再取得が必要な場合 true</returns>
        public bool IsNeedSearchForExistenceCheck()
        {
            // Only the last stored printer is checked; a null printer or a printer that is not
            // IInfraPrinter gives false, because the is test returns false for null.
            IPrinter configPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();

            // インフラの場合は、別コンタクト先が再取得されている可能性があると判定
            bool result = configPrinter is IInfraPrinter ? true : false;

            return result;
        }

        /// <summary>
        /// プリンター接続確認を行います
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult CheckPrinterConnection()
        {
            // Unlike InstallDriver, this has no completion flag, so each call checks the
            // connection again; the lock only stops two checks from overlapping.
            lock (this.syncPrinterSearch)
            {
                if (this.CheckPrinterConnectionProcess())
                {
                    this.checkPrinterConnectionResult = ViewProcessResult.Success;
                }
                else
                {
                    this.checkPrinterConnectionResult = ViewProcessResult.Failure;
                }
                return this.checkPrinterConnectionResult;
            }
        }

        /// <summary>
        /// インストール後処理を行います。
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult AfterInstallDriver()
        {
            // Runs the after-install work once; later calls return the first result, including a
            // failure.
            lock (this.syncQueueCreate)
            {
                if (!this.isAfterInstallDriverComplete)
                {

                    if (this.AfterInstallDriverProcess())
                    {
                        IESelectDriverInfo selectDriverInfo = StorageFactory.GetSharedInstance<IESelectDriverInfo>().ListAllAsReadOnly().LastOrDefault();
                        // The default printer is recorded only on success and is null if no
                        // selected-driver record exists; SetPrinterIconAsDefault(true) relies on
                        // this value.
                        this.DefaultPrinterDriver = selectDriverInfo?.DefaultPrinter;

                        this.afterInstallDriverResult = ViewProcessResult.Success;
                    }
                    else
                    {
                        this.afterInstallDriverResult = ViewProcessResult.Failure;
                    }
                    this.isAfterInstallDriverComplete = true;
                }
                return this.afterInstallDriverResult;
            }
        }

        /// <summary>
        /// ドライバインストールプロセスを強制終了します。
        /// </summary>
        public void TerminateInstaller()
        {
            // Runs once per instance, so a second call from Terminate after a direct call does
            // nothing.
            lock (this.syncInstallComplete)
            {
                if (!this.isTerminateInstallerComplete)
                {
                    this.driverSetupUseCase.TerminateInstaller();
                    // The step becomes Complete whether or not InstallDriver has run.
                    this.DriverInstallProcessStep = DriverInstallProcessStep.Complete;
                    this.isTerminateInstallerComplete = true;
                }
            }
        }

        /// <summary>
        /// 再起動要求の有無をチェックします。
        /// </summary>
        /// <returns>再起動が必要か</returns>
        public bool IsNeedReboot()
        {
            // Without an AppID, no installer record can match, so a reboot is never reported.
            if (string.IsNullOrEmpty(this.AppID))
            {
                return false;
            }

            bool retVal = false;
            // Uses the first stored installer record with the same AppID; if there is none, the
            // result stays false.
            IDrvInstaller drvInstaller = StorageFactory.GetSharedInstanceAsReadOnly<IDrvInstaller>().ListAllAsReadOnly()
                                            .Where(x => x.AppID == this.AppID).FirstOrDefault();
            if (drvInstaller != null)
            {
                retVal = drvInstaller.IsNeedReboot;
            }
            return retVal;
        }

        /// <summary>
        /// 既定プリンター設定取得処理をします。
        /// </summary>
        /// <param name="isSetInstalledIconAsDefault">既定設定をするか</param>
        public void SetPrinterIconAsDefault(bool isSetInstalledIconAsDefault)
        {
            // true sets the default printer recorded by AfterInstallDriver; false restores the
            // default that was saved before the install; if the chosen value is empty, nothing is
            // changed.
            if (isSetInstalledIconAsDefault && !string.IsNullOrEmpty(this.DefaultPrinterDriver))
            {
                this.driverSetupUseCase.SetPrinterIconAsDefault(this.DefaultPrinterDriver);
            }
            else if (!isSetInstalledIconAsDefault && !string.IsNullOrEmpty(this.BeforeDefPrinterIcon))
            {
                this.driverSetupUseCase.SetPrinterIconAsDefault(this.BeforeDefPrinterIcon);
            }
        }

        /// <summary>
        /// テスト印刷実行処理を行います。
        /// </summary>
        public void SendTestPrint()
        {
            // Needs the last selected-driver record; without it, no test page is sent.
            IESelectDriverInfo selectDriverInfo = StorageFactory.GetSharedInstanceAsReadOnly<IESelectDriverInfo>().ListAllAsReadOnly().LastOrDefault();
            if (selectDriverInfo == null)
            {
                return;
            }
            // One test print is sent for each installed printer name, in list order; an empty list
            // sends nothing.
            foreach (var printerName in selectDriverInfo.InstalledPrinterList)
            {
                driverSetupUseCase.SendTestPrint(printerName);
            }
        }

        /// <summary>
        /// プリンター設定が可能か判定を行います。
        /// </summary>
        /// <returns>プリンター設定が可能か</returns>
        public bool IsAvailableDefaultPrinterSetting()
        {
            // All three conditions must hold: CanSaveDefaultPrinterSetting passes, the step list
            // reports DEFAULT_ON or DEFAULT_OFF, and at least one installed printer is recorded.
            if (!CanSaveDefaultPrinterSetting())
            {
                return false;
            }
            return (IsSupportDefaultPrinterSetting() && IsPrinterInstalled());
        }

        /// <summary>
        /// プリンター設定にチェックを入れるかを判定します。
        /// </summary>
        /// <returns>プリンター設定にチェックを入れるか</returns>
        public bool IsCheckedDefaultPrinterSetting()
        {
            // When saving is not possible, the option is shown unchecked whatever the step list
            // says.
            if (!CanSaveDefaultPrinterSetting())
            {
                return false;
            }

            return this.IsCheckedOnDefaultPrinterSetting();
        }

        /// <summary>
        /// テスト印刷の可否判定を行います。
        /// </summary>
        /// <returns>テスト印刷が可能か</returns>
        public bool IsAvailableTestPrint()
        {
            // Testing is blocked when there is no AppID or when a reboot is pending, and otherwise
            // needs test-print support in the step list plus at least one installed printer.
            if (string.IsNullOrEmpty(this.AppID))
            {
                return false;
            }
            if (this.IsNeedReboot())
            {
                return false;
            }
            return (this.IsSupportTestPrint() && this.IsPrinterInstalled());
        }

        #endregion

        #region private メソッド

        /// <summary>
        /// ドライバ起動処理を行います。
        /// </summary>
        /// <returns>処理結果</returns>
        private bool InstallDriverProcess()
        {
            // Both the AppID and the driver path must resolve, or nothing is installed and the
            // default printer icon is not saved.
            if (string.IsNullOrEmpty(this.AppID) || string.IsNullOrEmpty(this.DriverPath))
            {
                return false;
            }

            // ドライバインストール前の状態を退避しておく
            if (string.IsNullOrEmpty(this.BeforeDefPrinterIcon))
            {
                // The pre-install default printer icon is saved only while the field is empty, so
                // the first captured value is kept; if it comes back empty, a later attempt tries
                // again.
                this.BeforeDefPrinterIcon = this.driverSetupUseCase.GetPrinterIconAsDefault();
            }

            // The last stored printer is passed as is and may be null.
            IPrinter configPrinter = StorageFactory.GetSharedInstance<IPrinter>().ListAllAsReadOnly().LastOrDefault();

            // A new installer object is built for this call and is then handed to the injected
            // install routine.
            if (!this.CreateInstallInfo(out IDrvInstaller installer))
            {
                return false;
            }

            if (!this.driverSetupUseCase.InstallDriver(installer, configPrinter))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// プリンター接続確認を行います
        /// </summary>
        /// <returns>処理結果（プリンター認識ありの場合は true）</returns>
        private bool CheckPrinterConnectionProcess()
        {
            // The as cast gives null for any printer that is not IInfraPrinter, so the connection
            // check is skipped and the result is false.
            IInfraPrinter configPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault() as IInfraPrinter;

            // 検出したか判定
            if (configPrinter != null
                && this.driverSetupUseCase.CheckInfraPrinterConnection(configPrinter))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// インストール後処理を行います。
        /// </summary>
        /// <returns>処理結果</returns>
        private bool AfterInstallDriverProcess()
        {
            // Only the AppID is required here; the installer's ExePath gets whatever DriverPath
            // returns, which is an empty string when no download record exists.
            if (string.IsNullOrEmpty(this.AppID))
            {
                return false;
            }

            IPrinter configPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();

            // A fresh installer object is built, separate from the one used during InstallDriver,
            // and filled with the same AppID, path, language and mode values.
            if (!this.CreateInstallInfo(out IDrvInstaller installer))
            {
                return false;
            }

            if (!this.driverSetupUseCase.AfterInstallDriver(installer, configPrinter))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// インストール情報を作成します。
        /// </summary>
        /// <returns>処理結果</returns>
        private bool CreateInstallInfo(out IDrvInstaller installer)
        {
            // Asks the injected use case for a new installer object; a null result means failure,
            // and installer is then null.
            installer = this.driverSetupUseCase.CreateDrvInstallerInfo();
            if (installer == null)
            {
                return false;
            }

            // AppID and DriverPath are read through their lazy properties, so this call may
            // trigger the storage lookups and cache their results.
            installer.AppID = this.AppID;
            installer.ExePath = this.DriverPath;
            // Uses the same base-10 parse of ExeLangID as GetSupportPdl, with the same
            // FormatException on text that is not digits.
            installer.LangID = Convert.ToUInt32(CommonAppModelSettings.ExeLangID, 10);

            // インストール方式を設定する
            installer.ModeType = this.InstallModeType;

            return true;
        }

        /// <summary>
        /// プリンター設定が保存可能かチェックします。
        /// </summary>
        /// <returns>プリンター設定保存が可能か</returns>
        private bool CanSaveDefaultPrinterSetting()
        {
            // Checks run in order and stop at the first that fails, so the injected availability
            // check runs only when there is an AppID and a saved icon.
            if (string.IsNullOrEmpty(this.AppID))
            {
                return false;
            }
            // The icon is saved only inside InstallDriverProcess, so before a successful start of
            // InstallDriver the setting cannot be saved.
            if (string.IsNullOrEmpty(this.BeforeDefPrinterIcon))
            {
                return false;
            }
            if (!this.driverSetupUseCase.IsAvailableDefaultPrinterSetting())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// プリンター設定にチェックを入れるかを判定します。
        /// </summary>
        /// <returns>プリンター設定にチェックを入れるか</returns>
        private bool IsCheckedOnDefaultPrinterSetting()
        {
            // Only DEFAULT_ON gives a checked box; DEFAULT_OFF and NOTSUPPORT both give false.
            return (GetDefaultPrinterSettingType() == DefaultPrinterSettingType.DEFAULT_ON) ? true : false;
        }

        /// <summary>
        /// プリンター設定のサポート可否を判定します。
        /// </summary>
        /// <returns>プリンター設定がサポートか</returns>
        private bool IsSupportDefaultPrinterSetting()
        {
            // DEFAULT_ON and DEFAULT_OFF both mean the setting is supported, with only the initial
            // checkbox state differing.
            DefaultPrinterSettingType defaultSettingType = GetDefaultPrinterSettingType();
            switch (defaultSettingType)
            {
                case DefaultPrinterSettingType.DEFAULT_ON:
                case DefaultPrinterSettingType.DEFAULT_OFF:
                    return true;
                case DefaultPrinterSettingType.NOTSUPPORT:
                    return false;
            }
            // Reached for any enum value the switch does not list, so such values count as
            // unsupported.
            return false;
        }

        /// <summary>
        /// プリンター設定の種類を取得します。
        /// </summary>
        /// <returns>プリンター設定の種類</returns>
        private static DefaultPrinterSettingType GetDefaultPrinterSettingType()
        {
            // Uses the first stored printer; with no printer stored, the setting is unsupported.
            IPrinter printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault();
            if (printer == null)
            {
                return DefaultPrinterSettingType.NOTSUPPORT;
            }
            DefaultPrinterSettingType setting;
            // The printer type selects which step number is read: "1001" for a USB printer and
            // "1002" for any other printer.
            if (printer is IUsbPrinter)
            {
                setting = ParseDefaultPrinterSettingType("1001");
            }
            else
            {
                setting = ParseDefaultPrinterSettingType("1002");
            }
            return setting;
        }

        /// <summary>
        /// プリンター設定の種類をパースします。
        /// </summary>
        /// <param name="stepNumber">総称ステップ番号</param>
        /// <returns>プリンター設定の種類</returns>
        private static DefaultPrinterSettingType ParseDefaultPrinterSettingType(string stepNumber)
        {
            // With no step number to match, NOTSUPPORT is returned without reading the XML info.
            if (string.IsNullOrEmpty(stepNumber))
            {
                return DefaultPrinterSettingType.NOTSUPPORT;
            }

            DefaultPrinterSettingType setting = DefaultPrinterSettingType.NOTSUPPORT;

            // Reads the step list of the first latest-XML record; if the record or its setup info
            // is missing, the result stays NOTSUPPORT.
            IMSetupInfo mSetupInfo = StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>().ListAllAsReadOnly().FirstOrDefault()?.MSetupInfo;
            if (mSetupInfo != null)
            {
                // The first step with a matching number decides the result, and later steps with
                // the same number are ignored.
                foreach (var step in mSetupInfo.StepList)
                {
                    if (step.StepNumber == stepNumber)
                    {
                        if (step.Parameter == "DEFAULT_ON")
                        {
                            setting = DefaultPrinterSettingType.DEFAULT_ON;
                            break;
                        }
                        if (step.Parameter == "DEFAULT_OFF")
                        {
                            setting = DefaultPrinterSettingType.DEFAULT_OFF;
                            break;
                        }
                        // A matching step whose parameter is neither DEFAULT_ON nor DEFAULT_OFF
                        // ends the scan with NOTSUPPORT.
                        break;
                    }
                }
            }
            return setting;
        }

        /// <summary>
        /// テスト印刷のサポート可否を判定を行います。
        /// </summary>
        /// <returns>テスト印刷がサポートか</returns>
        private bool IsSupportTestPrint()
        {
            bool retVal = false;
            // Reads the same first latest-XML record as ParseDefaultPrinterSettingType; with no
            // setup info, test printing is unsupported.
            IMSetupInfo mSetupInfo = StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>().ListAllAsReadOnly().FirstOrDefault()?.MSetupInfo;
            if (mSetupInfo != null)
            {
                foreach (var step in mSetupInfo.StepList)
                {
                    // Only the first step numbered "1000" counts, and test printing is supported
                    // only when its parameter is exactly "TYPE1".
                    if (step.StepNumber == "1000")
                    {
                        if (step.Parameter == "TYPE1")
                        {
                            retVal = true;
                            break;
                        }
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// ドライバーを検出してるかを判定をします。
        /// </summary>
        /// <returns>ドライバー検出済みか</returns>
        private bool IsPrinterInstalled()
        {
            bool result = false;
            // Reads the first selected-driver record; a missing record and a null printer list
            // both leave the count at zero.
            IList<string> printers = StorageFactory.GetSharedInstanceAsReadOnly<IESelectDriverInfo>().ListAllAsReadOnly().FirstOrDefault()?.InstalledPrinterList;
            // At least one installed printer name must be recorded for the result to be true.
            if ((printers?.Count ?? 0) > 0)
            {
                result = true;
            }
            return result;
        }

        #endregion
    }
}
