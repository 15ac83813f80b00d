using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Selnevel.IJ.Common.Logger
{
    /// <summary>
    /// Writes the operation log: one CSV row per logged call or trace, in the columns of the
    /// header the application writes (date, time, elapsed ms, thread, module, class, method,
    /// input, output, return, free text). Without a file path nothing is written.
    /// </summary>
    public class LogHandler
    {
        private readonly string logFilePath;
        private readonly object writeLock = new object();

        /// <summary>
        /// Creates the handler over the log file.
        /// </summary>
        /// <param name="logFilePath">The CSV file, already holding its header; null writes nothing.</param>
        public LogHandler(string logFilePath)
        {
            this.logFilePath = logFilePath;
        }

        /// <summary>
        /// Appends one row.
        /// </summary>
        /// <param name="elapsedMilliseconds">How long the call took.</param>
        /// <param name="moduleName">The module (assembly) name.</param>
        /// <param name="className">The class name.</param>
        /// <param name="methodName">The method name.</param>
        /// <param name="input">The arguments.</param>
        /// <param name="output">The out arguments.</param>
        /// <param name="returnValue">The return value.</param>
        /// <param name="freeText">A trace message.</param>
        public void Write(long elapsedMilliseconds, string moduleName, string className, string methodName, string input, string output, string returnValue, string freeText)
        {
            if (string.IsNullOrEmpty(this.logFilePath))
            {
                return;
            }

            DateTime now = DateTime.Now;
            var columns = new[]
            {
                now.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture),
                now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture),
                elapsedMilliseconds.ToString(CultureInfo.InvariantCulture),
                Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture),
                moduleName, className, methodName, input, output, returnValue, freeText,
            };
            string row = string.Join(",", columns.Select(Quote));

            lock (this.writeLock)
            {
                try
                {
                    // Same encoding as the header the application wrote.
                    File.AppendAllText(this.logFilePath, row + Environment.NewLine, Encoding.GetEncoding("Shift_JIS"));
                }
                catch (IOException)
                {
                    // A log that can't be written must not stop the setup.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        private static string Quote(string value)
        {
            value = value ?? string.Empty;
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return value;
            }

            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
