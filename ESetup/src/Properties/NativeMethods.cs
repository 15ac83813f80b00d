/*
 * Imports the Win32 AttachConsole function, which SettingMode uses to write to its caller's
 * console.
 */
using System.Runtime.InteropServices;

namespace Selnevel.IJ.ESetup.App.Properties
{
    internal static class NativeMethods
    {
        [DllImport("Kernel32.dll", EntryPoint = "AttachConsole")]
        internal static extern bool AttachConsole(int processId);
    }
}
