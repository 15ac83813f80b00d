using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Provides services related to test print.
    /// </summary>
    public class TestPrintService : ServiceBase, ITestPrintService
    {
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="TestPrintService"/> class with collection of DLL wrappers.
        /// </summary>
        /// <param name="dllWrapperList">The collection of DLL wrappers.</param>
        public TestPrintService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger<ICnwwapiWrapper>(
                dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        /// <summary>
        /// Sends test print data to target printer.
        /// </summary>
        /// <param name="printerName">Printer name.</param>
        /// <returns>Result of DLL API call.</returns>
        public bool SendTestPrintData(string printerName)
        {
            if (this.cnwwapiWrapper is null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(printerName))
            {
                return false;
            }

            return this.cnwwapiWrapper.CnwwapiTestPrint(printerName);
        }
    }
}
