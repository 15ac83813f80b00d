/*
 * Exercises two process-wide services. One is the shared typed store from StorageFactory, checked
 * for update, for a failed match and for cleanup. The other is the auto-logging proxy from
 * LoggerFactory, checked for passing results, out values and exceptions through to the wrapped
 * object while writing one log row per call. Both tests put the global state back when they
 * finish: the store through Cleanup, and the logger by being reinitialised with nulls in a finally
 * block.
 */
using System;
using System.IO;
using System.Linq;
using Selnevel.IJ.Common.App.AutoLog;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Logger;
using Selnevel.IJ.Common.Utility;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// The shared stores and the logging proxies that every layer goes through.
    /// </summary>
    public class CoreFrameworkTests
    {
        public interface ICalculator
        {
            int Divide(int a, int b, out int remainder);
        }

        private sealed class Calculator : ICalculator
        {
            /// <summary>
            /// With b = 0 the remainder line already throws DivideByZeroException, and the logging
            /// test expects that exception to reach the caller unchanged through the proxy.
            /// </summary>
            public int Divide(int a, int b, out int remainder)
            {
                remainder = a % b;
                return a / b;
            }
        }

        private sealed class Item
        {
            public string Id;
            public int Version;
        }

        [Fact]
        public void StoreUpdatesMatchesOrReportsNoneAndCleanupEmptiesIt()
        {
            var storage = StorageFactory.GetSharedInstance<Item>();
            storage.Add(new Item { Id = "EXSP", Version = 1 });
            // This list is taken before the update and still reads version 1 afterwards, so a list
            // from ListAllAsReadOnly does not follow later replacements in the store.
            var before = StorageFactory.GetSharedInstanceAsReadOnly<Item>().ListAllAsReadOnly();

            Assert.True(storage.Update(i => i.Id == "EXSP", new Item { Id = "EXSP", Version = 2 }));
            // No stored item has this id, so Update reports false and adds nothing; the Single
            // call below would throw if it had added an item.
            Assert.False(storage.Update(i => i.Id == "EIR", new Item { Id = "EIR", Version = 1 }));
            Assert.Equal(2, StorageFactory.GetSharedInstanceAsReadOnly<Item>().ListAllAsReadOnly().Single().Version);
            Assert.Equal(1, before.Single().Version);

            // The store is shared by the whole process, so it is emptied here for the next user of
            // the Item store.
            StorageFactory.Cleanup();
            Assert.Empty(StorageFactory.GetSharedInstance<Item>().ListAllAsReadOnly());
        }

        [Fact]
        public void AutoLoggerForwardsOutValuesAndExceptionsAndLogsTheCall()
        {
            string logFile = Path.GetTempFileName();
            try
            {
                LoggerFactory.Initialize(new LogHandler(logFile), new AutoLogProxyFactory());
                var proxy = LoggerFactory.CreateAutoLogger<ICalculator>(new Calculator());

                // 7 / 2 gives 3 with remainder 1; the out value must come back through the proxy,
                // and the log row shows it as remainder=1.
                Assert.Equal(3, proxy.Divide(7, 2, out int remainder));
                Assert.Equal(1, remainder);
                Assert.Throws<DivideByZeroException>(() => proxy.Divide(1, 0, out _));
                // A null target gives no proxy rather than a wrapper around null.
                Assert.Null(LoggerFactory.CreateAutoLogger<ICalculator>(null));

                string[] rows = File.ReadAllLines(logFile);
                // One row per call: the successful division and the one that threw.
                Assert.Equal(2, rows.Length);
                Assert.Contains("Divide", rows[0]);
                Assert.Contains("remainder=1", rows[0]);
                Assert.Contains("DivideByZeroException", rows[1]);
            }
            finally
            {
                // Puts the logger back to uninitialised so later tests do not write to the deleted
                // temp file.
                LoggerFactory.Initialize(null, null);
                File.Delete(logFile);
            }
        }
    }
}
