/*
 * Runs the LAN search over a cnwidsd that answers every IPv4 search with the same five printers,
 * and collects the serial numbers reported to the callback. The same answer goes through three
 * searches. The Wi-Fi search keeps only the mode-5 printer with a model name. The wired search
 * keeps only the mode-3 printer. The combined search keeps modes 5, 3 and 6 in their order.
 * Printer 44, mode 5 with an empty model, and printer 55, mode 9, are kept by none of them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Services;
using Xunit;

namespace Services.Tests
{
    /// <summary>
    /// The printer filters of the LAN search (J19, J20): the Wi-Fi search hands on only printers
    /// in Wi-Fi infrastructure mode, the wired search only wired ones.
    /// </summary>
    public class SnmpLanSearchServiceTests
    {
        /// <summary>
        /// A plain settable implementation; Printer sets only address, serial, model and connect
        /// mode, and leaves the rest at their defaults.
        /// </summary>
        private sealed class PrinterInfo : ICnwidsdPrinterInfo
        {
            public int NicIndex { get; set; }
            public string IpAddressStr { get; set; }
            public string MacAddressStr { get; set; }
            public string SerialNumberStr { get; set; }
            public string ModelName { get; set; }
            public int DeviceType { get; set; }
            public int CurrentConnectMode { get; set; }
            public string DeviceId { get; set; }
            public string BonjourName { get; set; }
            public bool IsUnicast { get; set; }
            public bool IsSameSegment { get; set; }
        }

        /// <summary>
        /// cnwidsd answering an IPv4 broadcast search with the printers given, and IPv6 with none.
        /// </summary>
        private sealed class AnsweringCnwidsd : ICnwidsdWrapper
        {
            /// <summary>
            /// One list shared by every answer below, so the event, the count, the enumeration and
            /// the V4 collection all hold the same printers.
            /// </summary>
            private readonly List<ICnwidsdPrinterInfo> answer;

            public AnsweringCnwidsd(params ICnwidsdPrinterInfo[] answer)
            {
                this.answer = answer.ToList();
            }

            /// <summary>
            /// Any non-zero handle works; the search methods here ignore it.
            /// </summary>
            public IntPtr CreateInstance() => new IntPtr(1);

            public void DestroyInstance(ref IntPtr instance) => instance = IntPtr.Zero;

            public CnwidsdError OptSetting(IntPtr instance, CnwidsdSettingFlag settingFlag, uint settingInfo) => CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS;

            public CnwidsdError SetCommunityNameByFile(IntPtr instance) => CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS;

            /// <summary>
            /// Returns a new collection on each call, but built from the same printer objects.
            /// </summary>
            public ObservableCollection<ICnwidsdPrinterInfo> GetSearchedPrinterInfoV4() => new ObservableCollection<ICnwidsdPrinterInfo>(this.answer);

            public ObservableCollection<ICnwidsdPrinterInfo> GetSearchedPrinterInfoV6() => new ObservableCollection<ICnwidsdPrinterInfo>();

            public CnwidsdError SearchByIpV4(IntPtr instance, string ip, NotifyCollectionChangedEventHandler eh, out uint count)
            {
                // Raises the event once, with all printers in a single Add, before returning; the
                // count then equals the number of printers, five in the test.
                eh(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, this.answer));
                count = (uint)this.answer.Count;
                return CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS;
            }

            /// <summary>
            /// The IPv6 search finds nothing and raises no event, so every reported printer comes
            /// from the IPv4 answer.
            /// </summary>
            public CnwidsdError SearchByIpV6(IntPtr instance, string ip, NotifyCollectionChangedEventHandler eh, out uint count)
            {
                count = 0;
                return CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS;
            }

            /// <summary>
            /// Nothing to stop, because each search has already finished by the time it returns.
            /// </summary>
            public void CancelSearch(IntPtr instance)
            {
            }

            public CnwidsdError EnumSearchPrinterInfo(IntPtr instance, out List<ICnwidsdPrinterInfo> printerInfoList)
            {
                // Hands out the shared list itself.
                printerInfoList = this.answer;
                return CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS;
            }
        }

        private static PrinterInfo Printer(string serial, int connectMode, string model = "PX-100") => new PrinterInfo
        {
            IpAddressStr = "192.168.0." + serial.Length,
            MacAddressStr = "00:11:22:33:44:" + serial,
            SerialNumberStr = serial,
            ModelName = model,
            CurrentConnectMode = connectMode,
        };

        /// <summary>
        /// Each call builds a new service over the same cnwidsd, checks that the search returned
        /// true, and returns the serials in the order they were reported.
        /// </summary>
        private static List<string> FoundSerials(Func<SnmpLanSearchService, bool> search, AnsweringCnwidsd cnwidsd)
        {
            var found = new List<string>();
            var service = new SnmpLanSearchService(new object[] { cnwidsd }) { SearchCallBackAction = p => found.Add(p.SerialNumber) };
            Assert.True(search(service));
            return found;
        }

        [Fact]
        public void WifiAndWiredSearchesKeepOnlyPrintersOfTheirNetwork()
        {
            // Printer 44 has the same connect mode as 11 but an empty model, so the two differ
            // only in their model name.
            var cnwidsd = new AnsweringCnwidsd(
                Printer("11", 5), Printer("22", 3), Printer("33", 6), Printer("44", 5, model: string.Empty), Printer("55", 9));

            // Result blocks until the asynchronous search finishes, so the list is complete when
            // it is compared.
            Assert.Equal(new[] { "11" }, FoundSerials(s => s.SearchWifiInfraPrintersAsync().Result, cnwidsd));
            Assert.Equal(new[] { "22" }, FoundSerials(s => s.SearchWiredInfraPrintersAsync().Result, cnwidsd));
            // The combined search keeps modes 5, 3 and 6 but still leaves out 44 and 55.
            Assert.Equal(new[] { "11", "22", "33" }, FoundSerials(s => s.SearchInfraPrintersAsync().Result, cnwidsd));
        }
    }
}
