using Xunit;

// The services and use cases share process-wide stores (StorageFactory), so the test classes
// run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
