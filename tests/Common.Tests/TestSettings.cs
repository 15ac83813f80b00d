using Xunit;

// The framework keeps process-wide state (activity history, window handler, operation log,
// shared stores), so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
