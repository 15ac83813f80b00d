using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Provides services for SNMP LAN search.
    /// </summary>
    public class SnmpLanSearchService : ServiceBase, ISnmpLanSearchService
    {
        private readonly ICnwidsdWrapper cnwidsdWrapper;
        private readonly bool isInitializeSuccess;

        private nint v4SearchInstance = IntPtr.Zero;
        private nint v6SearchInstance = IntPtr.Zero;

        private List<IPrinter> detectedPrinters = [];

        /// <summary>
        /// Initializes a new instance of the <see cref="SnmpLanSearchService"/> class with collection of DLL wrappers.
        /// </summary>
        /// <param name="dllWrapperList">The collection of DLL wrappers.</param>
        public SnmpLanSearchService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            this.cnwidsdWrapper = LoggerFactory.CreateAutoLogger<ICnwidsdWrapper>(
                dllWrapperList.FirstOrDefault(w => w is ICnwidsdWrapper) as ICnwidsdWrapper);
            if (this.cnwidsdWrapper is null)
            {
                this.isInitializeSuccess = false;
                return;
            }

            this.isInitializeSuccess = this.InitializeCnwidsdWrapper();
        }

        /// <summary>
        /// Gets or sets the callback action to execute when searching printer.
        /// </summary>
        public Action<IPrinter> SearchCallBackAction { get; set; }

        /// <summary>
        /// Searches infrastructure printers by SNMP Search by default communities.
        /// </summary>
        /// <returns>True if the search is successful, false otherwise.</returns>
        public async Task<bool> SearchInfraPrintersAsync()
        {
            return await this.SearchPrintersAsync(this.SearchCallBackAll).ConfigureAwait(false);
        }

        /// <summary>
        /// Searches wifi infrastructure printers by SNMP Search by default communities.
        /// </summary>
        /// <returns>True if the search is successful, false otherwise.</returns>
        public async Task<bool> SearchWifiInfraPrintersAsync()
        {
            return await this.SearchPrintersAsync(this.SearchCallBackWifi).ConfigureAwait(false);
        }

        /// <summary>
        /// Searches wired infrastructure printers by SNMP Search by default communities.
        /// </summary>
        /// <returns>True if the search is successful, false otherwise.</returns>
        public async Task<bool> SearchWiredInfraPrintersAsync()
        {
            return await this.SearchPrintersAsync(this.SearchCallBackWired).ConfigureAwait(false);
        }

        /// <summary>
        /// Searches for the target Wi-Fi LAN printer based on the given parameters.
        /// </summary>
        /// <param name="printer">Printer to be acquired.</param>
        /// <param name="filter">Conditional expression for printer determination</param>
        /// <returns>The search result of the expected printer is true, otherwise false.</returns>
        /// <exception cref="ArgumentNullException">Thrown when printer is null.</exception>
        public bool SearchTargetWifiLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter)
        {
            return this.SearchTargetNetworkPrinter(ref printer, filter, this.SearchWifiInfraPrintersAsync);
        }

        /// <summary>
        /// Searches for the target Wired LAN printer based on the given parameters.
        /// </summary>
        /// <param name="printer">Printer to be acquired.</param>
        /// <param name="filter">Conditional expression for printer determination</param>
        /// <returns>The search result of the expected printer is true, otherwise false.</returns>
        /// <exception cref="ArgumentNullException">Thrown when printer is null.</exception>
        public bool SearchTargetWiredLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter)
        {
            return this.SearchTargetNetworkPrinter(ref printer, filter, this.SearchWiredInfraPrintersAsync);
        }

        /// <summary>
        /// Searches the printer by ip.
        /// </summary>
        /// <param name="ipAddress">IP address to search.</param>
        /// <returns>Printer of corresponding IP address.</returns>
        /// <exception cref="ArgumentNullException">ipAddress Should not be null.</exception>
        public IPrinter SearchInfraPrinterByIp(IPAddress ipAddress)
        {
            if (ipAddress is null)
            {
                throw new ArgumentNullException(nameof(ipAddress));
            }

            this.detectedPrinters.Clear();

            if (ipAddress.AddressFamily == AddressFamily.InterNetwork)
            {
                this.SearchByIpV4WithCallBack(ipAddress.ToString(), this.SearchCallBackAll);
            }
            else if (ipAddress.AddressFamily == AddressFamily.InterNetworkV6)
            {
                this.SearchByIpV6WithCallBack(ipAddress.ToString(), this.SearchCallBackAll);
            }
            else
            {
                return null;
            }

            return this.detectedPrinters.FirstOrDefault();
        }

        /// <summary>
        /// Searches the printer by host.
        /// </summary>
        /// <param name="hostName">hostName to search.</param>
        /// <returns>Printer of corresponding host.</returns>
        /// <exception cref="ArgumentNullException">hostName Should not be null.</exception>
        public IPrinter SearchInfraPrinterByHost(string hostName)
        {
            if (hostName is null)
            {
                throw new ArgumentNullException(nameof(hostName));
            }

            IPHostEntry entry;

            try
            {
                entry = Dns.GetHostEntry(hostName);
            }
            catch (Exception e)
            {
                CrossModelHandler.TraceLog(string.Format(
                    CultureInfo.InvariantCulture,
                    "Dns.GetHostEntry is Error: {0}.",
                    e.Message));
                return null;
            }

            if (entry is null)
            {
                return null;
            }

            foreach (var ip in entry.AddressList)
            {
                IPrinter printer = this.SearchInfraPrinterByIp(ip);
                if (printer is not null)
                {
                    return printer;
                }
            }

            return null;
        }

        /// <summary>
        /// Executes Terminate process as DLL wrapper.
        /// </summary>
        public override void Terminate()
        {
            if (this.isInitializeSuccess)
            {
                this.cnwidsdWrapper.DestroyInstance(ref this.v4SearchInstance);
                this.cnwidsdWrapper.DestroyInstance(ref this.v6SearchInstance);
            }

            base.Terminate();
        }

        /// <summary>
        /// Initializes CNWIDSD DLL wrapper.
        /// </summary>
        /// <returns>The initialize result.</returns>
        private bool InitializeCnwidsdWrapper()
        {
            if (this.cnwidsdWrapper is null)
            {
                return false;
            }

            this.v4SearchInstance = this.cnwidsdWrapper.CreateInstance();
            this.v6SearchInstance = this.cnwidsdWrapper.CreateInstance();

            return this.InitializeInstance(ref this.v4SearchInstance) && this.InitializeInstance(ref this.v6SearchInstance);
        }

        /// <summary>
        /// Initializes instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <returns>The initialize result.</returns>
        private bool InitializeInstance(ref nint instance)
        {
            if (instance == IntPtr.Zero)
            {
                return false;
            }

            if (this.cnwidsdWrapper.SetCommunityNameByFile(instance) != CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            return true;
        }

        private async Task<bool> SearchPrintersAsync(NotifyCollectionChangedEventHandler searchCallBack)
        {
            if (!this.isInitializeSuccess)
            {
                return false;
            }

            var v4SearchTask = Task.Run(() => this.SearchByIpV4WithCallBack(null, searchCallBack));
            var v6SearchTask = Task.Run(() => this.SearchByIpV6WithCallBack(null, searchCallBack));

            await Task.WhenAll(v4SearchTask, v6SearchTask).ConfigureAwait(false);

            return v4SearchTask.Result || v6SearchTask.Result;
        }

        private bool SearchByIpV4WithCallBack(string ipv4Address, NotifyCollectionChangedEventHandler callBack)
        {
            if (!this.isInitializeSuccess)
            {
                return false;
            }

            return this.cnwidsdWrapper.SearchByIpV4(v4SearchInstance, ipv4Address, callBack, out _) == CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS;
        }

        private bool SearchByIpV6WithCallBack(string ipv6Address, NotifyCollectionChangedEventHandler callBack)
        {
            if (!this.isInitializeSuccess)
            {
                return false;
            }

            return this.cnwidsdWrapper.SearchByIpV6(v6SearchInstance, ipv6Address, callBack, out _) == CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS;
        }

        private void SearchCallBack(NotifyCollectionChangedEventArgs e, Func<IPrinter, bool> filter)
        {
            if (e is not null && NotifyCollectionChangedAction.Add == e.Action)
            {
                foreach (object item in e.NewItems)
                {
                    if (item is not ICnwidsdPrinterInfo printerInfo)
                    {
                        continue;
                    }

                    IPrinter printViewObject = PrinterFactory.CreateInfraPrinter(printerInfo);

                    if (filter.Invoke(printViewObject))
                    {
                        this.SearchCallBackAction?.Invoke(printViewObject);
                        this.detectedPrinters.Add(printViewObject);
                    }
                }
            }
        }

        private void SearchCallBackAll(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.SearchCallBack(e, (p) => p is IInfraPrinter);
        }

        private void SearchCallBackWifi(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.SearchCallBack(e, (p) => p is IWifiInfraPrinter);
        }

        private void SearchCallBackWired(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.SearchCallBack(e, (p) => p is IWiredInfraPrinter);
        }

        private bool SearchTargetNetworkPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter, Func<Task<bool>> search)
        {
            if (printer is null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            // The list is emptied before the search starts, so that no answer of it is cleared away.
            this.detectedPrinters.Clear();

            Task<bool> searchTask = search();

            bool isCompleted;
            do
            {
                // Read before the list: the printers that answered last are looked at once more
                // after the search has ended.
                isCompleted = searchTask.IsCompleted;
                var detectedPrinterList = new List<IPrinter>(this.detectedPrinters);
                foreach (IPrinter newPrinter in detectedPrinterList)
                {
                    if (printer.IsSamePrinter(newPrinter))
                    {
                        if (filter is null || filter((newPrinter as IInfraPrinter)))
                        {
                            printer = newPrinter;
                            return true;
                        }
                    }
                }

                Thread.Sleep(10);
            }
            while (!isCompleted);

            return false;
        }
    }
}
