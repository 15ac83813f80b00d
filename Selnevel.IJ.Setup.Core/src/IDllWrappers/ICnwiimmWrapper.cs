/*
 * Declares the calls into CNWIIMM.DLL. LoadLibraryCnwiimm takes a library path and returns a bool,
 * and FreeLibraryCnwiimm pairs with it. CreateInstance takes a driver executable path, a model,
 * two consent flags and a language ID, and returns the IntPtr that the other instance methods
 * take. Results are CnwiimmErrorCode values, and the reboot need and plug-and-play type come back
 * through out parameters.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    using System.Collections.Generic;
    using IntPtr = System.IntPtr;

    /// <summary>
    /// CNWIIMM.DLL data
    /// </summary>
    public interface ICnwiimmWrapper
    {
        bool LoadLibraryCnwiimm(string cnwiimmLibPath);

        void FreeLibraryCnwiimm();

        IntPtr CreateInstance(
            string drvExePath,
            string model,
            bool sendInfoAgree,
            bool sendGAInfoAgree,
            uint langId);

        void DestroyInstance(IntPtr instance);

        CnwiimmErrorCode SetModeType(IntPtr instance, CnwiimmModeType type);

        CnwiimmErrorCode InstallDriver(IntPtr instance);

        /// <summary>
        /// InstallDriverAndCheckPortType and CreateNetworkPort take identical parameters: IP
        /// address, host name, MAC, port type and a firewall flag.
        /// </summary>
        CnwiimmErrorCode InstallDriverAndCheckPortType(
            IntPtr instance,
            string ipAddressStr,
            string hostName,
            string macAddressStr,
            CnwiimmPortType type,
            bool unBlockFirewall);

        CnwiimmErrorCode CreateNetworkPort(
            IntPtr instance,
            string ipAddressStr,
            string hostName,
            string macAddressStr,
            CnwiimmPortType type,
            bool unBlockFirewall);

        CnwiimmErrorCode ExecuteAfterInstallAndCreatePort(
            IntPtr instance,
            bool connected,
            out List<ICnwiimmPrinterQueueInfo> printerInfoList);

        CnwiimmErrorCode Cancel(IntPtr instance);

        CnwiimmErrorCode GetRebootInfo(
            IntPtr instance,
            out bool needReboot);

        CnwiimmErrorCode GetPlugAndPlayType(
            IntPtr instance,
            out CnwiimmPlugAndPlayType pnpType);
    }
}
