/*
 * Runs printer, access point and NIC discovery for setup and drives the CLS flow by delegating to
 * four services taken from the injected service list. The constructor registers private callbacks
 * on the LAN, USB and CLS services, so search results flow back into the shared collections
 * DetectedAllPrinters, DetectedAllAps, ApsDetectedByPrinter and AllNics rather than through return
 * values. syncObject guards the clears and most adds on those collections, while three further
 * lock objects stop a second search of the same kind (LAN, USB or CLS) from starting while one
 * runs, yet let different kinds run in parallel. Public search methods clear the relevant
 * collections, run the guarded search and poll for completion or cancellation. The CLS check
 * methods then read the filled collections to pick a NIC and access point, and several UsageInfo
 * values record counts and results along the way.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.UseCase.Connection
{
    /// <summary>
    /// 接続関係のユースケースクラスです。
    /// </summary>
    public class ConnectionUseCase : UseCaseBase, IConnectionUseCase
    {
        /// <summary>
        /// プリンタ探索中の排他制御用のオブジェクトです。
        /// </summary>
        private readonly object syncObject = new object();

        /// <summary>
        /// CLS排他制御用オブジェクトです。
        /// </summary>
        private readonly object lockForClsSearch = new object();

        /// <summary>
        /// LAN探索排他制御用オブジェクトです。
        /// </summary>
        private readonly object lockForInfraSearch = new object();

        /// <summary>
        /// USB探索排他制御用オブジェクトです。
        /// </summary>
        private readonly object lockForUsbSearch = new object();

        /// <summary>
        /// snmp探索サービス
        /// </summary>
        private readonly ISnmpLanSearchService lanSearchService;

        /// <summary>
        /// USB探索サービス
        /// </summary>
        private readonly IUsbSearchService usbSearchService;

        /// <summary>
        /// CLSサービス
        /// </summary>
        private readonly ICablelessSetupService clsService;

        /// <summary>
        /// 取扱説明書関連サービス
        /// </summary>
        private readonly IWebManualService webManualService;

        #region Usageinfo

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public ICrossModel.IUsageInfo WirelessNicCount { get; } =
            new UsageInfo(p =>
                (p as IConnectionUseCase)?.AllNics.FindAll(n => n.NicType == NicType.Wifi)?.Count, nameof(WirelessNicCount));

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public ICrossModel.IUsageInfo IsExistIpv4EnableNic { get; } =
            new UsageInfo(p =>
                (p as IConnectionUseCase)?.AllNics.Exists((n) => n.IsIpv4Enable && n.NicType == NicType.Wifi), nameof(IsExistIpv4EnableNic));

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public ICrossModel.IUsageInfo IsDhcpEnableNic { get; } =
            new UsageInfo(nameof(IsDhcpEnableNic));

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public ICrossModel.IUsageInfo WiredNicCount { get; } =
            new UsageInfo(p =>
                (p as IConnectionUseCase)?.AllNics.FindAll(n => n.NicType == NicType.Wired)?.Count, nameof(WiredNicCount));

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public ICrossModel.IUsageInfo LatestNicList { get; } =
            new UsageInfo(nameof(LatestNicList));

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public ICrossModel.IUsageInfo SignalLevelOfClsPrinter { get; } =
            new UsageInfo(nameof(SignalLevelOfClsPrinter));

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public ICrossModel.IUsageInfo SignalLevelOfTargetAP { get; } =
            new UsageInfo(nameof(SignalLevelOfTargetAP));

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public ICrossModel.IUsageInfo ConnectedSsidFrequency { get; } =
            new UsageInfo(p =>
                (p as IConnectionUseCase)?.DetectedAllAps.FirstOrDefault(ap => ap.IsConnected)?.Frequency, nameof(ConnectedSsidFrequency));

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public ICrossModel.IUsageInfo ConnectedSsidChannel { get; } =
            new UsageInfo(p =>
                (p as IConnectionUseCase)?.DetectedAllAps.FirstOrDefault(ap => ap.IsConnected)?.Channel, nameof(ConnectedSsidChannel));

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public ICrossModel.IUsageInfo ConnectedSsidEncrypt { get; } =
            new UsageInfo(p =>
                (p as IConnectionUseCase)?.DetectedAllAps.FirstOrDefault(ap => ap.IsConnected)?.Authentication, nameof(ConnectedSsidEncrypt));

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public ICrossModel.IUsageInfo SameSsidCount { get; } =
            new UsageInfo(p =>
            {
                // p is cast to IConnectionUseCase; any other object makes the cast, and therefore
                // list, null.
                var list = (p as IConnectionUseCase)?.DetectedAllAps;

                // The first AP flagged IsConnected is the reference; when no detected AP is
                // connected, connectedAp is null.
                var connectedAp =
                  list?.FirstOrDefault(ap => ap.IsConnected);

                // Counts every detected AP that shares the connected AP's SSID, the connected one
                // included. Example: detected SSIDs home, home, home and guest, with one home AP
                // connected, give 3. With no connected AP the comparison is against null, so only
                // APs whose Ssid is null are counted.
                return list.FindAll((ap) => ap.Ssid == connectedAp?.Ssid)?.Count;
            }, nameof(SameSsidCount));

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public ICrossModel.IUsageInfo ConnectedSsidSignal { get; } =
            new UsageInfo(p =>
            {
                // The connected AP is looked up in the PC-side list, but the signal level returned
                // comes from the list of APs the printer reported.
                var list = (p as IConnectionUseCase)?.DetectedAllAps;
                var connectedAp = list?.FirstOrDefault(ap => ap.IsConnected);

                var plist = (p as IConnectionUseCase)?.ApsDetectedByPrinter;

                // Matches by MAC address first and falls back to SSID only when no
                // printer-reported AP has that MAC. Example: the PC is connected to MAC aa with
                // SSID home, and the printer saw only MAC bb with SSID home, so the SSID fallback
                // picks bb and returns its level.
                var plistSearch =
                  plist?.FirstOrDefault(ap => ap.MacAddress == connectedAp?.MacAddress) ??
                  plist?.FirstOrDefault(ap => ap.Ssid == connectedAp?.Ssid);

                // Null when the printer list is empty or neither the MAC nor the SSID matches.
                return plistSearch?.SignalLevel;
            }, nameof(ConnectedSsidSignal));

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public ICrossModel.IUsageInfo ResultInductionClsBeforeSelectIF { get; } =
            new UsageInfo(nameof(ResultInductionClsBeforeSelectIF));

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public ICrossModel.IUsageInfo ResultInductionClsAfterSelectIF { get; } =
            new UsageInfo(nameof(ResultInductionClsAfterSelectIF));

        #endregion

        #region Properties

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public ObservableCollection<IPrinter> DetectedAllPrinters { get; } = new ObservableCollection<IPrinter>();

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public List<IAccessPoint> DetectedAllAps { get; } = new List<IAccessPoint>();

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public List<IAccessPoint> ApsDetectedByPrinter { get; } = new List<IAccessPoint>();

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public List<INic> AllNics { get; } = new List<INic>();

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public string InCompleteSearchProcessName { get; private set; }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public bool IsMismatchFrequency
        {
            // The service decides the mismatch from every AP the PC reports as connected; with no
            // connected AP it receives an empty list.
            get { return clsService.IsMismatchFrequency(DetectedAllAps.FindAll(ap => ap.IsConnected)); }
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public bool HasDetectedTargetApByPrinter
        {
            get
            {
                // True when the printer reported an AP with the same SSID as the one the PC used
                // before CLS. If the service holds no such AP, the comparison is against null and
                // only printer APs with a null Ssid match.
                return ApsDetectedByPrinter.Exists(ap => ap.Ssid == clsService.ApConnectedBeforeCls?.Ssid);
            }
        }
        #endregion

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="serviceList">ユースケースが使用するサービスのリスト</param>
        public ConnectionUseCase(IEnumerable<object> serviceList)
          : base(serviceList)
        {
            // Each service is found by interface type in the list given to the base class and
            // passed through LoggerFactory.CreateAutoLogger; the as-cast yields null when
            // ExtractService returns no object of that interface.
            lanSearchService =
              LoggerFactory.CreateAutoLogger<ISnmpLanSearchService>(ExtractService(typeof(ISnmpLanSearchService)) as
                ISnmpLanSearchService);
            usbSearchService =
              LoggerFactory.CreateAutoLogger<IUsbSearchService>(ExtractService(typeof(IUsbSearchService)) as
                IUsbSearchService);
            clsService =
              LoggerFactory.CreateAutoLogger<ICablelessSetupService>(ExtractService(typeof(ICablelessSetupService)) as
                ICablelessSetupService);
            webManualService =
              LoggerFactory.CreateAutoLogger<IWebManualService>(ExtractService(typeof(IWebManualService)) as IWebManualService);

            // Must run after all four services are assigned, since it registers this object's
            // callbacks on three of them; without it no search result would reach the shared
            // collections.
            InisitalizeServices();
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public override void Terminate()
        {
            base.Terminate();
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="url">URL</param>
        public void OpenWebManual(string url)
        {
            // The URL is passed straight to the web manual service with no check here.
            webManualService.OpenWebManualViaBrowser(url);
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public void CheckNicState()
        {
            // The clear is locked so it cannot interleave with GetNicInfoCallBackAction adding
            // NICs from a search still running on another thread.
            lock (syncObject)
            {
                AllNics.Clear();
            }
            // In this class AllNics is refilled only through GetNicInfoCallBackAction, the
            // callback registered on clsService; UpdateNicUsageInfos must come after this call so
            // the counts and the snapshot reflect the new list rather than the emptied one.
            clsService.GetAllNics();
            UpdateNicUsageInfos();
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="authentication">ApPassAuthentication</param>
        /// <param name="apPassword">Ap password</param>
        /// <returns>Result of password format check</returns>
        public bool CheckPasswordFormat(ApPassAuthentication authentication, string apPassword)
        {
            // Null or empty passwords are rejected here before the service is asked; every other
            // format rule is left to clsService.
            if (string.IsNullOrEmpty(apPassword))
            {
                throw new ArgumentException("IsNullOrEmpty(apPassword)", nameof(apPassword));
            }

            return clsService.CheckPasswordFormat(authentication, apPassword);
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <returns>Result of cls connection check</returns>
        public bool ClsConnectionCheck()
        {
            return clsService.ClsConnectionCheck();
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="executeClsNic">Executed Cls Nic</param>
        /// <param name="apConnectedBeforeCls">AP Connected Before Cls</param>
        /// <param name="clsPrinter">Cls Printer</param>
        /// <returns>Result Connect And AP Search By Printer</returns>
        public CLSProcessResult ConnectAndApSearchByPrinter(INic executeClsNic, IAccessPoint apConnectedBeforeCls, IClsPrinter clsPrinter)
        {
            // Cleared first because ApSearchByPrinter treats any entry in ApsDetectedByPrinter as
            // proof that the printer reported APs; entries left from an earlier run would turn a
            // failed search into a success.
            ApsDetectedByPrinter.Clear();

            // These three values are recorded before InitializeCls, so they are kept even when a
            // later step fails; null arguments record a null value rather than throwing.
            SignalLevelOfTargetAP.UpdateByValue(apConnectedBeforeCls?.Rssi);
            IsDhcpEnableNic.UpdateByValue(executeClsNic?.IsDhcpEnable);
            SignalLevelOfClsPrinter.UpdateByValue(clsPrinter?.Rssi);

            // The steps run in a fixed order of init, detection, connection and AP search, and the
            // first failure returns its own result without running the rest, so the caller can
            // tell which stage failed.
            if (!clsService.InitializeCls(executeClsNic, apConnectedBeforeCls, clsPrinter))
            {
                return CLSProcessResult.NonExecutionableEnvironment;
            }

            if (!clsService.ClsExistenceCheck())
            {
                return CLSProcessResult.ClsDetectionFailed;
            }

            if (!clsService.ConnectClsPrinter())
            {
                return CLSProcessResult.ClsConnectionFailed;
            }

            // ApsDetectedByPrinter, which ApSearchByPrinter checks, is added to in this class only
            // by SearchApByPrinterCallBackAction registered on clsService.
            CLSProcessResult clsProcessResult = ApSearchByPrinter(apConnectedBeforeCls);

            //前の処理で情報AP収集が終わっていることが確実なのでここで取得する
            ConnectedSsidSignal.UpdateByFunc(this);

            return clsProcessResult;
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="accessPoint">選択したAccessPoint</param>
        /// <returns>Cleared nic</returns>
        public bool SearchSelectedSsid(IAccessPoint accessPoint)
        {
            // A null AP is rejected before AllNics is cleared, so an invalid call leaves the NIC
            // list untouched.
            if (accessPoint == null)
            {
                throw new ArgumentNullException(nameof(accessPoint));
            }

            // AllNics is emptied before SearchTargetAp, so until NICs are added again by the
            // callback, any check that reads AllNics sees no NICs.
            lock (syncObject)
            {
                AllNics.Clear();
            }

            return clsService.SearchTargetAp(accessPoint);
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="accessPoint">accessPoint</param>
        /// <param name="apPassword">Ap Password</param>
        /// <returns>Result of ap connection via passward</returns>
        public bool ConnectApForPasswordCheck(IAccessPoint accessPoint, string apPassword)
        {
            // Both checks run before the service call, so an invalid argument never reaches
            // clsService.
            if (accessPoint == null)
            {
                throw new ArgumentNullException(nameof(accessPoint));
            }

            if (string.IsNullOrEmpty(apPassword))
            {
                throw new ArgumentException("IsNullOrEmpty(apPassword)", nameof(apPassword));
            }

            return clsService.ConnectApForPasswordCheck(accessPoint, apPassword);
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="accessPoint">Access Point</param>
        /// <param name="apPassword">Ap Password</param>
        /// <returns>Result of ap connection via passward</returns>
        public bool ConnectApForAutoPasswordCheck(IAccessPoint accessPoint, out string apPassword)
        {
            if (accessPoint == null)
            {
                throw new ArgumentNullException(nameof(accessPoint));
            }

            // apPassword is assigned by the service call; this method only validates the AP first.
            return clsService.ConnectApForAutoPasswordCheck(accessPoint, out apPassword);
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <returns>Connection result of ap to cls printer</returns>
        public bool ConnectApToCLSPrinter()
        {
            return clsService.ConnectApToCLSPrinter();
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <returns>Result of Disconnect cls and ap connection</returns>
        public CLSDisconnectResult DisconnectClsAndReconnectAp()
        {
            return clsService.DisconnectClsAndReconnectAp();
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="cancelToken">CancellationTokenSource</param>
        /// <returns>Search result</returns>
        public SearchResult SearchAllPrintersAndAps(CancellationTokenSource cancelToken)
        {
            // All three collections are emptied in one locked block before any search task starts,
            // so the callbacks from the new tasks add to empty lists.
            lock (syncObject)
            {
                DetectedAllPrinters.Clear();
                DetectedAllAps.Clear();
                AllNics.Clear();
            }

            // The three searches run in parallel on thread-pool threads. Each takes a different
            // lock object, so they do not block one another, but if a search of the same kind is
            // already running, its wrapper returns false at once.
            var lanSearchTask = Task.Run(SearchInfraPrintersWithLock);

            var usbSearchTask = Task.Run(SearchUsbPrintersWithLock);

            var clsAndApSearchTask = Task.Run(SearchClsAndApsWithLock);

            // whenAllTasks is only polled for completion; the bool results of the three tasks are
            // never examined, so Completed is returned even when a search returned false or
            // faulted.
            var whenAllTasks = Task.WhenAll(lanSearchTask, usbSearchTask, clsAndApSearchTask);

            do
            {
                // The loop polls every 10 ms; a null cancelToken means nothing can cancel, and the
                // method waits for all three searches.
                if (cancelToken != null)
                {
                    if (cancelToken.Token.IsCancellationRequested)
                    {
                        // Builds a slash-separated list of the searches still running, in the
                        // fixed order LAN, USB, CLS. For example, if USB and CLS are unfinished
                        // the value is "USB/CLS". The value is reset first, so an earlier
                        // cancel's text does not carry over into later runs.
                        InCompleteSearchProcessName = null;
                        if (!lanSearchTask.IsCompleted)
                        {
                            CrossModelHandler.TraceLog("lanSearchIsNotCompleted");
                            InCompleteSearchProcessName = "LAN";
                        }

                        if (!usbSearchTask.IsCompleted)
                        {
                            CrossModelHandler.TraceLog("usbSearchIsNotCompleted");
                            InCompleteSearchProcessName = string.IsNullOrEmpty(InCompleteSearchProcessName) ? "USB" : InCompleteSearchProcessName + "/USB";
                        }

                        if (!clsAndApSearchTask.IsCompleted)
                        {
                            CrossModelHandler.TraceLog("clsSearchIsNotCompleted");
                            InCompleteSearchProcessName = string.IsNullOrEmpty(InCompleteSearchProcessName) ? "CLS" : InCompleteSearchProcessName + "/CLS";
                        }

                        // Returning Canceled does not stop the tasks: the token is never passed to
                        // them, so they keep running and their callbacks keep filling the shared
                        // collections.
                        return SearchResult.Canceled;
                    }
                }

                Thread.Sleep(10);
            } while (whenAllTasks.IsCompleted == false);

            return SearchResult.Completed;
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="cancelToken">CancellationTokenSource</param>
        /// <returns>Search result</returns>
        public SearchResult SearchClsPrintersAndAps(CancellationTokenSource cancelToken)
        {
            // Same clearing as SearchAllPrintersAndAps, but only the CLS and AP search runs, and
            // CancelablePrinterSearch maps its bool result to Completed or Error.
            lock (syncObject)
            {
                DetectedAllPrinters.Clear();
                DetectedAllAps.Clear();
                AllNics.Clear();
            }

            return CancelablePrinterSearch(Task.Run(SearchClsAndApsWithLock), cancelToken);
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <returns>Search result</returns>
        public SearchResult SearchUsbPrinters()
        {
            // Only printers are cleared here; APs and NICs from an earlier search stay.
            lock (syncObject)
            {
                DetectedAllPrinters.Clear();
            }

            // Runs synchronously on the calling thread with no cancellation; Error covers both a
            // false search result and the case where another USB search already holds
            // lockForUsbSearch.
            return SearchUsbPrintersWithLock() ? SearchResult.Completed : SearchResult.Error;
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="cancelToken">CancellationTokenSource</param>
        /// <returns>Search result</returns>
        public SearchResult SearchWifiLanPrinters(CancellationTokenSource cancelToken)
        {
            // Only DetectedAllPrinters is cleared. The Wi-Fi LAN search runs on a worker thread so
            // the loop in CancelablePrinterSearch can watch the token.
            lock (syncObject)
            {
                DetectedAllPrinters.Clear();
            }
            //LAN
            return CancelablePrinterSearch(Task.Run(SearchWifiInfraPrintersWithLock), cancelToken);
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="cancelToken">CancellationTokenSource</param>
        /// <returns>Search result</returns>
        public SearchResult SearchWiredLanPrinters(CancellationTokenSource cancelToken)
        {
            // Same as SearchWifiLanPrinters but for the wired LAN search; both use
            // lockForInfraSearch, so a wired and a Wi-Fi search cannot overlap.
            lock (syncObject)
            {
                DetectedAllPrinters.Clear();
            }
            //LAN
            return CancelablePrinterSearch(Task.Run(SearchWiredInfraPrintersWithLock), cancelToken);
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="ipAddress">IP Address</param>
        /// <param name="printer">Infrastructure Printers detected by IP address</param>
        /// <returns>Result of Printer search by Ip address</returns>
        public bool SearchPrinterByIpAddress(IPAddress ipAddress, out IPrinter printer)
        {
            // The lambda below assigns the found printer to this captured local; it runs
            // synchronously inside SearchWithLock, so the value is final when printer is set.
            IPrinter infraPrinterTmp = null;

            if (ipAddress == null)
            {
                throw new ArgumentNullException(nameof(ipAddress));
            }

            lock (syncObject)
            {
                DetectedAllPrinters.Clear();
            }
            // isFound is false both when the service returns null and when another infra search
            // holds lockForInfraSearch; in the second case printer is null because the lambda
            // never ran.
            bool isFound = SearchInfraPrintersWithLockBase(() =>
            {
                infraPrinterTmp = lanSearchService.SearchInfraPrinterByIp(ipAddress);
                return infraPrinterTmp != null;
            });
            printer = infraPrinterTmp;

            return isFound;
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="hostName">Host Name</param>
        /// <param name="printer">Infrastructure Printers detected by Host name</param>
        /// <returns>Result of Printer search by Host name</returns>
        public bool SearchPrinterByHostName(string hostName, out IPrinter printer)
        {
            IPrinter infraPrinterTmp = null;

            if (string.IsNullOrEmpty(hostName))
            {
                throw new ArgumentException("IsNullOrEmpty(hostName)", nameof(hostName));
            }

            lock (syncObject)
            {
                DetectedAllPrinters.Clear();
            }
            bool isFound = SearchInfraPrintersWithLockBase(() =>
            {
                infraPrinterTmp = lanSearchService.SearchInfraPrinterByHost(hostName);
                return infraPrinterTmp != null;
            });

            printer = infraPrinterTmp;

            return isFound;
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="printer">参照で渡されたプリンタ</param>
        /// <returns>探索結果</returns>
        public bool SearchTargetUsbPrinter(ref IPrinter printer)
        {
            // A ref parameter cannot be used inside a lambda, so this local is captured instead
            // and copied back to printer afterwards.
            IPrinter targetPrinter = printer;

            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            lock (syncObject)
            {
                DetectedAllPrinters.Clear();
            }

            // Runs under lockForUsbSearch, the same lock as SearchUsbPrinters, so it returns false
            // while a full USB search is in progress.
            bool isFound = SearchWithLock(() =>
            {
                // After a successful service search, the match is taken from DetectedAllPrinters,
                // which the USB callback fills, using IsSamePrinter; the caller's ref then points
                // at the detected instance instead of the object passed in.
                if (usbSearchService.SearchTargetUsbPrinter(targetPrinter, CoreConstants.TimeoutForQueryDeviceList))
                {
                    foreach (var x in DetectedAllPrinters)
                    {
                        if (targetPrinter.IsSamePrinter(x))
                        {
                            targetPrinter = x;
                            return true;
                        }
                    }
                }

                // Reached when the service search fails or no detected printer matches;
                // targetPrinter still holds the original object, so printer comes back unchanged.
                return false;
            }, lockForUsbSearch);
            printer = targetPrinter;
            return isFound;
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="printer">Target printer</param>
        /// <param name="filter">Search filter</param>
        /// <returns>Result of search</returns>
        public bool SearchTargetWifiLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter)
        {
            // As in the USB variant, a local copy stands in for the ref parameter; the local
            // function below passes it by ref to the service, which may replace it.
            IPrinter tmpPrinter = printer;

            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            lock (syncObject)
            {
                DetectedAllPrinters.Clear();
            }
            // filter may be null and is forwarded unchanged. If lockForInfraSearch is taken, the
            // local function never runs and printer is left as passed in.
            bool isFound = SearchInfraPrintersWithLockBase(() => searchWithfilter(filter));
            printer = tmpPrinter;
            return isFound;

            bool searchWithfilter(Predicate<IInfraPrinter> searchFilter)
            {
                return lanSearchService.SearchTargetWifiLanPrinter(ref tmpPrinter, searchFilter);
            }
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="printer">Target printer</param>
        /// <param name="filter">Search filter</param>
        /// <returns>Result of search</returns>
        public bool SearchTargetWiredLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter)
        {
            IPrinter tmpPrinter = printer;

            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            lock (syncObject)
            {
                DetectedAllPrinters.Clear();
            }
            // Same flow as SearchTargetWifiLanPrinter, but the local function calls the wired LAN
            // search of the service.
            bool isFound = SearchInfraPrintersWithLockBase(() => searchWithfilter(filter));
            printer = tmpPrinter;
            return isFound;

            bool searchWithfilter(Predicate<IInfraPrinter> searchFilter)
            {
                return lanSearchService.SearchTargetWiredLanPrinter(ref tmpPrinter, searchFilter);
            }
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="printer">cLS後に探索対象となるプリンタ</param>
        /// <returns>探索結果</returns>
        public bool SearchTargetWifiLanPrinterAfterCLS(ref IPrinter printer)
        {
            // Printers that are not IClsPrinter fail at once without any search. clsPrinter keeps
            // the object passed in, while the ref parameter may be replaced by the search below.
            var clsPrinter = printer as IClsPrinter;

            if (clsPrinter == null) { return false; }

            if (!SearchTargetWifiLanPrinter(ref printer, null)) { return false; }

            // Success needs the printer found on the LAN and then either a non-empty Last5ofSerial
            // on the original CLS printer or a MAC check by clsService on the found instance; the
            // MAC check runs only when the serial suffix is empty, and a found instance that is
            // not IInfraPrinter reaches it as null.
            return
              !string.IsNullOrEmpty(clsPrinter.Last5ofSerial) ||
              clsService.CheckClsModeMacAddressMatch(printer as IInfraPrinter);
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="printer">Printer for check Cls</param>
        /// <returns>Result of checking printer connect to computer after Cls completed</returns>
        public CLSAfterChangePCSsidResult CheckConnectCLSPrinterAndInternetEnable(ref IPrinter printer)
        {
            // The printer check comes first, so NotConnectInternet is only reported after the
            // printer was found.
            if (!SearchTargetWifiLanPrinterAfterCLS(ref printer))
            {
                return CLSAfterChangePCSsidResult.NotFoundCLSPrinter;
            }

            if (!clsService.IsInternetEnabled())
            {
                return CLSAfterChangePCSsidResult.NotConnectInternet;
            }

            return CLSAfterChangePCSsidResult.Success;
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="selectedAp">User selected Ap</param>
        /// <returns>Result of Cls</returns>
        public CLSProcessResult SendApInfoToPrinter(IAccessPoint selectedAp)
        {
            // A null selectedAp leaves the service's earlier selection in place instead of
            // clearing it.
            if (selectedAp != null)
            {
                clsService.ApSelectedForCls = selectedAp;
            }

            // The AP actually sent is TargetClsAp read back from the service, not selectedAp
            // itself; when the service has none, an ArgumentNullException is thrown even if
            // selectedAp was given.
            IAccessPoint targetAp = clsService.TargetClsAp;

            if (targetAp == null)
            {
                throw new ArgumentNullException(nameof(targetAp));
            }

            // The printer's view of the target is matched by MAC first, then by SSID, the same
            // order as ConnectedSsidSignal; if neither matches, null is passed as the second
            // argument to SendInfraInfoToPrinter.
            IAccessPoint apDetectedByPrinter = ApsDetectedByPrinter.FirstOrDefault(ap => ap.MacAddress == targetAp.MacAddress);

            if (apDetectedByPrinter == null)
            {
                apDetectedByPrinter = ApsDetectedByPrinter.FirstOrDefault(ap => ap.Ssid == targetAp.Ssid);
            }

            return clsService.SendInfraInfoToPrinter(targetAp, apDetectedByPrinter);
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <returns>Result of change pc ssid to selected profile temporary</returns>
        public CLSChangePCSsidResult ChangePCSsidToSelectedTemporaryInCls()
        {
            return clsService.ChangePCSsidToSelectedTemporary();
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <returns>Result of change pc ssid to selected profile</returns>
        public CLSReconnectPCSsidResult ChangePCSsidToSelectedInCls()
        {
            return clsService.ChangePCSsidToSelected();
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <returns>Result of return pc ssid to original</returns>
        public bool ReturnPCSsidToOriginalInCls()
        {
            return clsService.ReturnPCSsidToOriginal();
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="executeClsNic">Executed Nic</param>
        /// <param name="apConnectedBeforeCls">Aps connected before tcs</param>
        /// <returns>Result of executable Auto Cls </returns>
        public CLSInductionResult CheckExecutableAutoCLS(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls)
        {
            // The auto check runs over every NIC in AllNics, so AllNics must already have been
            // filled by a NIC or CLS search; an empty list gives WirelessNicNoConnect, which
            // converts to NotExecutable.
            CLSInductionResultReason result = CheckCommonTermsForAutoCLS(
              AllNics, out executeClsNic, out apConnectedBeforeCls);

            // The raw reason, not the converted result, is recorded under the before-selection
            // usage info.
            ResultInductionClsBeforeSelectIF?.UpdateByValue(result);

            return ConvertToCLSInductionResult(result);
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="executeClsNic">Executed Nic</param>
        /// <param name="apConnectedBeforeCls">Aps connected before tcs</param>
        /// <returns>Result of executable Auto Cls </returns>
        public CLSInductionResult CheckExecutableAutoCLSWithDhcpCheck(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls)
        {
            // The outs are assigned first because the DHCP failure below returns before
            // CheckCommonTermsForAutoCLS would set them.
            executeClsNic = null;
            apConnectedBeforeCls = null;

            // Only DHCP-enabled NICs take part in the later checks; AllNics is initialized at
            // declaration, so the count test is what decides here.
            var nicListDhcpEnable = AllNics?.FindAll(n => n.IsDhcpEnable);

            // Example: two NICs that both have IsDhcpEnable false give an empty list and
            // DhcpDisabled, which ConvertToCLSInductionResult maps to NotExecutable.
            if (nicListDhcpEnable == null || nicListDhcpEnable?.Count == 0)
            {
                ResultInductionClsBeforeSelectIF?.UpdateByValue(CLSInductionResultReason.DhcpDisabled);

                return ConvertToCLSInductionResult(CLSInductionResultReason.DhcpDisabled);
            }

            var result = CheckCommonTermsForAutoCLS(nicListDhcpEnable, out executeClsNic, out apConnectedBeforeCls);

            ResultInductionClsBeforeSelectIF?.UpdateByValue(result);

            return ConvertToCLSInductionResult(result);
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="executeClsNic">Executed Nic</param>
        /// <param name="apConnectedBeforeCls">Ap connected before cls</param>
        /// <returns>Result of executable Manual Cls </returns>
        public CLSInductionResult CheckExecutableManualCLS(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls)
        {
            // The auto conditions are tried first; only when they fail are the manual conditions
            // evaluated, and the manual check then overwrites both outs.
            var result = CheckCommonTermsForAutoCLS(
              AllNics, out executeClsNic, out apConnectedBeforeCls);

            if (result != CLSInductionResultReason.EnableCLS)
            {
                result = CheckCommonTermsForManualCLS(
                  AllNics, out executeClsNic, out apConnectedBeforeCls);
            }

            // Manual checks record their reason under the after-selection usage info, keeping them
            // apart from the auto checks.
            ResultInductionClsAfterSelectIF.UpdateByValue(result);

            return ConvertToCLSInductionResult(result);
        }

        /// <summary>
        /// 手動CLS実行可能のチェック。DHCPが有効状態でない場合にエラー判定させる
        /// </summary>
        /// <param name="executeClsNic">Executed Nic</param>
        /// <param name="apConnectedBeforeCls">Ap connected before cls</param>
        /// <returns>Result of executable Manual Cls </returns>
        public CLSInductionResult CheckExecutableManualCLSWithDhcpCheck(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls)
        {
            // Assigned first for the same reason as in CheckExecutableAutoCLSWithDhcpCheck: the
            // DHCP failure returns early.
            executeClsNic = null;
            apConnectedBeforeCls = null;

            var nicListDhcpEnable = AllNics?.FindAll(n => n.IsDhcpEnable);

            if (nicListDhcpEnable == null || nicListDhcpEnable?.Count == 0)
            {
                ResultInductionClsAfterSelectIF.UpdateByValue(CLSInductionResultReason.DhcpDisabled);

                return ConvertToCLSInductionResult(CLSInductionResultReason.DhcpDisabled);
            }

            // Both the auto and the manual check run over the DHCP-enabled subset only, combining
            // the DHCP filter with the auto-then-manual order of CheckExecutableManualCLS.
            var result = CheckCommonTermsForAutoCLS(nicListDhcpEnable, out executeClsNic, out apConnectedBeforeCls);

            if (result != CLSInductionResultReason.EnableCLS)
            {
                result = CheckCommonTermsForManualCLS(nicListDhcpEnable, out executeClsNic, out apConnectedBeforeCls);
            }

            ResultInductionClsAfterSelectIF.UpdateByValue(result);

            return ConvertToCLSInductionResult(result);
        }
        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public void OpenLocationService()
        {
            clsService.OpenLocationService();
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public bool IsDeniedLocationService()
        {
            // When the setup helper process runs elevated, its location check result is also taken
            // into account.
            if (IsSetupHeleperExecuted())
            {
                return IsDeniedLocationServiceWithCheckFromOtherProcess();
            }

            // A null clsService reads as not denied.
            return clsService?.IsDeniedLocationService() ?? false;
        }

        /// <summary>
        /// セットアップヘルパープロセスから位置情報の使用不可状態をチェックした結果をチェックする
        /// </summary>
        /// <returns>位置情報が使用不可</returns>
        private bool IsDeniedLocationServiceWithCheckFromOtherProcess()
        {
            // The single | evaluates both service calls every time, so both checks run even when
            // the first already reports denial; either one being true gives true.
            return (clsService?.IsDeniedLocationService() ?? false) | (clsService?.IsDeniedLocationServiceForOtherProcess() ?? false);
        }

        /// <summary>
        /// セットアップヘルパープロセスを昇格実行しているか
        /// </summary>
        /// <returns>チェック結果</returns>
        private static bool IsSetupHeleperExecuted()
        {
            // Reads the shared read-only app execution records and takes the first one with the
            // helper's app ID; if there is none, or it is not an INSPHExecuteInfo, the cast yields
            // null and the result is false.
            var storage = StorageFactory.GetSharedInstanceAsReadOnly<IAppExecuteInfo>();
            var shInfo = storage.ListAllAsReadOnly().FirstOrDefault(i => i.AppID == CoreConstants.SetupHelperAppID) as INSPHExecuteInfo;

            return shInfo?.IsRunAs ?? false;
        }

        /// <summary>
        /// ランセールチを行います。（処理は中断可能）
        /// </summary>
        /// <param name="t">検索処理を済ませるタスク</param>
        /// <param name="cancelToken">CancellationTokenSource</param>
        /// <returns>Search result</returns>
        private SearchResult CancelablePrinterSearch(Task<bool> t, CancellationTokenSource cancelToken)
        {
            // Callers pass a task already started with Task.Run; this method only waits on it and
            // maps its outcome.
            if (t == null)
            {
                throw new ArgumentNullException(nameof(t));
            }

            // Polls every 10 ms until the task finishes. On cancel it returns Canceled at once
            // while the task keeps running, since the task was never given the token.
            do
            {
                if (cancelToken != null)
                {
                    if (cancelToken.Token.IsCancellationRequested)
                    {
                        return SearchResult.Canceled;
                    }
                }

                Thread.Sleep(10);
            } while (t.IsCompleted == false);

            // Only a task that ran to completion and returned true maps to Completed. A faulted or
            // cancelled task, or a false result, maps to Error.
            switch (t.Status)
            {
                case TaskStatus.RanToCompletion:
                    return t.Result ? SearchResult.Completed : SearchResult.Error;
                case TaskStatus.Faulted:
                    CrossModelHandler.TraceLog("t.Status is Faulted");
                    return SearchResult.Error;
                default:
                    CrossModelHandler.TraceLog("t.Status is Execption");
                    return SearchResult.Error;
            }
        }

        /// <summary>
        /// cLSサービスを初期化します。
        /// </summary>
        private void InisitalizeServices()
        {
            // The same printer callback is shared by the LAN, USB and CLS searches, so printers
            // from all three land in one DetectedAllPrinters collection.
            lanSearchService.SearchCallBackAction = SearchPrinterCallBackAction;
            usbSearchService.SearchCallBackAction = SearchPrinterCallBackAction;
            clsService.SearchClsCallBackAction = SearchPrinterCallBackAction;

            // NIC and AP results arrive through clsService alone; the LAN and USB services are not
            // given these callbacks.
            clsService.GetNicInfoCallBackAction = GetNicInfoCallBackAction;

            clsService.SearchApCallBackAction = SearchApCallBackAction;
            clsService.SearchApByPrinterCallBackAction = SearchApByPrinterCallBackAction;
        }

        /// <summary>
        /// プリンタ探索先のコールバックアクションです。
        /// </summary>
        /// <param name="printer">コールバック関数で返されたプリンタ</param>
        private void SearchPrinterCallBackAction(IPrinter printer)
        {
            // Null printers are dropped. The add is locked because the LAN, USB and CLS tasks in
            // SearchAllPrintersAndAps can call this from different threads at once;
            // CollectionChanged handlers on DetectedAllPrinters run on that calling thread.
            if (printer != null)
            {
                lock (syncObject)
                {
                    DetectedAllPrinters.Add(printer);
                }

            }
        }

        /// <summary>
        /// AP探索先のコールバックアクションです。
        /// </summary>
        /// <param name="ap">コールバック関数て゛返されたAP</param>
        private void SearchApCallBackAction(IAccessPoint ap)
        {
            // Like the printer callback, this add is locked, so it does not overlap a clear of
            // DetectedAllAps made while an earlier search is still running.
            if (ap != null)
            {
                lock (syncObject)
                {
                    DetectedAllAps.Add(ap);
                }
            }
        }

        /// <summary>
        /// APプリンタ探索先のコールバックアクションです。
        /// </summary>
        /// <param name="ap">コールバック関数て゛返されたAP</param>
        private void SearchApByPrinterCallBackAction(IAccessPoint ap)
        {
            // Null APs are dropped. The list is cleared at the start of
            // ConnectAndApSearchByPrinter and read by ApSearchByPrinter, ConnectedSsidSignal and
            // SendApInfoToPrinter.
            if (ap != null)
            {
                ApsDetectedByPrinter.Add(ap);
            }
        }

        /// <summary>
        /// NIC探索先のコールバックアクションです。
        /// </summary>
        /// <param name="nic">コールバック関数て゛返されたNIC</param>
        private void GetNicInfoCallBackAction(INic nic)
        {
            // Null NICs are dropped; the lock pairs with the locked clears of AllNics in
            // CheckNicState, SearchSelectedSsid and the search methods.
            if (nic != null)
            {
                lock (syncObject)
                {
                    AllNics.Add(nic);
                }
            }
        }

        /// <summary>
        /// プリンタ経由でのAP探索を行います。
        /// </summary>
        /// <param name="apConnectedBeforeCls">Ap connected before cls</param>
        /// <returns>result of ap search by printer</returns>
        private CLSProcessResult ApSearchByPrinter(IAccessPoint apConnectedBeforeCls)
        {
            // The designated search is tried only when exactly one enabled NIC is on a wireless
            // connection; otherwise the method goes straight to the full search.
            if (ShouldDesignatedAPSearch())
            {
                // Candidates are the PC-detected APs that carry the pre-CLS SSID, nearest channel
                // first. Example: a pre-CLS channel of 6 and candidates on channels 1, 6 and 11
                // give the distances 5, 0 and 5 and the order 6, 1, 11, since OrderBy keeps ties
                // in list order. The long cast makes the subtraction 64-bit.
                var candidatedApList =
                  DetectedAllAps.FindAll((ap) => ap.Ssid == apConnectedBeforeCls?.Ssid)
                    ?.OrderBy(ap => Math.Abs((long)ap.Channel - apConnectedBeforeCls.Channel));

                if (candidatedApList != null)
                {
                    foreach (var ap in candidatedApList)
                    {
                        // Each candidate is tried in turn. Success with no reported AP, or any
                        // result not handled below, moves to the next candidate;
                        // DisconnectedPrinterAp ends everything with failure, and TimeOut stops
                        // the candidate loop but still allows the full search.
                        var apSearchResult = clsService.DesignatedAPSearch(ap);
                        if (apSearchResult == CLSApSearchResult.Success)
                        {
                            // A Success result counts only if the printer actually reported at
                            // least one AP; otherwise the next candidate is tried.
                            if (ApsDetectedByPrinter.Count > 0)
                            {
                                return CLSProcessResult.ApSearchByPrinterSuccess;
                            }
                        }
                        else if (apSearchResult == CLSApSearchResult.DisconnectedPrinterAp)
                        {
                            return CLSProcessResult.ApSearchByPrinterFailed;
                        }
                        else if (apSearchResult == CLSApSearchResult.TimeOut)
                        {
                            break;
                        }
                    }
                }
            }

            // Reached after the candidates run out, after a TimeOut, or when the designated search
            // is skipped. The list is not cleared between the designated and full searches, so APs
            // reported during a designated attempt also count toward the Count check here.
            if (clsService.FullApSearch() && ApsDetectedByPrinter.Count > 0)
            {
                return CLSProcessResult.ApSearchByPrinterSuccess;
            }

            return CLSProcessResult.ApSearchByPrinterFailed;
        }

        /// <summary>
        /// 指定AP探索を行うべきかどうかを返します。
        /// </summary>
        /// <returns>指定AP探索を行うべきかどうか</returns>
        private bool ShouldDesignatedAPSearch()
        {
            // 複数のNICが無線LAN接続中ならfalse
            if (AllNics.FindAll(n => n.IsConnectedWlan)?.Count > 1)
            {
                return false;
            }

            // 無線LANが接続中ではないならfalse
            if (AllNics.FindAll(n => n.IsEnabled)?.Exists(n => n.IsConnectedWlan) == false)
            {
                return false;
            }

            // Example: one enabled NIC on wireless plus a wired NIC gives true; two NICs connected
            // over wireless give false at the first check; no enabled wireless-connected NIC gives
            // false at the second.
            return true;
        }

        /// <summary>
        /// Usbプリンタ探索
        /// </summary>
        /// <returns>探索結果</returns>
        private bool SearchUsbPrintersWithLock()
        {
            // Runs the USB search under lockForUsbSearch with the shared device-list timeout;
            // found printers arrive through the printer callback, and only the bool comes back
            // here.
            return SearchWithLock(() =>
            {
                return usbSearchService.SearchUsbPrinters(
                  CoreConstants.TimeoutForQueryDeviceList);
            }, lockForUsbSearch);
        }

        /// <summary>
        /// CLS及びAP探索
        /// </summary>
        /// <returns>探索結果</returns>
        private bool SearchClsAndApsWithLock()
        {
            // The NIC and SSID usage infos are refreshed inside the lock, after the service
            // search, so they are computed from the lists this search just filled; they are
            // refreshed even when the search returns false.
            return SearchWithLock(() =>
            {
                var result = clsService.SearchClsAndAps();
                UpdateNicUsageInfos();
                UpdateSsidUsageInfos();
                return result;
            }, lockForClsSearch);
        }

        /// <summary>
        /// インフラプリンタ関連探索
        /// </summary>
        /// <returns>探索結果</returns>
        private bool SearchInfraPrintersWithLockBase(Func<bool> func)
        {
            // A null func throws here instead of being treated as a failed search, as
            // SearchWithLock would treat it.
            if (func == null)
            {
                throw new ArgumentNullException(nameof(func));
            }

            // Every infra search (full, Wi-Fi, wired, by IP, by host name and targeted) shares
            // lockForInfraSearch, so only one runs at a time and any that overlaps returns false.
            return SearchWithLock(() => func.Invoke(), lockForInfraSearch);
        }

        /// <summary>
        /// インフラプリンタ探索
        /// </summary>
        /// <returns>探索結果</returns>
        private bool SearchInfraPrintersWithLock()
        {
            return SearchInfraPrintersWithLockBase(() =>
           {
               // The async service call is waited on synchronously, blocking this thread-pool
               // thread while the lock is held; a fault in it surfaces as an AggregateException
               // from Wait, which faults the task the caller started.
               var t = lanSearchService.SearchInfraPrintersAsync();
               t.Wait();
               return t.Result;
           });
        }

        /// <summary>
        /// インフラプリンタ(無線LAN)探索
        /// </summary>
        /// <returns>探索結果</returns>
        private bool SearchWifiInfraPrintersWithLock()
        {
            return SearchInfraPrintersWithLockBase(() =>
            {
                // Same synchronous wait as SearchInfraPrintersWithLock; an exception here faults
                // the task, which CancelablePrinterSearch reports as Error.
                var t = lanSearchService.SearchWifiInfraPrintersAsync();
                t.Wait();
                return t.Result;
            });
        }

        /// <summary>
        /// インフラプリンタ(有線LAN)探索
        /// </summary>
        /// <returns>探索結果</returns>
        private bool SearchWiredInfraPrintersWithLock()
        {
            return SearchInfraPrintersWithLockBase(() =>
            {
                // Same pattern for the wired LAN search, also reported as Error by
                // CancelablePrinterSearch when it faults.
                var t = lanSearchService.SearchWiredInfraPrintersAsync();
                t.Wait();
                return t.Result;
            });
        }

        /// <summary>
        /// 排他制御を行って探索を実行します。
        /// </summary>
        /// <param name="func">探索関数</param>
        /// <param name="lockObject">対応する排他用オブジェクト</param>
        /// <returns>探索結果</returns>
        private static bool SearchWithLock(Func<bool> func, object lockObject)
        {
            bool lockTaken = false;

            // A timeout of 0 tries the lock once and never waits; lockTaken reports whether it was
            // acquired. Monitor is reentrant, so a thread already holding this lock would still
            // succeed.
            Monitor.TryEnter(lockObject, 0, ref lockTaken);

            // A busy lock fails the search with false after a 10 ms pause, so a second request of
            // the same kind is dropped rather than queued.
            if (lockTaken == false)
            {
                CrossModelHandler.TraceLog("Search Failed while locked");
                Thread.Sleep(10);
                return false;
            }

            try
            {
                // A null func counts as a failed search. The finally block releases the lock even
                // when func throws, so a failed search does not leave that kind of search blocked.
                return func != null ? func.Invoke() : false;
            }
            finally
            {
                Monitor.Exit(lockObject);
            }
        }

        /// <summary>
        /// NIC関連のUsageInfoを更新します。
        /// </summary>
        private void UpdateNicUsageInfos()
        {
            // The count infos are computed from this object's lists through their lambdas;
            // LatestNicList stores a new list copy, so later clears of AllNics do not change the
            // recorded value, though the NIC objects themselves are shared.
            WirelessNicCount.UpdateByFunc(this);
            LatestNicList.UpdateByValue(new List<INic>(AllNics));
            WiredNicCount.UpdateByFunc(this);
        }

        /// <summary>
        /// SSID関連のUsageInfoを更新します。
        /// </summary>
        private void UpdateSsidUsageInfos()
        {
            // All four read DetectedAllAps and use the first AP flagged connected; the first three
            // are null when the PC reports no connected AP.
            ConnectedSsidFrequency.UpdateByFunc(this);
            ConnectedSsidChannel.UpdateByFunc(this);
            ConnectedSsidEncrypt.UpdateByFunc(this);
            SameSsidCount.UpdateByFunc(this);
        }

        /// <summary>
        /// 自動CLS共通の理由を確認する。
        /// </summary>
        /// <param name="inputNicList">Nic list</param>
        /// <param name="resultNic">Result nic</param>
        /// <param name="resultAp">Result ap</param>
        /// <returns>Result of executable Auto Cls </returns>
        private CLSInductionResultReason CheckCommonTermsForAutoCLS(List<INic> inputNicList, out INic resultNic, out IAccessPoint resultAp)
        {
            // Both outs start as null, so every early return below leaves them null.
            resultNic = null;
            resultAp = null;

            // チェック1：ワイヤレスNICのチェック(WirelessNicNoConnect)
            var nicListOfConnectSsid = inputNicList
              ?.FindAll(n => n.IsConnectedWlan);

            if (nicListOfConnectSsid == null || nicListOfConnectSsid?.Count == 0)
            {
                CrossModelHandler.TraceLog("CheckCommonTermsForAutoCLS：CLSInductionResult.WirelessNicNoConnect");
                return CLSInductionResultReason.WirelessNicNoConnect;
            }

            // チェック2：IPv4のチェック(IPv4Disabled)
            nicListOfConnectSsid = nicListOfConnectSsid
              ?.FindAll(n => n.IsIpv4Enable);
            if (nicListOfConnectSsid == null || nicListOfConnectSsid?.Count == 0)
            {
                CrossModelHandler.TraceLog("CheckCommonTermsForAutoCLS：CLSInductionResult.IPv4Disabled");
                return CLSInductionResultReason.IPv4Disabled;
            }

            // チェック3：プロファイル登録済みチェック(ProfileNoSave)
            IAccessPoint tmpAp = null;
            // tmpAp is captured and overwritten for each NIC the predicate checks; since Find
            // stops at the first true, it ends up holding the AP that matched the chosen NIC. An
            // AP qualifies when its SSID equals the NIC's connected SSID and it has a saved
            // profile or open authentication.
            var nic = nicListOfConnectSsid?.Find((n) =>
            {
                tmpAp = DetectedAllAps?.Find((a) =>
                  n.ConnectSsid == a.Ssid &&
                  (a.ExistProfile || a.Authentication == ApPassAuthentication.Open));

                if (tmpAp == null)
                {
                    return false;
                }

                CrossModelHandler.TraceLog("★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★");
                CrossModelHandler.TraceLog("CheckCommonTermsForAutoCLS：tmpAp is Detected!!!!");
                CrossModelHandler.TraceLog("tmpNic.ConnectSsid is " + n.ConnectSsid);
                CrossModelHandler.TraceLog($"tmpNic.IsConnected is {n.IsConnected}");
                CrossModelHandler.TraceLog($"tmpNic.IsConnectedWlan is {n.IsConnectedWlan}");
                CrossModelHandler.TraceLog($"tmpNic.NicType is {n.NicType}");
                CrossModelHandler.TraceLog("tmpAp.ConnectSsid is " + tmpAp.Ssid);
                CrossModelHandler.TraceLog($"tmpAp.ExistProfile is {tmpAp.ExistProfile}");
                CrossModelHandler.TraceLog($"tmpAp.Authentication is {tmpAp.Authentication}");

                CrossModelHandler.TraceLog("★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★★");
                return true;
            });

            // Example: one NIC connected to SSID home with IPv4 on, and home detected with WPA and
            // no saved profile. Checks one and two pass, no AP qualifies, and the result is
            // ProfileNoSave.
            if (nic == null)
            {
                CrossModelHandler.TraceLog("CheckCommonTermsForAutoCLS：CLSInductionResult.ProfileNoSave");
                return CLSInductionResultReason.ProfileNoSave;
            }

            resultNic = nic;
            resultAp = tmpAp;

            CrossModelHandler.TraceLog("CheckCommonTermsForAutoCLS：CLSInductionResult.EnableCLS");
            return CLSInductionResultReason.EnableCLS;
        }

        /// <summary>
        /// 手動CLS共通の理由を確認する。
        /// </summary>
        /// <param name="inputNicList">Nic list</param>
        /// <param name="resultNic">Result nic</param>
        /// <param name="resultAp">Result ap</param>
        /// <returns>Result of executable Manual Cls </returns>
        private CLSInductionResultReason CheckCommonTermsForManualCLS(List<INic> inputNicList, out INic resultNic, out IAccessPoint resultAp)
        {
            resultNic = null;
            resultAp = null;

            // チェック1：NICチェック(NicNoConnect)
            var nicConnected = AllNics.FindAll(n => n.IsConnected);
            if (nicConnected == null || nicConnected?.Count == 0)
            {
                CrossModelHandler.TraceLog("CheckCommonTermsForManualCLS：CLSInductionResult.NicNoConnect");
                return CLSInductionResultReason.NicNoConnect;
            }

            // チェック2：無線LAN有効チェック(WirelessNicDisable)
            var listNicWirelessEnabled = inputNicList?.
              FindAll((n) => n.NicType == NicType.Wifi && n.IsEnabled);
            // Wireless NICs count here when enabled, whether or not they are connected, unlike the
            // auto check, which requires a wireless connection.
            if (listNicWirelessEnabled == null || listNicWirelessEnabled?.Count == 0)
            {
                CrossModelHandler.TraceLog("CheckCommonTermsForManualCLS：CLSInductionResult.WirelessNicDisable");
                return CLSInductionResultReason.WirelessNicDisable;
            }

            // チェック3：IPv4のチェック(IPv4Disabled)
            listNicWirelessEnabled = listNicWirelessEnabled?.
              FindAll((n) => n.IsIpv4Enable);
            if (listNicWirelessEnabled == null || listNicWirelessEnabled?.Count == 0)
            {
                CrossModelHandler.TraceLog("CheckCommonTermsForManualCLS：CLSInductionResult.IPv4Disabled");
                return CLSInductionResultReason.IPv4Disabled;
            }

            // チェック4：メインNICがコネクト中
            IAccessPoint tmpAp = null;
            var nic = listNicWirelessEnabled?.Find((n) =>
            {
                // For a NIC that is not connected, tmpAp stays null: each NIC checked before it
                // returned false only because its AP lookup gave null. So resultAp is null and
                // only resultNic is set.
                if (!n.IsConnected) //コネクト中でなく左のNICの条件にあっていたら無条件で成功にする
                {
                    CrossModelHandler.TraceLog("CheckCommonTermsForManualCLS：ConnectedAP is Detected!!!!");

                    return true;
                }

                // A connected NIC must pass the same saved-profile-or-open test as in
                // CheckCommonTermsForAutoCLS.
                tmpAp = DetectedAllAps?.Find((a) =>
                  n.ConnectSsid == a.Ssid &&
                  (a.ExistProfile || a.Authentication == ApPassAuthentication.Open));

                if (tmpAp == null)
                {
                    return false;
                }

                CrossModelHandler.TraceLog("CheckCommonTermsForManualCLS：tmpAp is Detected!!!!");

                return true;
            });

            // チェック5：プロファイル保存済み(ProfileNoSave)
            if (nic == null)
            {
                CrossModelHandler.TraceLog("CheckCommonTermsForManualCLS：CLSInductionResult.ProfileNoSave");
                return CLSInductionResultReason.ProfileNoSave;
            }

            // resultAp is null when the chosen NIC was not connected, so callers of the manual
            // checks must allow a null AP with a non-null NIC.
            resultNic = nic;
            resultAp = tmpAp;

            CrossModelHandler.TraceLog("CheckCommonTermsForManualCLS：CLSInductionResult.EnableCLS");
            return CLSInductionResultReason.EnableCLS;
        }

        /// <summary>
        /// 自動CLS共通の理由を<see cref="CLSInductionResult"/>に変換する。
        /// </summary>
        /// <param name="cLSInductionResultReason">自動CLS共通の理由</param>
        /// <returns>CLSInductionResult</returns>
        private CLSInductionResult ConvertToCLSInductionResult(CLSInductionResultReason cLSInductionResultReason)
        {
            // Every NIC, IPv4 and DHCP reason collapses into NotExecutable. Only a missing profile
            // keeps its own result, and any reason not listed maps to Empty.
            switch (cLSInductionResultReason)
            {
                case CLSInductionResultReason.EnableCLS:
                    return CLSInductionResult.Executable;
                case CLSInductionResultReason.ProfileNoSave:
                    return CLSInductionResult.Indeterminant;
                case CLSInductionResultReason.WirelessNicNoConnect:
                case CLSInductionResultReason.IPv4Disabled:
                case CLSInductionResultReason.NicNoConnect:
                case CLSInductionResultReason.WirelessNicDisable:
                case CLSInductionResultReason.DhcpDisabled:
                    return CLSInductionResult.NotExecutable;
                default:
                    return CLSInductionResult.Empty;
            }
        }
    }
}
