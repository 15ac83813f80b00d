namespace Selnevel.IJ.Setup.Net.Cnwidsd.Properties
{
    using System;
    using System.Runtime.InteropServices;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// Each export is declared twice: once from the x86 DLL and once from the x64 DLL. The wrapper
    /// picks the pair at run time, so neither DLL is loaded until a call through it is made.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Relative paths, so each DLL is found under an x86 or x64 subfolder of the DLL search
        /// path; the two file names differ.
        /// </summary>
        private const string CNWIDSDDLL = "x86\\cnwidsd.dll";
        /// <summary>
        /// The 64-bit declarations use the same entry-point names with a 64 suffix on the managed
        /// name, set through EntryPoint.
        /// </summary>
        private const string CNWIDSDDLL64 = "x64\\cnwidsd6.dll";

        #region x86
        /// <summary>
        /// Create instance.
        /// </summary>
        /// <returns>
        /// instance.
        /// </returns>
        [DllImport(CNWIDSDDLL, EntryPoint = "CNWNSCH_CreateInstance", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CNWNSCH_CreateInstance();

        /// <summary>
        /// Destroy instance.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        [DllImport(CNWIDSDDLL, EntryPoint = "CNWNSCH_DestroyInstance", CallingConvention = CallingConvention.StdCall)]
        public static extern void CNWNSCH_DestroyInstance(IntPtr instance);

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
        [DllImport(CNWIDSDDLL, EntryPoint = "CNWNSCH_OptSetting", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidsdError CNWNSCH_OptSetting(IntPtr instance, CnwidsdSettingFlag settingFlag, uint settingInfo);

        /// <summary>
        /// Set community name by file.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        /// <returns>
        /// error flag.
        /// </returns>
        [DllImport(CNWIDSDDLL, EntryPoint = "CNWNSCH_SetCommunityNameByFile", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidsdError CNWNSCH_SetCommunityNameByFile(IntPtr instance);

        /// <summary>
        /// Search.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        /// <param name="ipv4Address">
        /// ip v4 address.
        /// </param>
        /// <param name="callback">
        /// call back method.
        /// </param>
        /// <param name="arg">
        /// argument.
        /// </param>
        /// <returns>
        /// error flag.
        /// </returns>
        [DllImport(CNWIDSDDLL, EntryPoint = "CNWNSCH_Search", CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern CnwidsdError CNWNSCH_Search(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string ipv4Address, [MarshalAs(UnmanagedType.FunctionPtr)] CnwidsdMethods.SearchCallback callback, IntPtr arg);

        /// <summary>
        /// Search by ip v6 protocol.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        /// <param name="ipv6Address">
        /// ip v6 address.
        /// </param>
        /// <param name="callback">
        /// call back method.
        /// </param>
        /// <param name="arg">
        /// argument.
        /// </param>
        /// <returns>
        /// error flag.
        /// </returns>
        [DllImport(CNWIDSDDLL, EntryPoint = "CNWNSCH_SearchByIpv6", CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern CnwidsdError CNWNSCH_SearchByIpv6(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string ipv6Address, [MarshalAs(UnmanagedType.FunctionPtr)] CnwidsdMethods.SearchCallback callback, IntPtr arg);

        /// <summary>
        /// Cancel search.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        [DllImport(CNWIDSDDLL, EntryPoint = "CNWNSCH_CancelSearch", CallingConvention = CallingConvention.StdCall)]
        public static extern void CNWNSCH_CancelSearch(IntPtr instance);

        /// <summary>
        /// Eculate search infomation.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        /// <param name="searchPrinterInfoList">
        /// searched printer info list.
        /// </param>
        /// <param name="ioSize">
        /// size of list.
        /// </param>
        /// <returns>
        /// error flag.
        /// </returns>
        [DllImport(CNWIDSDDLL, EntryPoint = "CNWNSCH_EnumSearchInfo", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidsdError CNWNSCH_EnumSearchInfo(IntPtr instance, IntPtr searchPrinterInfoList, ref uint ioSize);
        #endregion

        #region x64
        /// <summary>
        /// Create instance.
        /// </summary>
        /// <returns>
        /// instance.
        /// </returns>
        [DllImport(CNWIDSDDLL64, EntryPoint = "CNWNSCH_CreateInstance", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CNWNSCH_CreateInstance64();

        /// <summary>
        /// Destroy instance.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        [DllImport(CNWIDSDDLL64, EntryPoint = "CNWNSCH_DestroyInstance", CallingConvention = CallingConvention.StdCall)]
        public static extern void CNWNSCH_DestroyInstance64(IntPtr instance);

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
        [DllImport(CNWIDSDDLL64, EntryPoint = "CNWNSCH_OptSetting", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidsdError CNWNSCH_OptSetting64(IntPtr instance, CnwidsdSettingFlag settingFlag, uint settingInfo);

        /// <summary>
        /// Set community name by file.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        /// <returns>
        /// error flag.
        /// </returns>
        [DllImport(CNWIDSDDLL64, EntryPoint = "CNWNSCH_SetCommunityNameByFile", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidsdError CNWNSCH_SetCommunityNameByFile64(IntPtr instance);

        /// <summary>
        /// Search.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        /// <param name="ipv4Address">
        /// ip v4 address.
        /// </param>
        /// <param name="callback">
        /// call back method.
        /// </param>
        /// <param name="arg">
        /// argument.
        /// </param>
        /// <returns>
        /// error flag.
        /// </returns>
        [DllImport(CNWIDSDDLL64, EntryPoint = "CNWNSCH_Search", CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern CnwidsdError CNWNSCH_Search64(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string ipv4Address, [MarshalAs(UnmanagedType.FunctionPtr)] CnwidsdMethods.SearchCallback callback, IntPtr arg);

        /// <summary>
        /// Search by ip v6 protocol.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        /// <param name="ipv6Address">
        /// ip v6 address.
        /// </param>
        /// <param name="callback">
        /// call back method.
        /// </param>
        /// <param name="arg">
        /// argument.
        /// </param>
        /// <returns>
        /// error flag.
        /// </returns>
        [DllImport(CNWIDSDDLL64, EntryPoint = "CNWNSCH_SearchByIpv6", CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern CnwidsdError CNWNSCH_SearchByIpv664(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string ipv6Address, [MarshalAs(UnmanagedType.FunctionPtr)] CnwidsdMethods.SearchCallback callback, IntPtr arg);

        /// <summary>
        /// Cancel search.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        [DllImport(CNWIDSDDLL64, EntryPoint = "CNWNSCH_CancelSearch", CallingConvention = CallingConvention.StdCall)]
        public static extern void CNWNSCH_CancelSearch64(IntPtr instance);

        /// <summary>
        /// Eculate search infomation.
        /// </summary>
        /// <param name="instance">
        /// instance.
        /// </param>
        /// <param name="searchPrinterInfoList">
        /// searched printer info list.
        /// </param>
        /// <param name="ioSize">
        /// size of list.
        /// </param>
        /// <returns>
        /// error flag.
        /// </returns>
        [DllImport(CNWIDSDDLL64, EntryPoint = "CNWNSCH_EnumSearchInfo", CallingConvention = CallingConvention.StdCall)]
        public static extern CnwidsdError CNWNSCH_EnumSearchInfo64(IntPtr instance, IntPtr searchPrinterInfoList, ref uint ioSize);
        #endregion
    }
}
