using Selnevel.IJ.Common.App.AutoLog;
using Selnevel.IJ.Common.Logger;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// Wraps services, use cases, handlers and DLL wrappers in logging proxies, so that every
    /// call across the layers lands in the operation log.
    /// </summary>
    public static class LoggerFactory
    {
        private static AutoLogProxyFactory proxyFactory;

        /// <summary>
        /// The log the proxies and the trace messages write to; null until initialized.
        /// </summary>
        internal static LogHandler LogHandler { get; private set; }

        /// <summary>
        /// Sets the log and the proxy factory, once at start.
        /// </summary>
        /// <param name="logHandler">The operation log.</param>
        /// <param name="autoLogProxyFactory">Makes the logging proxies.</param>
        public static void Initialize(LogHandler logHandler, AutoLogProxyFactory autoLogProxyFactory)
        {
            LogHandler = logHandler;
            proxyFactory = autoLogProxyFactory;
        }

        /// <summary>
        /// Gives an object that logs each call and forwards it to the target. Where no proxy can
        /// be made (no factory yet, a class rather than an interface), the target itself.
        /// </summary>
        /// <typeparam name="T">The type the caller holds the target as.</typeparam>
        /// <param name="target">The target; null gives null.</param>
        /// <returns>The proxy or the target.</returns>
        public static T CreateAutoLogger<T>(T target)
        {
            if (target == null || proxyFactory == null)
            {
                return target;
            }

            return proxyFactory.Create(target, LogHandler);
        }
    }
}
