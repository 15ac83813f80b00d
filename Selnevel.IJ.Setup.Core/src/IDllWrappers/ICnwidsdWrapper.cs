/*
 * Declares the printer-search calls around an IntPtr instance returned by CreateInstance.
 * SearchByIpV4 and SearchByIpV6 take a NotifyCollectionChangedEventHandler. That is the delegate
 * type of the CollectionChanged event on the ObservableCollection returned by
 * GetSearchedPrinterInfoV4 and GetSearchedPrinterInfoV6. EnumSearchPrinterInfo returns its results
 * as a List instead.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    using System.Collections.ObjectModel;
    using IntPtr = System.IntPtr;

    /// <summary>
    /// CNWIDDC.DLL
    /// </summary>
    public interface ICnwidsdWrapper
    {
        IntPtr CreateInstance();

        /// <summary>
        /// ref lets the implementation overwrite the caller's handle variable, unlike
        /// ICnwhdlWrapper.DestroyInstance, which takes its instance by value.
        /// </summary>
        void DestroyInstance(ref IntPtr instance);

        CnwidsdError OptSetting(
            IntPtr instance,
            CnwidsdSettingFlag settingFlag,
            uint settingInfo);

        CnwidsdError SetCommunityNameByFile(IntPtr instance);

        ObservableCollection<ICnwidsdPrinterInfo> GetSearchedPrinterInfoV4();

        ObservableCollection<ICnwidsdPrinterInfo> GetSearchedPrinterInfoV6();

        CnwidsdError SearchByIpV4(
            IntPtr instance,
            string ip,
            System.Collections.Specialized.NotifyCollectionChangedEventHandler eh,
            out uint count);

        CnwidsdError SearchByIpV6(
            IntPtr instance,
            string ip,
            System.Collections.Specialized.NotifyCollectionChangedEventHandler eh,
            out uint count);

        void CancelSearch(IntPtr instance);

        CnwidsdError EnumSearchPrinterInfo(
            IntPtr instance,
            out List<ICnwidsdPrinterInfo> printerInfoList);
    }
}
