using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Core.Factories
{
    /// <summary>
    /// NIC情報を生成する。
    /// </summary>
    internal class NicFactory
    {
        /// <summary>
        /// NIC情報を生成する。
        /// </summary>
        /// <param name="nicInfo">NIC情報</param>
        /// <param name="isConnectedWiredLan">有線LAN接続時</param>
        /// <returns>NIC情報インスタンス|無線NICでない場合は null</returns>
        internal static INic CreateNic(ICnwidifIfInfo nicInfo, bool isConnectedWiredLan)
        {
            // 取得した情報が Bluetooth の場合は null
            if (nicInfo == null || (nicInfo != null && nicInfo.IsBluetooth))
            {
                // Both a missing adapter and a Bluetooth adapter give null. Callers that walk the
                // adapter list must skip null results, because a Nic is only ever built for
                // non-Bluetooth adapter info.
                return null;
            }

            // 生成して返す
            return new Nic(nicInfo, isConnectedWiredLan);
        }
    }
}
