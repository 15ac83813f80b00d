using System;
using System.Runtime.InteropServices;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Net.Cnwiius.Properties {
    /// <summary>
    /// 管理されていないDLLラッパーのヘルパーメソッドが格納されているライブラリ。
    /// </summary>
    internal static class NativeMethods {

        /// <summary>
        /// CNWIIUSライブラリファイル名
        /// </summary>
        private const string CNWIIUSDLL = "x86\\cnwiius.dll";

        /// <summary>
        /// CNWIIUSライブラリファイル名(x64)
        /// </summary>
        private const string CNWIIUSDLL64 = @"x64\cnwiius6.dll";

        /// <summary>
        /// 接続機器を取得する
        /// </summary>
        /// <remarks>
        /// このメソッドで取得した情報は、CNWIIUS_ReleaseDeviceListを呼ぶまで有効
        /// </remarks>
        /// <param name="deviceName">機器名</param>
        /// <param name="manufacturer">メーカー名</param>
        /// <param name="deviceList">接続機器一覧の格納先</param>
        /// <returns><list type="Code">
        /// <item>正常に終了した場合、CNWE_OK</item>
        /// <item>メモリ確保に失敗した場合、CNWE_MEMORYERR</item>
        /// <item>引数が不正な場合、CNWE_BADARG</item>
        /// <item>パラメータがサポートされていない場合、CNWE_UNSUPPORTED</item>
        /// </list></returns>
        [DllImport(CNWIIUSDLL, EntryPoint = "CNWIIUS_QueryDeviceList", CallingConvention = CallingConvention.Cdecl)]
        public static extern CnwiiusError CNWIIUS_QueryDeviceList([MarshalAs(UnmanagedType.LPWStr)]String deviceName, [MarshalAs(UnmanagedType.LPWStr)]String manufacturer, ref IntPtr deviceList);


        /// <summary>
        /// 使用中の接続機器を解放する。
        /// </summary>
        /// <remarks>
        /// CNWIIUS_QueryDeviceListで取得した接続機器一覧を利用後に、毎回開放する。
        /// </remarks>
        /// <param name="deviceList">接続機器のリスト</param>
        /// <returns><list type="Code">
        /// <item>正常に終了した場合、CNWE_OK</item>
        /// <item>引数が不正な場合、CNWE_BADARG</item>
        /// <item>パラメータがサポートされていない場合、CNWE_UNSUPPORTED</item>
        /// </list></returns>
        [DllImport(CNWIIUSDLL, EntryPoint = "CNWIIUS_ReleaseDeviceList", CallingConvention = CallingConvention.Cdecl)]
        public static extern CnwiiusError CNWIIUS_ReleaseDeviceList(IntPtr deviceList);

        /// <summary>
        /// <c>SetupDiGetClassDevs()</c>を再実行する。
        /// </summary>
        /// <remarks>
        /// ライブラリが保持するUSB機器リスト情報を最新に更新する。
        /// </remarks>
        /// <returns>エラーコードを返却する。</returns>
        /// <seealso cref="CnwiiusError"/>
        [DllImport(CNWIIUSDLL, EntryPoint = "CNWIIUS_ReenumerateUsbDevices", CallingConvention = CallingConvention.Cdecl)]
        public static extern CnwiiusError CNWIIUS_ReenumerateUsbDevices();

        /// <summary>
        /// 接続機器を取得する
        /// </summary>
        /// <remarks>
        /// このメソッドで取得した情報は、CNWIIUS_ReleaseDeviceList64を呼ぶまで有効
        /// </remarks>
        /// <param name="deviceName">機器名</param>
        /// <param name="manufacturer">メーカー名</param>
        /// <param name="deviceList">接続機器一覧の格納先</param>
        /// <returns><list type="Code">
        /// <item>正常に終了した場合、CNWE_OK</item>
        /// <item>メモリ確保に失敗した場合、CNWE_MEMORYERR</item>
        /// <item>引数が不正な場合、CNWE_BADARG</item>
        /// <item>パラメータがサポートされていない場合、CNWE_UNSUPPORTED</item>
        /// </list></returns>
        [DllImport(CNWIIUSDLL64, EntryPoint = "CNWIIUS_QueryDeviceList", CallingConvention = CallingConvention.Cdecl)]
        public static extern CnwiiusError CNWIIUS_QueryDeviceList64([MarshalAs(UnmanagedType.LPWStr)]String deviceName, [MarshalAs(UnmanagedType.LPWStr)]String manufacturer, ref IntPtr deviceList);


        /// <summary>
        /// 使用中の接続機器を解放する。
        /// </summary>
        /// <remarks>
        /// CNWIIUS_QueryDeviceList64で取得した接続機器一覧を利用後に、毎回開放する。
        /// </remarks>
        /// <param name="deviceList">接続機器のリスト</param>
        /// <returns><list type="Code">
        /// <item>正常に終了した場合、CNWE_OK</item>
        /// <item>引数が不正な場合、CNWE_BADARG</item>
        /// <item>パラメータがサポートされていない場合、CNWE_UNSUPPORTED</item>
        /// </list></returns>
        [DllImport(CNWIIUSDLL64, EntryPoint = "CNWIIUS_ReleaseDeviceList", CallingConvention = CallingConvention.Cdecl)]
        public static extern CnwiiusError CNWIIUS_ReleaseDeviceList64(IntPtr deviceList);

        /// <summary>
        /// <c>SetupDiGetClassDevs()</c>を再実行する。
        /// </summary>
        /// <remarks>
        /// ライブラリが保持するUSB機器リスト情報を最新に更新する。
        /// </remarks>
        /// <returns>エラーコードを返却する。</returns>
        /// <seealso cref="CnwiiusError"/>
        [DllImport(CNWIIUSDLL64, EntryPoint = "CNWIIUS_ReenumerateUsbDevices", CallingConvention = CallingConvention.Cdecl)]
        public static extern CnwiiusError CNWIIUS_ReenumerateUsbDevices64();
        
    }
}
