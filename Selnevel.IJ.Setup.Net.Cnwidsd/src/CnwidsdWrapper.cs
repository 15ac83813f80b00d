namespace Selnevel.IJ.Setup.Net.Cnwidsd
{
    using System;
    using System.Collections.Specialized;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Net.Cnwidsd.Properties;

    /// <summary>
    /// cnwidsd dll wrapper class.
    /// </summary>
    public class CnwidsdWrapper : DllWrapperBase, ICnwidsdWrapper
    {
        #region variable

        /// <summary>
        /// Fixed at construction, so every search made through this instance applies the same
        /// device-type filter.
        /// </summary>
        private readonly PrinterSearchType printerSearchType;

        /// <summary>
        /// IPv4 and IPv6 results are kept in separate collections, each filled only by its own
        /// search callback, so one search never mixes with the other's results.
        /// </summary>
        private readonly ObservableCollection<ICnwidsdPrinterInfo> searchedPrinterInfoStoreV4 = new ObservableCollection<ICnwidsdPrinterInfo>();
        private readonly ObservableCollection<ICnwidsdPrinterInfo> searchedPrinterInfoStoreV6 = new ObservableCollection<ICnwidsdPrinterInfo>();

        /// <summary>
        /// Each store has its own lock, so an IPv4 callback and an IPv6 callback do not block each
        /// other.
        /// </summary>
        private readonly object syncObjectV4 = new object();
        private readonly object syncObjectV6 = new object();
        #endregion

        #region init
        /// <summary>
        /// Initializes a new instance of the <see cref="CnwidsdWrapper"/> class.
        /// </summary>
        /// <param name="objectArgs">
        /// constructor argument.
        /// </param>
        public CnwidsdWrapper(object[] objectArgs)
        {
            // The first argument that is a PrinterSearchType wins; if none is passed,
            // GetValueOrDefault yields 0, which is Unlimited, so no filtering is applied.
            this.printerSearchType = (objectArgs.FirstOrDefault(obj => obj is PrinterSearchType) as PrinterSearchType?).GetValueOrDefault();
        }
        #endregion

        #region public method
        /// <summary>
        /// Create instance.
        /// </summary>
        /// <returns>
        /// instance.
        /// </returns>
        public IntPtr CreateInstance()
        {
            // Both branches call the same native entry point, but from a different DLL; the
            // process bitness picks the DLL that matches it.
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.CNWNSCH_CreateInstance64();
            }
            else
            {
                return NativeMethods.CNWNSCH_CreateInstance();
            }
        }

        /// <summary>
        /// Destroy instance.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        public void DestroyInstance(ref IntPtr instance)
        {
            // The handle must be destroyed by the same DLL that created it, which holds because
            // both calls choose by the same Is64BitProcess test.
            if (Environment.Is64BitProcess)
            {
                NativeMethods.CNWNSCH_DestroyInstance64(instance);
            }
            else
            {
                NativeMethods.CNWNSCH_DestroyInstance(instance);
            }
        }

        /// <summary>
        /// Option setting.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        /// <param name="settingFlag">
        /// setting flag.
        /// </param>
        /// <param name="settingInfo">
        /// setting info.
        /// </param>
        /// <returns>
        /// error flag.
        /// </returns>
        public CnwidsdError OptSetting(IntPtr instance, CnwidsdSettingFlag settingFlag, uint settingInfo)
        {
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.CNWNSCH_OptSetting64(instance, settingFlag, settingInfo);
            }
            else
            {
                return NativeMethods.CNWNSCH_OptSetting(instance, settingFlag, settingInfo);
            }
        }

        /// <summary>
        /// Set community name by file.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        /// <returns>
        /// error flag.
        /// </returns>
        public CnwidsdError SetCommunityNameByFile(IntPtr instance)
        {
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.CNWNSCH_SetCommunityNameByFile64(instance);
            }
            else
            {
                return NativeMethods.CNWNSCH_SetCommunityNameByFile(instance);
            }
        }

        /// <summary>
        /// Get searched printer info v4.
        /// </summary>
        /// <returns>
        /// searched printer info.
        /// </returns>
        public ObservableCollection<ICnwidsdPrinterInfo> GetSearchedPrinterInfoV4()
        {
            // Returns the live collection, not a copy: results stay across searches, and callers
            // see later additions.
            return this.searchedPrinterInfoStoreV4;
        }

        /// <summary>
        /// Get searched printer info v6.
        /// </summary>
        /// <returns>
        /// searched printer info.
        /// </returns>
        public ObservableCollection<ICnwidsdPrinterInfo> GetSearchedPrinterInfoV6()
        {
            return this.searchedPrinterInfoStoreV6;
        }

        /// <summary>
        /// Search by ip v4.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        /// <param name="ip">
        /// ip address.
        /// </param>
        /// <param name="eh">
        /// event handler.
        /// </param>
        /// <param name="count">
        /// count of searched printer.
        /// </param>
        /// <returns>
        /// error flag.
        /// </returns>
        public CnwidsdError SearchByIpV4(IntPtr instance, string ip, NotifyCollectionChangedEventHandler eh, out uint count)
        {
            CnwidsdMethods.SearchCallback callback = null;
            if (eh != null)
            {
                // The handler is attached only for the length of the native call, so it sees only
                // the additions made by this search.
                this.GetSearchedPrinterInfoV4().CollectionChanged += eh;
                // Without a handler the native search is given a null callback, so nothing is
                // added to the store and the returned count is just the store's existing size.
                callback = new CnwidsdMethods.SearchCallback(this.SearchNotificationV4);
            }

            CnwidsdError result = CnwidsdError.CNWNSCH_ERROR_CODE_OTHER;
            if (Environment.Is64BitProcess)
            {
                // The callback runs from inside this call, so the delegate stays referenced by the
                // local variable until the call returns.
                result = NativeMethods.CNWNSCH_Search64(instance, ip, callback, IntPtr.Zero);
            }
            else
            {
                result = NativeMethods.CNWNSCH_Search(instance, ip, callback, IntPtr.Zero);
            }

            if (eh != null)
            {
                // Detached once the search returns, so a handler passed in one call is not raised
                // by a later search.
                this.GetSearchedPrinterInfoV4().CollectionChanged -= eh;
            }

            // Negative codes are failures; a non-negative code other than SUCCESS is still
            // reported as SUCCESS below.
            if (result < 0)
            {
                count = 0;
                return result;
            }

            // The count covers everything in the store, including printers kept from earlier
            // searches, not only those found by this call.
            count = (uint)this.GetSearchedPrinterInfoV4().Count;
            return CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// Search by ip v6.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        /// <param name="ip">
        /// ip address.
        /// </param>
        /// <param name="eh">
        /// event handler.
        /// </param>
        /// <param name="count">
        /// count of searched printer.
        /// </param>
        /// <returns>
        /// error flag.
        /// </returns>
        public CnwidsdError SearchByIpV6(IntPtr instance, string ip, NotifyCollectionChangedEventHandler eh, out uint count)
        {
            CnwidsdMethods.SearchCallback callback = null;
            if (eh != null)
            {
                this.GetSearchedPrinterInfoV6().CollectionChanged += eh;
                callback = new CnwidsdMethods.SearchCallback(this.SearchNotificationV6);
            }

            CnwidsdError result = CnwidsdError.CNWNSCH_ERROR_CODE_OTHER;
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWNSCH_SearchByIpv664(instance, ip, callback, IntPtr.Zero);
            }
            else
            {
                result = NativeMethods.CNWNSCH_SearchByIpv6(instance, ip, callback, IntPtr.Zero);
            }

            if (eh != null)
            {
                this.GetSearchedPrinterInfoV6().CollectionChanged -= eh;
            }

            // As with IPv4, a negative code is a failure.
            if (result < 0)
            {
                count = 0;
                return result;
            }

            // As with IPv4, the count includes entries left in the store by earlier searches.
            count = (uint)this.GetSearchedPrinterInfoV6().Count;
            return CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// Cancel search.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        public void CancelSearch(IntPtr instance)
        {
            if (Environment.Is64BitProcess)
            {
                NativeMethods.CNWNSCH_CancelSearch64(instance);
            }
            else
            {
                NativeMethods.CNWNSCH_CancelSearch(instance);
            }
        }

        /// <summary>
        /// Enum search printer info.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        /// <param name="printerInfoList">
        /// searched printer info list.
        /// </param>
        /// <returns>
        /// error flag.
        /// </returns>
        public CnwidsdError EnumSearchPrinterInfo(IntPtr instance, out List<ICnwidsdPrinterInfo> printerInfoList)
        {
            // Starts at zero so the finally block's FreeHGlobal does nothing if the method returns
            // before allocating.
            IntPtr ptParam = IntPtr.Zero;
            try
            {
                printerInfoList = new List<ICnwidsdPrinterInfo>();

                uint size = 0;
                CnwidsdError retVal;
                if (Environment.Is64BitProcess)
                {
                    // First call passes no buffer, only to learn the size the list needs through
                    // size.
                    retVal = NativeMethods.CNWNSCH_EnumSearchInfo64(instance, IntPtr.Zero, ref size);
                }
                else
                {
                    retVal = NativeMethods.CNWNSCH_EnumSearchInfo(instance, IntPtr.Zero, ref size);
                }

                // Only MEMORY (the buffer is too small) with a nonzero size means there are
                // results to fetch; otherwise the first call's code is returned with an empty list.
                if (retVal != CnwidsdError.CNWNSCH_ERROR_CODE_MEMORY || size == 0)
                {
                    return retVal;
                }

                // Size is a byte count; a value above int.MaxValue would wrap when cast to int.
                ptParam = Marshal.AllocHGlobal((int)size);

                if (Environment.Is64BitProcess)
                {
                    retVal = NativeMethods.CNWNSCH_EnumSearchInfo64(instance, ptParam, ref size);
                }
                else
                {
                    retVal = NativeMethods.CNWNSCH_EnumSearchInfo(instance, ptParam, ref size);
                }

                if (retVal != CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS)
                {
                    return retVal;
                }

                Type structType = typeof(CnwidsdMethods.TagSearchPrinterInfo);

                // The number of records is the byte size divided by the managed struct size, e.g.
                // 4 records of S bytes give 4*S bytes; any leftover bytes are ignored.
                uint structCount = (uint)(size / (ulong)Marshal.SizeOf(structType));
                CnwidsdMethods.TagSearchPrinterInfo[] wkPrinterInfo = new CnwidsdMethods.TagSearchPrinterInfo[structCount];

                // Walking the buffer through a 64-bit integer keeps the address arithmetic correct
                // in both 32- and 64-bit processes.
                long wkParam = ptParam.ToInt64();
                int wkStructSize = Marshal.SizeOf(structType);

                for (int i = 0; i < structCount; i++)
                {
                    wkPrinterInfo[i] = (CnwidsdMethods.TagSearchPrinterInfo)Marshal.PtrToStructure(new IntPtr(wkParam), structType);
                    wkParam += wkStructSize;

                    printerInfoList.Add(ConvertSearchPrinterInfo(wkPrinterInfo[i]));
                }

                return CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS;
            }
            catch (ArgumentException)
            {
                // A marshalling failure gives an empty list, not a partial one.
                printerInfoList = new List<ICnwidsdPrinterInfo>();
                return CnwidsdError.CNWNSCH_ERROR_CODE_OTHER;
            }
            finally
            {
                Marshal.FreeHGlobal(ptParam);
            }
        }

        /// <summary>
        /// Search notification v4.
        /// </summary>
        /// <param name="arg">
        /// argument.
        /// </param>
        /// <param name="printerInfo">
        /// printer info.
        /// </param>
        private void SearchNotificationV4(IntPtr arg, ref CnwidsdMethods.TagSearchPrinterInfo printerInfo)
        {
            // The lock serialises additions to the store, so callbacks arriving on different
            // threads do not interleave when calling Add.
            lock (syncObjectV4)
            {
                if (this.IsAddPrinterList(printerInfo))
                {
                    // The add happens inside the lock, so CollectionChanged handlers are also
                    // raised while the lock is held.
                    this.GetSearchedPrinterInfoV4().Add(ConvertSearchPrinterInfo(printerInfo));
                }
            }
        }

        /// <summary>
        /// Search notification v6.
        /// </summary>
        /// <param name="arg">
        /// argument.
        /// </param>
        /// <param name="printerInfo">
        /// printer info.
        /// </param>
        private void SearchNotificationV6(IntPtr arg, ref CnwidsdMethods.TagSearchPrinterInfo printerInfo)
        {
            lock (syncObjectV6)
            {
                if (this.IsAddPrinterList(printerInfo))
                {
                    this.GetSearchedPrinterInfoV6().Add(ConvertSearchPrinterInfo(printerInfo));
                }
            }
        }

        /// <summary>
        /// Whether to add searched printer info.
        /// </summary>
        /// <param name="printerInfo">
        /// searched printer info.
        /// </param>
        /// <returns>
        /// whether to add.
        /// </returns>
        private bool IsAddPrinterList(CnwidsdMethods.TagSearchPrinterInfo printerInfo)
        {
            // The filter depends only on DeviceType; every other field of the record is ignored.
            switch (this.printerSearchType)
            {
                case PrinterSearchType.IJOnly:
                    if (IsIJPrinter(printerInfo))
                    {
                        return true;
                    }

                    break;

                case PrinterSearchType.EPOnly:
                    if (IsEPPrinter(printerInfo))
                    {
                        return true;
                    }

                    break;

                case PrinterSearchType.IJEP:
                    if (IsIJPrinter(printerInfo) || IsEPPrinter(printerInfo))
                    {
                        return true;
                    }

                    break;
                // Unlimited, or any value outside the enum, keeps every device whatever its type.
                default:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Whether the searched printer is an IJ printer.
        /// </summary>
        /// <param name="printerInfo">
        /// printer info.
        /// </param>
        /// <returns>
        /// whether the searched printer is an IJ printer.
        /// </returns>
        private static bool IsIJPrinter(CnwidsdMethods.TagSearchPrinterInfo printerInfo)
        {
            // Compared with the raw DeviceType value from the native record.
            const int IJ_DEVICE_TYPE_PRINTER = 0x04;

            if (printerInfo.DeviceType == IJ_DEVICE_TYPE_PRINTER)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Whether the searched printer is an EP printer.
        /// </summary>
        /// <param name="printerInfo">
        /// printer info.
        /// </param>
        /// <returns>
        /// whether the searched printer is an EP printer.
        /// </returns>
        private static bool IsEPPrinter(CnwidsdMethods.TagSearchPrinterInfo printerInfo)
        {
            // A separate value from the IJ type, so a single record never matches both checks.
            const int EP_DEVICE_TYPE_PRINTER = 0x03;

            if (printerInfo.DeviceType == EP_DEVICE_TYPE_PRINTER)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Convert searched printer info class.
        /// </summary>
        /// <param name="printerInfo">
        /// searched printer info.
        /// </param>
        /// <returns>
        /// converted printer info class.
        /// </returns>
        private static CnwidsdPrinterInfo ConvertSearchPrinterInfo(CnwidsdMethods.TagSearchPrinterInfo printerInfo)
        {
            // Copies the marshalled struct into a managed object, so a result does not depend on
            // the native record after the callback returns.
            return new CnwidsdPrinterInfo()
                {
                    NicIndex = printerInfo.NicIndex,
                    IpAddressStr = printerInfo.IpAddressStr,
                    MacAddressStr = printerInfo.MacAddressStr,
                    SerialNumberStr = printerInfo.SerialNumberStr,
                    ModelName = printerInfo.ModelName,
                    DeviceType = printerInfo.DeviceType,
                    CurrentConnectMode = printerInfo.CurrentConnectMode,
                    DeviceId = printerInfo.DeviceId,
                    BonjourName = printerInfo.BonjourName,
                    IsUnicast = printerInfo.IsUnicast,
                    IsSameSegment = printerInfo.IsSameSegment
                };
        }
        #endregion
    }
}
