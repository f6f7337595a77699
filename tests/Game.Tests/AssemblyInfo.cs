using Xunit;

// The scene is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
