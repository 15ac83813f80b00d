/*
 * Holds one NSPH launch: its ID and executable path, both empty by default, plus success and
 * run-as flags that start false.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;

namespace Selnevel.IJ.Setup.Core.CoreObjects.AppExecutes
{
    internal class NSPHExecuteInfo : INSPHExecuteInfo
    {
        public string AppID { get; set; } = string.Empty;

        public string ExePath { get; set; } = string.Empty;

        public bool IsSuccess { get; set; }

        /// <summary>
        /// Only a flag; nothing in this class acts on it.
        /// </summary>
        public bool IsRunAs { get; set; }

        internal static INSPHExecuteInfo CreateNSPHExecuteInfo()
        {
            return new NSPHExecuteInfo();
        }
    }
}
