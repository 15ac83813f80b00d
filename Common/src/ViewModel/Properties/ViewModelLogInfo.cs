using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Selnevel.IJ.Common.ViewModel.Properties
{
    /// <summary>
    /// Source location of a view model, for the caller argument of the view-model constructors.
    /// Screens use the file name of the caller as their web-manual key and in the trace log.
    /// </summary>
    public static class ViewModelLogInfo
    {
        /// <summary>
        /// Gives the method that called this one.
        /// </summary>
        /// <returns>The calling method.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MethodBase GetThisMethod()
        {
            // Frame 0 is this method; inlining is off so that frame 1 is really the caller.
            return new StackFrame(1, false).GetMethod();
        }

        /// <summary>
        /// Gives the source path of the class that declares the method, as its namespace folders
        /// and class file, e.g. "Selnevel/IJ/ESetup/ViewModel/ViewModels/EulaViewModel.cs". Built
        /// from the type rather than read from symbols, so it works without PDB files; the
        /// platform's separator keeps Path.GetFileNameWithoutExtension giving the class name.
        /// </summary>
        /// <param name="method">A method of the view model.</param>
        /// <returns>The source path, or null without a method.</returns>
        public static string GetSrcFilePathFromThisMethodInSrcPath(MethodBase method)
        {
            var type = method?.DeclaringType;
            if (type == null)
            {
                return null;
            }

            string folder = (type.Namespace ?? string.Empty).Replace('.', Path.DirectorySeparatorChar);
            return Path.Combine(folder, type.Name + ".cs");
        }
    }
}
