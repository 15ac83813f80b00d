using Selnevel.IJ.Setup.Core.CoreObjects.Printers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Core.Factories
{
    /// <summary>
    /// プリンタ情報作成クラス
    /// </summary>
    internal static class PrinterFactory
    {
        #region メソッド

        /// <summary>
        /// 無線LAN用プリンタ情報のオブジェクトを作成する。
        /// </summary>
        /// <param name="printerInfo">プリンタ情報</param>
        /// <returns>プリンタ情報</returns>
        internal static IPrinter CreateInfraPrinter(ICnwidsdPrinterInfo printerInfo) => InfraPrinter.CreatePrinter(printerInfo);

        /// <summary>
        /// UsB用プリンタ情報のオブジェクトを作成する。
        /// </summary>
        /// <param name="deviceName">デバイス名</param>
        /// <param name="serialNumber">シリアル番号</param>
        /// <param name="portName">ポート番号</param>
        /// <returns>プリンタ情報</returns>
        internal static IPrinter CreateUsbPrinter(string deviceName, string serialNumber, string portName) => UsbPrinter.CreatePrinter(deviceName, serialNumber, portName);

        /// <summary>
        /// アドホック接続用プリンタ情報のオブジェクトを作成する。
        /// </summary>
        /// <param name="ap">アクセスポイント情報</param>
        /// <returns>プリンタ情報</returns>
        internal static IPrinter CreateClsPrinter(IAccessPoint ap) => ClsPrinter.CreatePrinter(ap);

        #endregion メソッド
    }
}
