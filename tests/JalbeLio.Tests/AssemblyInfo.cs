using Xunit;

// The program's forms and its static Presentation state are shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
