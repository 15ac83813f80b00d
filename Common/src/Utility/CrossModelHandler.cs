using System.IO;
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.Logger;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// What every layer reaches without being handed it: the trace log and the packet capture.
    /// </summary>
    public static class CrossModelHandler
    {
        private static PacketLogger packetLogger;

        /// <summary>
        /// Writes a trace message to the operation log, with the calling method and source file.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="memberName">The calling method.</param>
        /// <param name="sourceFilePath">The calling source file.</param>
        public static void TraceLog(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            // The source path may be a Windows path recorded at another machine's build.
            string fileName = (sourceFilePath ?? string.Empty).Replace('\\', '/');
            string className = Path.GetFileNameWithoutExtension(fileName);
            LoggerFactory.LogHandler?.Write(0, string.Empty, className, memberName, string.Empty, string.Empty, string.Empty, message);
        }

        /// <summary>
        /// Sets the packet logger, once at start.
        /// </summary>
        /// <param name="logger">The packet logger.</param>
        public static void InitializePacketLogger(PacketLogger logger)
        {
            packetLogger = logger;
        }

        /// <summary>
        /// Starts the packet capture, when a packet logger was set.
        /// </summary>
        public static void StartPacketCapture()
        {
            packetLogger?.Start();
        }

        /// <summary>
        /// Stops the packet capture, when one runs.
        /// </summary>
        public static void StopPacketCapture()
        {
            packetLogger?.Stop();
        }
    }
}
