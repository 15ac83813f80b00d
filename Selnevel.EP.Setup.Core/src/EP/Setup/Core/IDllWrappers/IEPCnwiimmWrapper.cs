/*
 * Contract for calling a native driver-installation library through an instance handle. The
 * install and query members take the IntPtr that CreateInstance returns. DestroyInstance and
 * FreeLibraryCnwiimm release what CreateInstance and LoadLibraryCnwiimm obtained.
 */
using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.EP.Setup.Core.IDllWrappers
{
    /// <summary>
    /// The values run from 0 to 3 in declaration order, with SUCCESS as 0.
    /// </summary>
    public enum EPCnwiimmErrorCode : int
    {
        CNWIIMM_ERROR_CODE_SUCCESS,
        CNWIIMM_ERROR_CODE_PARAM,
        CNWIIMM_ERROR_CODE_INSTALL_FAILED,
        CNWIIMM_ERROR_CODE_OTHER,
    }

    public interface IEPCnwiimmWrapper
    {
        bool LoadLibraryCnwiimm(string cnwiimmLibPath);
        void FreeLibraryCnwiimm();
        System.IntPtr CreateInstance(string modelName, string language, string driverPath);
        void DestroyInstance(System.IntPtr instance);
        EPCnwiimmErrorCode InstallDriverByNetwork(System.IntPtr instance, string ipAddress, string macAddress, int[] pdls, int pdlCount);
        EPCnwiimmErrorCode InstallDriverByUSB(System.IntPtr instance);
        EPCnwiimmErrorCode ExecuteAfterInstall(System.IntPtr instance, out List<ICnwiimmPrinterQueueInfo> printerInfoList, out string defaultPrinter);
        EPCnwiimmErrorCode GetRebootInfo(System.IntPtr instance, out bool needReboot);
        EPCnwiimmErrorCode GetSupportPdl(System.IntPtr instance, string ipAddress, out int defaultPdl, out int[] pdls);
    }
}
