/*
 * Tells a server edition of Windows from a workstation through two kernel32 calls.
 * VerSetConditionMask builds a condition that the product type must equal the value given.
 * VerifyVersionInfo then tests the running system against an OSVERSIONINFOEX carrying the
 * workstation product type. The struct is laid out sequentially with Unicode strings to match the
 * native layout the wide-character call expects. Only its size and ProductType are filled in,
 * because the type mask names the product type alone.
 */
namespace Selnevel.IJ.ESetup.AppModel.Properties
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Native Method
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Byte型 VER_NT_WORKSTATION
        /// </summary>
        private const byte VER_NT_WORKSTATION = 1;

        /// <summary>
        /// Byte型 VER_PRODUCT_TYPE
        /// </summary>
        private const byte VER_PRODUCT_TYPE = 128;

        /// <summary>
        /// Byte型 VER_EQUAL
        /// </summary>
        private const byte VER_EQUAL = 1;

        /// <summary>
        /// バージョン情報を比較します
        /// </summary>
        /// <param name="lpVersionInfo">バージョン情報構造体</param>
        /// <param name="dwTypeMask">追加比較方法</param>
        /// <param name="dwlConditionMask">追加比較方法</param>
        /// <returns>比較結果。条件を満たしていればTrue</returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern bool VerifyVersionInfo(ref OSVERSIONINFOEX lpVersionInfo, uint dwTypeMask, ulong dwlConditionMask);

        /// <summary>
        /// 論理積で条件を設定します
        /// </summary>
        /// <param name="dwlConditionMask">追加比較方法</param>
        /// <param name="dwTypeBitMask">比較対象の型</param>
        /// <param name="dwConditionMask">比較対象</param>
        /// <returns>dllの論理積結果</returns>
        [DllImport("kernel32.dll")]
        private static extern ulong VerSetConditionMask(ulong dwlConditionMask, uint dwTypeBitMask, byte dwConditionMask);

        /// <summary>
        /// Windows Serverの確認
        /// </summary>
        /// <returns>
        /// TrueをreturnしたらWindows Server
        /// FalseをreturnしたらWindows Server以外
        /// </returns>
        internal static bool IsWindowsServer()
        {
            // The size field must hold the struct's marshalled size for the native call to accept
            // it. Every other field stays at its default and is ignored, since only the product
            // type is named in the masks.
            OSVERSIONINFOEX osVersionInfo = new OSVERSIONINFOEX
            {
                DwOSVersionInfoSize = (uint)Marshal.SizeOf(typeof(OSVERSIONINFOEX)),
                ProductType = VER_NT_WORKSTATION,
            };

            // Starting from an empty mask (0), this adds a single equality test on the product
            // type. The returned mask is passed on unchanged, so both calls must use the same type
            // bit.
            ulong conditionMask = VerSetConditionMask(0, VER_PRODUCT_TYPE, VER_EQUAL);
            // VerifyVersionInfo returns true only when the product type equals workstation, so
            // negating it reports true for any other product type, including a domain controller.
            // It also returns false when the call itself fails, and this method then reports a
            // server.
            return !VerifyVersionInfo(ref osVersionInfo, VER_PRODUCT_TYPE, conditionMask);
        }

        /// <summary>
        /// オペレーティング システムを説明する構造体です
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct OSVERSIONINFOEX
        {
            /// <summary>
            /// 構造体のサイズ
            /// </summary>
            public uint DwOSVersionInfoSize;

            /// <summary>
            /// 主バージョン番号
            /// </summary>
            public uint DwMajorVersion;

            /// <summary>
            /// 副バージョン番号
            /// </summary>
            public uint DwMinorVersion;

            /// <summary>
            /// ビルド番号
            /// </summary>
            public uint DwBuildNumber;

            /// <summary>
            /// オペレーティング システムのプラットフォーム
            /// </summary>
            public uint DwPlatformId;

            /// <summary>
            /// 最近インストールされたサービス パック
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string SzCSDVersion;

            /// <summary>
            /// サービス パックの主バージョン番号
            /// </summary>
            public ushort WServicePackMajor;

            /// <summary>
            /// サービス パックの副バージョン番号
            /// </summary>
            public ushort WServicePackMinor;

            /// <summary>
            /// オペレーティング システムで利用できるスイート
            /// </summary>
            public ushort WSuiteMask;

            /// <summary>
            /// システムのプロダクト情報
            /// </summary>
            public byte ProductType;

            /// <summary>
            /// 将来の使用のために予約済み
            /// </summary>
            public byte Reserved;
        }
    }
}
