using Xunit;

// The Unity stand-in is one engine for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
