using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace Selnevel.IJ.Common.Logger
{
    /// <summary>
    /// Captures the network packets of the run with tshark into the log folder (development
    /// builds only).
    /// </summary>
    public class PacketLogger
    {
        private readonly string tsharkPath;
        private readonly string adapterName;
        private readonly string tsharkArgs;
        private readonly string logOutputFolder;
        private Process captureProcess;

        /// <summary>
        /// Creates the logger; nothing runs until <see cref="Start"/>.
        /// </summary>
        /// <param name="tsharkPath">The capture program.</param>
        /// <param name="adapterName">The adapter to capture on.</param>
        /// <param name="tsharkArgs">Further arguments, e.g. the ring-buffer size.</param>
        /// <param name="logOutputFolder">Where the capture file goes.</param>
        public PacketLogger(string tsharkPath, string adapterName, string tsharkArgs, string logOutputFolder)
        {
            this.tsharkPath = tsharkPath;
            this.adapterName = adapterName;
            this.tsharkArgs = tsharkArgs;
            this.logOutputFolder = logOutputFolder;
        }

        /// <summary>
        /// Starts the capture program; a missing program leaves the run without a capture.
        /// </summary>
        /// <returns>True when the capture runs.</returns>
        public bool Start()
        {
            if (this.captureProcess != null || !File.Exists(this.tsharkPath))
            {
                return this.captureProcess != null;
            }

            string captureFile = Path.Combine(this.logOutputFolder ?? string.Empty, "ESetup_Packet_" + DateTime.Now.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture) + ".pcapng");
            var startInfo = new ProcessStartInfo(this.tsharkPath, string.Format(CultureInfo.InvariantCulture, "-i \"{0}\" {1} -w \"{2}\"", this.adapterName, this.tsharkArgs, captureFile))
            {
                UseShellExecute = false,
                CreateNoWindow = true,
            };
            try
            {
                this.captureProcess = Process.Start(startInfo);
            }
            catch (Exception)
            {
                this.captureProcess = null;
            }

            return this.captureProcess != null;
        }

        /// <summary>
        /// Stops the capture program if it runs.
        /// </summary>
        public void Stop()
        {
            if (this.captureProcess == null)
            {
                return;
            }

            try
            {
                if (!this.captureProcess.HasExited)
                {
                    this.captureProcess.Kill();
                    this.captureProcess.WaitForExit(5000);
                }
            }
            catch (InvalidOperationException)
            {
                // It ended by itself in between.
            }

            this.captureProcess.Dispose();
            this.captureProcess = null;
        }
    }
}
