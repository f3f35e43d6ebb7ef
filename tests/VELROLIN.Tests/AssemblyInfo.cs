using Xunit;

// The tests share one card, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
