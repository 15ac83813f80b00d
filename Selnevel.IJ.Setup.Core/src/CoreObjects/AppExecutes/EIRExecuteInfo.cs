/*
 * Holds the settings and outcome of one EIR launch: IDs, paths, printer, language and registry key
 * name as strings that default to empty, two status flags and a timeout.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;

namespace Selnevel.IJ.Setup.Core.CoreObjects.AppExecutes
{
    internal class EIRExecuteInfo : IEIRExecuteInfo
    {
        public string AppID { get; set; } = string.Empty;

        public string ExePath { get; set; } = string.Empty;

        public string DeviceID { get; set; } = string.Empty;

        public string PrinterName { get; set; } = string.Empty;

        public string LangID_ISO { get; set; } = string.Empty;

        public string RegKeyName { get; set; } = string.Empty;

        public bool IsSuccess { get; set; }

        public bool HasExecuted { get; set; }

        /// <summary>
        /// The timeout defaults to zero; no unit is fixed here.
        /// </summary>
        public uint ExecuteTimeout { get; set; }

        /// <summary>
        /// Returns a fresh default instance typed as the interface.
        /// </summary>
        internal static IEIRExecuteInfo CreateEIRExecuteInfo()
        {
            return new EIRExecuteInfo();
        }
    }
}
