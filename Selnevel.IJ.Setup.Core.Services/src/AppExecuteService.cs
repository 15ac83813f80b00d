namespace Selnevel.IJ.Setup.Core.Services
{
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.Core.Storage;
    using Selnevel.IJ.Setup.Core.Factories;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.ICoreHandlers.IAppHandlers;
    using Selnevel.IJ.Setup.Core.Properties;
    using System.Collections.Generic;
    using Selnevel.IJ.Common.Core.ModelBase;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Selnevel.IJ.Setup.Core.CoreHandlers.AppHandlers;

    /// <summary>
    /// App Execute Service Class
    /// </summary>
    public class AppExecuteService : ServiceBase, IAppExecuteService
    {
        /// <summary>
        /// Format Settings
        /// </summary>
#pragma warning disable SA1305 // The Csharp got wrong variable prefix,We get the other project reference.so we can not chagne the code.Instead of Cpp.
        private readonly string cmdLineSpacer = " ";
#pragma warning restore SA1305 // The Csharp got wrong variable prefix,We get the other project reference.so we can not chagne the code.Instead of Cpp.

        /// <summary>
        /// DllWrapper
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// DllWrapper
        /// </summary>
        private readonly ISetupHelperWrapper setupHelperWrapper;

        /// <summary>
        /// To know EIR AppID
        /// </summary>
        private readonly Func<IAppExecuteInfo, bool> isEIRAppID = value => value.AppID == "EIR_";

        /// <summary>
        /// To know AWI AppID
        /// </summary>
        private readonly Func<IAppExecuteInfo, bool> isAWIAppID = value => value.AppID == "AWI_";

        /// <summary>
        /// Initializes a new instance of the <see cref="AppExecuteService" /> class.
        /// </summary>
        /// <param name="dllWrapperList">The wrapper classes list of the dll.</param>
        public AppExecuteService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Each wrapper is the first list entry of its interface type; if none is present, null
            // is passed on to the logger factory.
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger<ICnwwapiWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
            this.setupHelperWrapper = LoggerFactory.CreateAutoLogger<ISetupHelperWrapper>(dllWrapperList.FirstOrDefault(d => d is ISetupHelperWrapper) as ISetupHelperWrapper);
        }

        /// <summary>
        /// Execute Easy Information Registration (Silent mode)
        /// </summary>
        /// <param name="appInfo">EIR execute application infomation</param>
        /// <returns>True:Success,False:Failed</returns>
        public bool ExecuteEIR_SilentMode(IEIRExecuteInfo appInfo)
        {
            if (appInfo == null)
            {
                throw new ArgumentNullException("appInfo");
            }

            // A missing executable returns false before anything is stored, so no run record is
            // written for it.
            if (!this.IsExistFile(appInfo.ExePath))
            {
                return false;
            }

            string cmdLine = this.CreateCommandLineForEISR(appInfo, "-REG2");

            // The silent run is the only launch that passes a caller-supplied timeout; the other
            // launches pass zero.
            bool result = this.ExecuteCommandLine(cmdLine, out uint exitCode, appInfo.ExecuteTimeout);

            // The stored record holds only AppID, ExePath and the outcome; the caller's object is
            // not put into storage.
            IAppExecuteInfo newAppExecuteInfo = CreateAppExecuteInfo(appInfo);
            newAppExecuteInfo.IsSuccess = result;

            // Upsert by the EIR id: an existing "EIR_" record is replaced, otherwise a new one is
            // added, so repeated runs keep one record. The match tests the stored AppID, so a
            // caller whose AppID differs from "EIR_" adds a second record on each run.
            if (!StorageFactory.GetSharedInstance<IAppExecuteInfo>().Update(this.isEIRAppID, newAppExecuteInfo))
            {
                StorageFactory.GetSharedInstance<IAppExecuteInfo>().Add(newAppExecuteInfo);
            }

            return result;
        }

        /// <summary>
        /// Execute Easy Information Registration(Open browser)
        /// </summary>
        /// <param name="appInfo">EIR execute application infomation</param>
        /// <returns>True:Success,False:Failed</returns>
        public bool ExecuteEIR_OpenBrowser(IEIRExecuteInfo appInfo)
        {
            if (appInfo == null)
            {
                throw new ArgumentNullException("appInfo");
            }

            if (!this.IsExistFile(appInfo.ExePath))
            {
                return false;
            }

            string cmdLine = this.CreateCommandLineForEISR(appInfo, "-OB");
            // The browser launch is not recorded in storage and passes zero as the timeout.
            bool result = this.ExecuteCommandLine(cmdLine, out _);
            return result;
        }

        /// <summary>
        /// Execute AWI
        /// </summary>
        /// <param name="appInfo">AWI execute application infomation</param>
        /// <returns>True:Success,False:Failed</returns>
        public bool ExecuteAWI(IAppExecuteInfo appInfo)
        {
            if (appInfo == null)
            {
                throw new ArgumentNullException("appInfo");
            }

            if (!this.IsExistFile(appInfo.ExePath))
            {
                return false;
            }

            // The AWI tool gets no arguments, only its quoted path.
            string cmdLine = this.FormattedString(appInfo.ExePath);
            bool result = this.ExecuteCommandLine(cmdLine, out uint exitCode);

            IAppExecuteInfo newAppExecuteInfo = CreateAppExecuteInfo(appInfo);
            newAppExecuteInfo.IsSuccess = result;

            // Upsert keyed on the "AWI_" id, same as the EIR record.
            if (!StorageFactory.GetSharedInstance<IAppExecuteInfo>().Update(this.isAWIAppID, newAppExecuteInfo))
            {
                StorageFactory.GetSharedInstance<IAppExecuteInfo>().Add(newAppExecuteInfo);
            }

            return result;
        }

        /// <summary>
        /// Gets the other application resistry
        /// </summary>
        /// <param name="readRegistryEntry">the registry key to read</param>
        /// <param name="entry">the registry entry to read</param>
        /// <param name="value">the value of the specified registry entry</param>
        /// <returns>Retrun True:Success False:Error</returns>
        public bool GetOtherAppRegistry(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out string value)
        {
            // Empty string is the value left in place when the lookup fails.
            value = string.Empty;

            IAppRegistryHandler handler = new AppRegistryHandler(this.cnwwapiWrapper);

            if (handler == null)
            {
                return false;
            }

            bool result = handler.GetOtherAppRegistryValue(readRegistryEntry, entry, out string regValue);
            value = regValue;
            return result;
        }

        /// <summary>
        /// Gets the other application resistry
        /// </summary>
        /// <param name="readRegistryEntry">the registry key to read</param>
        /// <param name="entry">the registry entry to read</param>
        /// <param name="value">the value of the specified registry entry</param>
        /// <returns>Retrun True:Success False:Error</returns>
        public bool GetOtherAppRegistry(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out uint value)
        {
            // Zero is the value left in place when the lookup fails.
            value = 0;

            IAppRegistryHandler handler = new AppRegistryHandler(this.cnwwapiWrapper);

            if (handler == null)
            {
                return false;
            }

            bool result = handler.GetOtherAppRegistryValue(readRegistryEntry, entry, out uint regValue);
            value = regValue;
            return result;
        }

        /// <summary>
        /// create EIR app execute infomation
        /// </summary>
        /// <returns>EIR appinfo</returns>
        public IEIRExecuteInfo CreateEIRAppExecuteInfo()
        {
            return AppExecuteInfoFactory.CreateEIRExecuteInfo();
        }

        /// <summary>
        /// create app execute inforamtion
        /// </summary>
        /// <returns>AppInfo</returns>
        public IAppExecuteInfo CreateAppExecuteInfo()
        {
            return AppExecuteInfoFactory.CreateAppExecuteInfo();
        }

        /// <summary>
        /// create NSPH execute inforamtion
        /// </summary>
        /// <returns>NSPH appinfo</returns>
        public INSPHExecuteInfo CreateNSPHExecuteInfo()
        {
            return AppExecuteInfoFactory.CreateNSPHExecuteInfo();
        }

        /// <summary>
        /// Launch the Setup Helper.
        /// </summary>
        /// <returns>Setup Helper execution result</returns>
        public bool LaunchSetupHelper()
        {
            return this.setupHelperWrapper.RunAs();
        }

        /// <summary>
        /// Close the Setup Helper.
        /// </summary>
        public void CloseSetupHelper()
        {
            this.setupHelperWrapper.Close();
        }

        /// <summary>
        /// Create App info
        /// </summary>
        /// <param name="appInfo">appinfo</param>
        /// <returns>appinfo</returns>
        private static IAppExecuteInfo CreateAppExecuteInfo(IAppExecuteInfo appInfo)
        {
            IAppExecuteInfo newAppExecuteInfo = AppExecuteInfoFactory.CreateAppExecuteInfo();
            newAppExecuteInfo.AppID = appInfo.AppID;
            newAppExecuteInfo.ExePath = appInfo.ExePath;
            return newAppExecuteInfo;
        }

        /// <summary>
        /// Execute command line
        /// </summary>
        /// <param name="cmdLine">Command Line</param>
        /// <param name="exitCode">Return Code</param>
        /// <param name="timeout">Time out</param>
        /// <returns>True:Successed,False:Failed</returns>
        private bool ExecuteCommandLine(string cmdLine, out uint exitCode, uint timeout)
        {
            // Success means only that the wrapper reported CNWWAPI_ERROR_CODE_SUCCESS; the child's
            // exit code is returned separately and is not checked here.
            CnwwapiError cec = this.cnwwapiWrapper.CnwwapiCreateProcess(cmdLine, null, out exitCode, timeout);

            if (cec != CnwwapiError.CNWWAPI_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Execute command line
        /// </summary>
        /// <param name="cmdLine">Command Line</param>
        /// <param name="exitCode">Return Code</param>
        /// <returns>True:Successed,False:Failed</returns>
        private bool ExecuteCommandLine(string cmdLine, out uint exitCode)
        {
            CnwwapiError cec = this.cnwwapiWrapper.CnwwapiCreateProcess(cmdLine, null, out exitCode, 0);

            if (cec != CnwwapiError.CNWWAPI_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Is Existing Of The File
        /// </summary>
        /// <param name="path">Path Of The File</param>
        /// <returns>True/False</returns>
        private bool IsExistFile(string path)
        {
            if (File.Exists(path))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Formatted the given string separated by double quart.
        /// </summary>
        /// <param name="str">String of target</param>
        /// <returns>The Formatted string.</returns>
        private string FormattedString(string str)
        {
            // Doubled backslashes are collapsed and embedded quotes are escaped before wrapping;
            // null becomes empty, giving "" on the command line. For example, C:\\A"b becomes
            // "C:\A\"b".
            string tmpStr = str?.Replace("\\\\", "\\").Replace("\"", "\\\"") ?? string.Empty;
            return "\"" + tmpStr + "\"";
        }

        /// <summary>
        /// Create Command Line
        /// </summary>
        /// <param name="appInfo">EIR App Execute Infomation</param>
        /// <param name="exeTypeArg">Execution method</param>
        /// <returns>Command Line</returns>
        private string CreateCommandLineForEISR(IEIRExecuteInfo appInfo, string exeTypeArg)
        {
            // The result has the form "exe" FIRST ARG "dev" "printer" "lang" "key". Each value is
            // quoted, so spaces in printer names stay one argument. The two switches are inserted
            // unquoted.
            string cmdLine = this.FormattedString(appInfo?.ExePath) + this.cmdLineSpacer + "{0} {1} {2} {3} {4} {5}";
            // A null exe-type switch becomes empty, which leaves two spaces between the first
            // parameter and the device id.
            return string.Format(CultureInfo.InvariantCulture, cmdLine, CoreConstants.EisFirstExeParam, exeTypeArg ?? string.Empty, this.FormattedString(appInfo?.DeviceID), this.FormattedString(appInfo?.PrinterName), this.FormattedString(appInfo?.LangID_ISO), this.FormattedString(appInfo?.RegKeyName));
        }
    }
}
