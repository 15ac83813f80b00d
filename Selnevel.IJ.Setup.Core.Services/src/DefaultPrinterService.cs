namespace Selnevel.IJ.Setup.Core.Services
{
    using System.Collections.Generic;
    using System.Linq;

    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.IServices;

    /// <summary>
    /// The Default Printer Service.
    /// </summary>
    public class DefaultPrinterService : ServiceBase, IDefaultPrinterService
    {
        /// <summary>
        /// The Cnwwapi Wrapper.
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// Initializes a new instance of the DefaultPrinterService Class.
        /// </summary>
        /// <param name="dllWrapperList">List of DllWrapper</param>
        public DefaultPrinterService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // The wrapper may be absent from the list, leaving this field null; every public
            // method checks for that and returns a neutral value instead of throwing.
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger<ICnwwapiWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        /// <summary>
        /// Determines whether the system uses Legacy Default Printer Mode.
        /// </summary>
        /// <returns>True if the system uses Legacy Default Printer Mode, false otherwise.</returns>
        public bool IsLegacyDefaultPrinterMode()
        {
            if (this.cnwwapiWrapper == null)
            {
                return false;
            }

            // When the OS-managed default printer function is enabled the mode is not legacy;
            // legacy is reported only when the wrapper exists and says it is disabled.
            if (this.cnwwapiWrapper.CnwwapiIsEnableOSDefaultPrinterFuncStatus())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the specified printer as the default printer.
        /// </summary>
        /// <param name="printerName">Friendly name of the printer.</param>
        public void SetAsDefaultPrinter(string printerName)
        {
            // A null or empty name is ignored rather than passed to the native call.
            if (this.cnwwapiWrapper == null || string.IsNullOrEmpty(printerName))
            {
                return;
            }

            this.cnwwapiWrapper.CnwwapiSetDefaultPrinter(printerName);
        }

        /// <summary>
        /// Gets the friendly name of the default printer.
        /// </summary>
        /// <returns>The friendly name of the default printer.</returns>
        public string GetDefaultPrinter()
        {
            if (this.cnwwapiWrapper == null)
            {
                return string.Empty;
            }

            // Both a failed call and a successful call that yields a null or empty name collapse
            // to an empty string, so callers see one "no default" value.
            if (this.cnwwapiWrapper.CnwwapiGetDefaultPrinter(out string defaultPrinterName) &&
                defaultPrinterName?.Length > 0)
            {
                return defaultPrinterName;
            }

            return string.Empty;
        }
    }
}
