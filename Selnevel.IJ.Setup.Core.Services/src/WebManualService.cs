/*
 * Opens a web manual page in the user's default browser. It asks the injected wrapper for the
 * browser's path, then starts that browser through the wrapper's process-creation call. Each
 * failure is only written to the trace log, and the caller gets no result.
 */
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Web manual service
    /// </summary>
    public class WebManualService : ServiceBase, IWebManualService
    {
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// Construction
        /// </summary>
        /// <param name="dllWrapperList">Dll wrapper list</param>
        public WebManualService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // FirstOrDefault takes the first item that implements ICnwwapiWrapper, and the "as"
            // cast yields null when no such item exists.
            cnwwapiWrapper = LoggerFactory.CreateAutoLogger<ICnwwapiWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        /// <summary>
        /// Open web manual page via browser
        /// </summary>
        /// <param name="url">The URL of web manual page.</param>
        public void OpenWebManualViaBrowser(string url)
        {
            // Without a wrapper neither lookup nor launch can run, so the method stops here.
            if (cnwwapiWrapper == null)
            {
                CrossModelHandler.TraceLog("OpenWebManualViaBrowser cnwwapiWrapper is null.");
                return;
            }

            string browserPath;
            if (!cnwwapiWrapper.CnwwapiGetDefaultBrowserPath(out browserPath))
            {
                CrossModelHandler.TraceLog("OpenWebManualViaBrowser BrowserPath is not found.");
                return;
            }

            // Both parts are quoted so paths with spaces stay single arguments, e.g. C:\Program
            // Files\b.exe becomes "C:\Program Files\b.exe" "url".
            var cmdLine = string.Format(CultureInfo.InvariantCulture,
                "\"{0}\" \"{1}\"", browserPath, url);
            CrossModelHandler.TraceLog(string.Format(
                CultureInfo.InvariantCulture,
                "OpenWebManualViaBrowser CreateProcess cmdLine: {0}.", cmdLine));

            uint processId;
            CnwwapiError retError = cnwwapiWrapper.CnwwapiCreateProcessUserAuthority(cmdLine, null, out processId, 0u);
            // Only a non-success code is logged.
            if (retError != CnwwapiError.CNWWAPI_ERROR_CODE_SUCCESS)
            {
                CrossModelHandler.TraceLog(string.Format(
                    CultureInfo.InvariantCulture,
                    "OpenWebManualViaBrowser CreateProcessError: {0}.", retError));
            }
        }
    }
}
