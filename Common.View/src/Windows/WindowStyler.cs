using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Selnevel.IJ.Common.View.Windows
{
    /// <summary>
    /// Win32 styling of the main window.
    /// </summary>
    public static class WindowStyler
    {
        private const int GWL_STYLE = -16;

        private const int WS_MAXIMIZEBOX = 0x00010000;

        private const int WS_MINIMIZEBOX = 0x00020000;

        /// <summary>
        /// Gives the Win32 handle of the window, creating it when the window has none yet.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <returns>The handle.</returns>
        public static IntPtr GetWindowHandle(Window window)
        {
            return new WindowInteropHelper(window).EnsureHandle();
        }

        /// <summary>
        /// Hides the minimize and maximize buttons of the caption; the close button stays as the
        /// exit button.
        /// </summary>
        /// <param name="window">The window.</param>
        public static void HideCaptionButton(Window window)
        {
            var handle = GetWindowHandle(window);
            int style = NativeMethods.GetWindowLong(handle, GWL_STYLE);
            NativeMethods.SetWindowLong(handle, GWL_STYLE, style & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX);
        }

        /// <summary>
        /// Keeps the user from resizing the window: it takes the size of its content, which the
        /// window fits to the screen itself.
        /// </summary>
        /// <param name="window">The window.</param>
        public static void DisableScaling(Window window)
        {
            window.ResizeMode = ResizeMode.NoResize;
            window.SizeToContent = SizeToContent.WidthAndHeight;
        }

        private static class NativeMethods
        {
            [DllImport("user32.dll", SetLastError = true)]
            internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);

            [DllImport("user32.dll", SetLastError = true)]
            internal static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        }
    }
}
