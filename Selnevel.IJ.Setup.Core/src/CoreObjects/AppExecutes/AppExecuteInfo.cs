/*
 * Holds the details of one application launch: its ID and executable path, both empty strings by
 * default, and a success flag that starts false.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;

namespace Selnevel.IJ.Setup.Core.CoreObjects.AppExecutes
{
    internal class AppExecuteInfo : IAppExecuteInfo
    {
        public string AppID { get; set; } = string.Empty;

        public string ExePath { get; set; } = string.Empty;

        public bool IsSuccess { get; set; }

        /// <summary>
        /// Returns a fresh default instance typed as the interface.
        /// </summary>
        internal static IAppExecuteInfo CreateAppExecuteInfo()
        {
            return new AppExecuteInfo();
        }
    }
}
