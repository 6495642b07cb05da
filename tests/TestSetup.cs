using Xunit;

// The game keeps its state in statics (singletons, PlayerPrefs), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
