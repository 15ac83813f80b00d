using System;
using System.IO;
using Xunit;

// The stand-ins find their world through one environment variable of the process, so the test
// classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Wrappers.Tests
{
    /// <summary>
    /// A fresh stand-in world (stubs/world.h) for one test: a temporary folder that ESETUP_WORLD
    /// names while the test runs, with the world.txt the test gives.
    /// </summary>
    internal sealed class StandInWorld : IDisposable
    {
        private readonly string previous = Environment.GetEnvironmentVariable("ESETUP_WORLD");

        public StandInWorld(string worldText = "")
        {
            this.Dir = Path.Combine(Path.GetTempPath(), "esetup-world-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Dir);
            File.WriteAllText(this.PathOf("world.txt"), worldText);
            Environment.SetEnvironmentVariable("ESETUP_WORLD", this.Dir);
        }

        /// <summary>
        /// Gets the world folder.
        /// </summary>
        public string Dir { get; }

        /// <summary>
        /// The path of a file of the world.
        /// </summary>
        public string PathOf(string relative) => Path.Combine(this.Dir, relative);

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("ESETUP_WORLD", this.previous);
            Directory.Delete(this.Dir, true);
        }
    }
}
