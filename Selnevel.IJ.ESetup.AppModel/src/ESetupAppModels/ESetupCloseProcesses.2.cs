/*
 * Registers two actions with AppCloseProcessor for application shutdown:
 * ESetupDLSrcDstMakeHandler.DeleteDLFile and CrossModelHandler.StopPacketCapture.
 */
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Utility;
using System;

namespace Selnevel.IJ.ESetup.AppModel.ESetupAppModels
{
    /// <summary>
    /// 終了時処理クラス
    /// </summary>
    public static class ESetupCloseProcesses
    {
        #region ExceptionHandling - 処理の登録

        /// <summary>
        /// ハンドラの登録を適→する
        /// </summary>
        public static void RegisterCloseProcess()
        {
            // Each call sits in a lambda, so it runs only when AppCloseProcessor invokes it, not
            // now; DeleteDLFile is registered before StopPacketCapture.
            AppCloseProcessor.RegistProcess(new Action(() => { ESetupDLSrcDstMakeHandler.DeleteDLFile(); }));
            AppCloseProcessor.RegistProcess(new Action(() => { CrossModelHandler.StopPacketCapture(); }));
        }

        #endregion
    }
}
