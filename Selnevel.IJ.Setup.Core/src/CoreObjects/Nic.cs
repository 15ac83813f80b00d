/*
 * Turns a native interface record into a fixed INic snapshot, classifying it as Wifi or wired and
 * deriving its enabled and connected flags. The wired connection state is not taken from the
 * record and must be supplied by the caller.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreObjects
{
    /// <summary>
    /// NIC情報
    /// </summary>
    internal class Nic : INic
    {
        #region コンストラクタ


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="nicInfo">Nic情報Info</param>
        /// <param name="isConnectedWiredLan">有線LAN利用中か</param>
        public Nic(ICnwidifIfInfo nicInfo, bool isConnectedWiredLan)
        {
            NicType = nicInfo.IsWlan ? NicType.Wifi : NicType.Wired;
            NicIndex = nicInfo.IfIndex;
            IsConnectedWlan = nicInfo.IsConnectWlan;
            // IPv4 counts as enabled only when the interface itself is also enabled.
            IsIpv4Enable = nicInfo.IsIpv4Enable && nicInfo.IsEnable;
            IsDhcpEnable = nicInfo.IsDhcpv4Enable;

            // A Wifi adapter reports its own link state. For wired adapters the caller's
            // isConnectedWiredLan flag is used instead, and IsConnectWlan does not affect
            // IsConnected.
            if (NicType == NicType.Wifi)
            {
                IsConnected = IsConnectedWlan;
            }
            else
            {
                IsConnected = isConnectedWiredLan;
            }

            // A Wifi adapter also needs IsPowerOnWlan to be true to count as enabled.
            if (NicType == NicType.Wifi)
            {
                IsEnabled = nicInfo.IsEnable && nicInfo.IsPowerOnWlan;
            }
            else
            {
                IsEnabled = nicInfo.IsEnable;
            }

            // ConnectSsid is read for any connected NIC, including a wired one, and stays null
            // otherwise. AccessPoint compares this value with its own SSID.
            if (IsConnected)
            {
                ConnectSsid = nicInfo.ConnectSsidStr;
            }
        }
        #endregion

        #region 公開メソッド

        #region INic実装

        /// <summary>
        /// NIC種別
        /// </summary>
        public NicType NicType { get; }

        /// <summary>
        /// 有効か?
        /// </summary>
        public bool IsEnabled { get; }


        /// <summary>
        /// NICインデックス
        /// </summary>
        public uint NicIndex { get; }

        /// <summary>
        /// 自NICの接続状態
        /// </summary>
        public bool IsConnected { get; }

        /// <summary>
        /// Wifi アダプター<see cref="NicType"/>が<see cref="NicType.Wifi"/>のときのみ有効。
        /// </summary>
        public bool IsConnectedWlan { get; }

        /// <summary>
        /// IPv4有効
        /// </summary>
        public bool IsIpv4Enable { get; }

        /// <summary>
        /// DHCP有効
        /// </summary>
        public bool IsDhcpEnable { get; }

        /// <summary>
        /// 接続中のSSID Wifi アダプター<see cref="NicType"/>が<see cref="NicType.Wifi"/>のときのみ有効。
        /// </summary>
        public string ConnectSsid { get; }

        public override string ToString() => $"{NicType}:{NicIndex}";
        #endregion

        #endregion

    }
}
