/*
 * Allows setup only on a non-server Windows whose version is from 6.1 build 7601 up to below 6.2,
 * or 6.3 and later, with a primary screen of at least 1024 by 768 pixels.
 */
using System;
using Selnevel.IJ.ESetup.AppModel.Properties;
using System.Windows.Forms;

namespace Selnevel.IJ.ESetup.AppModel.ESetupAppModels
{
    /// <summary>
    /// Startup Check
    /// </summary>
    public static class ESetupStartupCheck
    {
        private static readonly Version Win8_1_Version = new Version(6, 3);
        private static readonly Version Win7_SP1_Version = new Version(6, 1, 7601);
        private static readonly Version Win8_Version = new Version(6, 2);

        private const int MINIMUM_WIDTH = 1024;
        private const int MINIMUM_HEIGHT = 768;

        /// <summary>
        /// Is Support OS
        /// </summary>
        /// <returns>true:Supported false:Not supported</returns>
        public static bool IsSupportOS()
        {
            // Server OS is not supported => return false;
            if (NativeMethods.IsWindowsServer())
            {
                // The server test comes first, so a server edition fails whatever its version.
                return false;
            }

            var osVersion = Environment.OSVersion.Version;
            // Version(6, 3) has no build part, so 6.3.9600 compares as greater than it; 10.0 also
            // passes.
            if (osVersion >= Win8_1_Version)
            {
                // Equals:Win8.1  Greater Then:  Win10 or above => OK
                return true;
            }
            else if (osVersion >= Win7_SP1_Version && osVersion < Win8_Version)
            {
                // Win7 SP1  => OK
                return true;
            }

            // Reached by 6.2, by 6.1 builds below 7601 and by anything older.
            return false;
        }

        /// <summary>
        /// Is Support Resolution
        /// </summary>
        /// <returns>true:Supported false:Not supported</returns>
        public static bool IsSupportResolution()
        {
            var screen = Screen.PrimaryScreen;
            var width = screen.Bounds.Width;
            var height = screen.Bounds.Height;

            // Only the primary screen counts, and both sides must reach the minimum: 1366 by 768
            // passes, while 1280 by 720 fails on height.
            return width >= MINIMUM_WIDTH && height >= MINIMUM_HEIGHT;
        }
    }
}
