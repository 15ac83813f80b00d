/*
 * Bridges managed callers to the native USB device library, choosing the 64-bit or 32-bit import
 * on every call from Environment.Is64BitProcess. QueryDeviceList asks the library for a native
 * device list filtered by device name and manufacturer, copies it into managed
 * CnwiiusConnectDeviceInfo objects through ConvertCnwiiusConnectDeviceInfo, then hands the native
 * list back for release. The native data is two levels of linked lists: devices chained by
 * PtrNext, each with its own PtrNext-chained interface list, read through the structs in
 * CnwiiusMethods. Copying must finish before the release call, since the native list is documented
 * as valid only until then.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Net.Cnwiius.Properties;

namespace Selnevel.IJ.Setup.Net.Cnwiius {
#pragma warning disable 1591
    /// <summary>
    /// CNWIIUSライブラリとのブリッジクラス。
    /// </summary>
    public class CnwiiusWrapper : DllWrapperBase, ICnwiiusWrapper {
        /// <summary>
        /// Returns the native error code as is; a failure is reported only through the return
        /// value, not as an exception.
        /// </summary>
        public CnwiiusError ReenumerateUsbDevices() {
            return Environment.Is64BitProcess
                    ? NativeMethods.CNWIIUS_ReenumerateUsbDevices64()
                    : NativeMethods.CNWIIUS_ReenumerateUsbDevices();
        }

        public CnwiiusError QueryDeviceList(String deviceName, String manufacturer, out List<ICnwiiusConnectDeviceInfo> connectDeviceInfoList) {
            // Starts at IntPtr.Zero so that a call which reports success but leaves the pointer
            // unset is caught by the check below.
            var connectedDeviceList = IntPtr.Zero;
            try {
                var ret = Environment.Is64BitProcess
                    ? NativeMethods.CNWIIUS_QueryDeviceList64(deviceName, manufacturer, ref connectedDeviceList)
                    : NativeMethods.CNWIIUS_QueryDeviceList(deviceName, manufacturer, ref connectedDeviceList);
                // On any error, or a success with no list, the out list is set to an empty list
                // rather than null, and the native code is returned unchanged.
                if (ret != CnwiiusError.CNWIIUS_ERROR_SUCCESS || connectedDeviceList == IntPtr.Zero) {
                    connectDeviceInfoList = new List<ICnwiiusConnectDeviceInfo>();
                    return ret;
                }
                // Only the list header is marshaled here; the converter follows the pointers
                // inside it, so this must run before the release below.
                connectDeviceInfoList = this.ConvertCnwiiusConnectDeviceInfo(Marshal.PtrToStructure<CnwiiusMethods.TagConnectedDeviceList>(connectedDeviceList));
                // The release result replaces the query's success code, so a failed release is
                // returned even though the out list is already filled.
                ret = Environment.Is64BitProcess
                    ? NativeMethods.CNWIIUS_ReleaseDeviceList64(connectedDeviceList)
                    : NativeMethods.CNWIIUS_ReleaseDeviceList(connectedDeviceList);
                return ret;
            } catch (Exception) {
                // A bare throw keeps the original stack trace of any marshaling or native
                // exception.
                throw;
            }
        }

        /// <summary>
        /// Walks the device chain until a zero pointer and, for each device, walks its interface
        /// chain, copying IDs and strings into new managed objects. For example, two devices with
        /// one and three interfaces give two entries whose InterfaceList counts are 1 and 3; a zero
        /// head pointer gives an empty list.
        /// </summary>
        private List<ICnwiiusConnectDeviceInfo> ConvertCnwiiusConnectDeviceInfo(CnwiiusMethods.TagConnectedDeviceList connectDeviceList) {
            var connectDeviceInfoList = new List<ICnwiiusConnectDeviceInfo>();
            var connectDeviceInfo = connectDeviceList.ConnectedDeviceList;
            while (connectDeviceInfo != IntPtr.Zero) {
                var connectDevice = Marshal.PtrToStructure<CnwiiusMethods.TagConnectedDeviceInfo>(connectDeviceInfo);

                var interfaceInfoList = new List<InterfaceInfo>();
                var interfaceInfo = connectDevice.InterfaceInfoList;
                // A device whose interface pointer is zero gets an empty InterfaceList.
                while (interfaceInfo != IntPtr.Zero) {
                    var interfaceInfoTmp = Marshal.PtrToStructure<CnwiiusMethods.TagInterfaceInfo>(interfaceInfo);
                    var tmp = new InterfaceInfo {
                        ClassGuid = interfaceInfoTmp.ClassGuid,
                        DeviceInstanceID = interfaceInfoTmp.DeviceInstanceID,
                        DevicePath = interfaceInfoTmp.DevicePath
                    };
                    interfaceInfoList.Add(tmp);
                    interfaceInfo = interfaceInfoTmp.PtrNext;
                }

                // InterfaceList is built as a new List<IInterfaceInfo> because a
                // List<InterfaceInfo> cannot be assigned to that type directly.
                var tmpDevice = new CnwiiusConnectDeviceInfo {
                    VendorID = connectDevice.VendorID,
                    ProductID = connectDevice.ProductID,
                    Manufacturer = connectDevice.Manufacturer,
                    SerialNumber = connectDevice.SerialNumber,
                    ProductName = connectDevice.ProductName,
                    InstanceID = connectDevice.InstanceID,
                    InterfaceList = new List<IInterfaceInfo>(interfaceInfoList)
                };
                connectDeviceInfoList.Add(tmpDevice);
                // The last device holds a zero PtrNext, which ends the outer loop.
                connectDeviceInfo = connectDevice.PtrNext;
            }
            return connectDeviceInfoList;
        }
    }

    /// <summary>
    /// ネイティブメソッド呼び出し時の型定義一覧。
    /// </summary>
    internal static class CnwiiusMethods {
        /// <summary>
        /// USBインターフェース情報。
        /// </summary>
        public struct TagInterfaceInfo {
            /// <summary>
            /// インターフェースの識別に用いるGUID。
            /// </summary>
            private readonly Guid classGuid;

            /// <summary>
            /// Field order in these structs sets how Marshal.PtrToStructure reads the native
            /// memory; moving a field would shift every field after it.
            /// </summary>
            public Guid ClassGuid {
                get { return this.classGuid; }
            }

            /// <summary>
            /// デバイスインスタンスID
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string DeviceInstanceID;

            /// <summary>
            /// デバイスパス
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string DevicePath;

            /// <summary>
            /// 次のインターフェース情報を参照するポインタ（IntPtr.Zeroが終端を示す）
            /// </summary>
            private readonly IntPtr ptrNext;

            /// <summary>
            /// Read by the inner loop of ConvertCnwiiusConnectDeviceInfo to reach the next
            /// interface.
            /// </summary>
            public IntPtr PtrNext {
                get { return this.ptrNext; }
            }

        };

        /// <summary>
        /// USB接続機器情報
        /// </summary>
        public struct TagConnectedDeviceInfo {

            /// <summary>
            /// ベンダーID
            /// </summary>
            private readonly UInt16 vendorID;

            /// <summary>
            /// The two 16-bit IDs come first, so the string pointers after them depend on their
            /// size.
            /// </summary>
            public UInt16 VendorID {
                get { return this.vendorID; }
            }

            /// <summary>
            /// プロダクトID
            /// </summary>
            private readonly UInt16 productID;

            public UInt16 ProductID {
                get { return this.productID; }
            }

            /// <summary>
            /// メーカー名
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Manufacturer;

            /// <summary>
            /// シリアル番号
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string SerialNumber;

            /// <summary>
            /// 製品名
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string ProductName;

            /// <summary>
            /// インスタンスID
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string InstanceID;

            /// <summary>
            /// インターフェース情報配列
            /// </summary>
            private readonly IntPtr interfaceInfoList;

            /// <summary>
            /// Followed by ConvertCnwiiusConnectDeviceInfo as the head of this device's interface
            /// chain; zero means no interfaces.
            /// </summary>
            public IntPtr InterfaceInfoList {
                get { return this.interfaceInfoList; }
            }

            /// <summary>
            /// 次の接続機器情報を参照するポインタ（IntPtr.Zeroが終端を示す）
            /// </summary>
            private readonly IntPtr ptrNext;

            /// <summary>
            /// Read by the outer loop of ConvertCnwiiusConnectDeviceInfo to reach the next device.
            /// </summary>
            public IntPtr PtrNext {
                get { return this.ptrNext; }
            }

        };

        /// <summary>
        /// USB接続機器リスト
        /// </summary>
        public struct TagConnectedDeviceList {
            /// <summary>
            /// USB接続機器情報
            /// </summary>
            public IntPtr ConnectedDeviceList { get; }
        };

    }
}
