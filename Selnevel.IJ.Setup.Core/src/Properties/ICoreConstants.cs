/*
 * Read-only settings the core reads: the EIS first-run parameter, pipe server name, log output
 * path, device-list query timeout, admin flag and CLS SSID, each supplied by an implementation.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public interface ICoreConstants
    {
        #region EIS連携系
        string EisFirstExeParam { get; }
        #endregion

        #region パイプ系
        string PipeServerName { get; }
        #endregion

        #region ログ出力系
        string LogOutPath { get; }
        #endregion

        #region UI反映系
        int TimeoutForQueryDeviceList { get; }
        #endregion

        #region アプリ起動元プロセス系
        bool IsAdminAuth { get; }
        #endregion

        #region CLS系
        string ClsSsid { get; }
        #endregion

    }
}
