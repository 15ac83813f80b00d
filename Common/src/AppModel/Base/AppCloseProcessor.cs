using System;
using System.Collections.Generic;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Common.AppModel.Base
{
    /// <summary>
    /// What has to be done when the application closes, registered by the layers that know it
    /// and run together once at the end.
    /// </summary>
    public static class AppCloseProcessor
    {
        private static readonly object SyncRoot = new object();

        private static readonly List<Action> Processes = new List<Action>();

        /// <summary>
        /// Registers an action to run when the application closes.
        /// </summary>
        /// <param name="process">The action.</param>
        public static void RegistProcess(Action process)
        {
            lock (SyncRoot)
            {
                Processes.Add(process);
            }
        }

        /// <summary>
        /// Runs every registered action once, in the order registered. A failing action is
        /// logged and the rest still run, since each frees something of its own.
        /// </summary>
        public static void Execute()
        {
            List<Action> processes;
            lock (SyncRoot)
            {
                processes = new List<Action>(Processes);
                Processes.Clear();
            }

            foreach (var process in processes)
            {
                try
                {
                    process?.Invoke();
                }
                catch (Exception ex)
                {
                    CrossModelHandler.TraceLog("Close process failed : " + ex.Message);
                }
            }
        }
    }
}
