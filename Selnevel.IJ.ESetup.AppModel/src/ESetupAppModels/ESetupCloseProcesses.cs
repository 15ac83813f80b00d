using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreHandlers;

namespace Selnevel.IJ.ESetup.AppModel.ESetupAppModels
{
    /// <summary>
    /// Close Processes
    /// </summary>
    public static class ESetupCloseProcesses
    {
        /// <summary>
        /// Register Close Processes
        /// </summary>
        public static void RegisterCloseProcess()
        {
            // Delete the unloaded DL in %localappdata% after closing the setup
            AppCloseProcessor.RegistProcess(() => { ESetupDLSrcDstMakeHandler.DeleteDLFile(); });

            // Close when log output is "TraceAndThread"
            AppCloseProcessor.RegistProcess(() => { CrossModelHandler.StopPacketCapture(); });

            // Output Json
            AppCloseProcessor.RegistProcess(() => { ESetupJsonHandler.WriteJson(); });
        }
    }
}
