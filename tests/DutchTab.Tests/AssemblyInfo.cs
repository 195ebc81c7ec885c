using Xunit;

// The code under test keeps static state (the UniqueItem registry, Database, Program's screen
// stack) and creates Windows Forms controls, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
