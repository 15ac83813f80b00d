using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.Common.ViewModel.Activity
{
    /// <summary>
    /// What ran last in the wizard: the last command, the last process, the processes of the
    /// current screen and the screens shown so far. Route navigators decide the next screen from
    /// it. Commands and processes run on the UI thread and on worker threads alike, so every
    /// access is locked, and readers get copies.
    /// </summary>
    public static class ActivityHistory
    {
        private static readonly object SyncRoot = new object();

        private static readonly List<ViewProcess> ProcessList = new List<ViewProcess>();

        private static readonly List<KeyValuePair<string, SkipBackState>> ViewList = new List<KeyValuePair<string, SkipBackState>>();

        private static ViewCommand lastCommand;

        private static ViewProcess lastProcess;

        /// <summary>
        /// Copy of the last executed command, or null before any.
        /// </summary>
        public static ViewCommand LastCommandAsClone
        {
            get
            {
                lock (SyncRoot)
                {
                    return lastCommand?.Clone();
                }
            }
        }

        /// <summary>
        /// Copy of the last process that ran, on whichever screen, or null before any.
        /// </summary>
        public static ViewProcess LastProcessAsClone
        {
            get
            {
                lock (SyncRoot)
                {
                    return lastProcess?.Clone();
                }
            }
        }

        /// <summary>
        /// Copies of the processes that ran on the current screen, oldest first.
        /// </summary>
        public static IEnumerable<ViewProcess> LastProcessListAsClone
        {
            get
            {
                lock (SyncRoot)
                {
                    return ProcessList.Select(p => p.Clone()).ToList();
                }
            }
        }

        /// <summary>
        /// Class name of the first screen shown, or null before any.
        /// </summary>
        internal static string TopViewModelName
        {
            get
            {
                lock (SyncRoot)
                {
                    return ViewList.Count == 0 ? null : ViewList[0].Key;
                }
            }
        }

        /// <summary>
        /// Records that a screen starts: its processes start a new list.
        /// </summary>
        /// <param name="viewModelName">Class name of the screen's view model.</param>
        /// <param name="skipOnBack">What going back does at this screen.</param>
        internal static void AddView(string viewModelName, SkipBackState skipOnBack)
        {
            lock (SyncRoot)
            {
                ProcessList.Clear();
                ViewList.Add(new KeyValuePair<string, SkipBackState>(viewModelName, skipOnBack));
            }
        }

        /// <summary>
        /// Records an executed command as the last one.
        /// </summary>
        /// <param name="command">The command.</param>
        internal static void AddCommand(ViewCommand command)
        {
            lock (SyncRoot)
            {
                lastCommand = command;
            }
        }

        /// <summary>
        /// Records a process that ran on the current screen as the last one.
        /// </summary>
        /// <param name="process">The process.</param>
        internal static void AddProcess(ViewProcess process)
        {
            lock (SyncRoot)
            {
                ProcessList.Add(process);
                lastProcess = process;
            }
        }

        /// <summary>
        /// Takes the screens to leave by going back off the list and names the one to show: the
        /// nearest earlier screen that going back stops at. That screen is taken off as well, as
        /// showing it again records it anew.
        /// </summary>
        /// <returns>Class name of the screen to go back to, or null when there is none.</returns>
        internal static string RemoveViewsForBack()
        {
            lock (SyncRoot)
            {
                int index = ViewList.Count - 2;
                while (index >= 0 && IsSkippedOnBack(ViewList[index].Value))
                {
                    index--;
                }

                if (index < 0)
                {
                    return null;
                }

                string name = ViewList[index].Key;
                ViewList.RemoveRange(index, ViewList.Count - index);
                return name;
            }
        }

        /// <summary>
        /// Forgets the screens shown, for a fresh start from the first screen.
        /// </summary>
        internal static void ClearViews()
        {
            lock (SyncRoot)
            {
                ViewList.Clear();
                ProcessList.Clear();
            }
        }

        private static bool IsSkippedOnBack(SkipBackState state)
        {
            return state == SkipBackState.AlwaysSkip || state == SkipBackState.PreviousSkip || state == SkipBackState.SameView;
        }
    }
}
