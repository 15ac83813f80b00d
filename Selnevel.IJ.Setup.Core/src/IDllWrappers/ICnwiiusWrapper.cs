using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// CNWIIUS.DLLデータ
    /// </summary>
    public interface ICnwiiusWrapper
    {
        // USBリエナメレーション
        CnwiiusError ReenumerateUsbDevices();

        // USBデバイスリストの取得
        CnwiiusError QueryDeviceList(
            string deviceName,
            string manufacturer,
            out List<ICnwiiusConnectDeviceInfo> connectDeviceInfoList);
    }
}
